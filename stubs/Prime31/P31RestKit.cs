// Stand-in for the Prime31 plugins' P31RestKit namespace: PopPackageLogic names it in a `using` line
// and takes nothing from it, so one empty placeholder class lets the line bind.
namespace P31RestKit { class Placeholder { } }
