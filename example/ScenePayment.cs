// The game scene's payment, ads, device bridge and game-server objects. ALBERIXManager's object
// keeps that name: the device's callbacks address it (and "ServerControl") by name.
using UnityEngine;

public static partial class Scenes
{
    static partial void Payment()
    {
        Add<ALBERIXManager>(setup: m => m.payChannel = PAY_CHANNEL.PC_THREENET);
        Add<PayManager>();
        Add<ServerControl>();
        Add<ServerTime>();
        Add<ActivityControl>();
        Add<ActivityLogic>();
        Add<ActivityView>();
    }
}
