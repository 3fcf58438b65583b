// Namespaces that the scripts name in a `using` line but take nothing from: one empty placeholder
// class each, so that the lines bind.
namespace GameDefine { class Placeholder { } }
namespace GameLocalInfo { class Placeholder { } }
namespace GameLogicNew_UserData { class Placeholder { } }
namespace GameMessage { class Placeholder { } }
namespace SuperTutor { class Placeholder { } }
namespace ChangeSuitManagerShell { class Placeholder { } }
namespace CustomLitJson { class Placeholder { } }
namespace GameLogicNew.ChipLogic { class Placeholder { } }
namespace Game.Plugin { class Placeholder { } }
namespace bralarix { class Placeholder { } }
