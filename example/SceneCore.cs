// The game scene's core: the start-up, the player's save, the shared helpers, sound and analytics.
using UnityEngine;

public static partial class Scenes
{
    static partial void Core()
    {
        Add<LoadControl>();
        Add<ExMethodInit>();
        Add<GameRunningData>();
        Add<ServerTimeManager>();
        Add<CollectInfoManager>();
        Add<AudioManager>();
        Add<MusicController>();
        Add<SoundController>();
        Add<SoundPlayerController>();
        Add<SceneTools>();
        Add<ConditionController>(setup: c => c.visCamera = MainCamera);
    }
}
