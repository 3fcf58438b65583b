/// <summary>
/// What shows a hero: its head icon, the prefix of its voice clips and its model's animation names.
/// </summary>
public class HeroBase
{
    private readonly string modelName;

    /// <summary>
    /// Prefix of the hero's voice clips, for SoundPlayerController.PlaySoundByName.
    /// </summary>
    public string SoundPrefix { get; private set; }

    protected HeroBase(string _modelName, string _soundPrefix)
    {
        modelName = _modelName;
        SoundPrefix = _soundPrefix;
    }

    public string NameIcon
    {
        get { return "Head_" + modelName; }
    }

    public string GetAppearSoundName()
    {
        return "Appear";
    }

    public string GetSelectedSoundName()
    {
        return "Selected";
    }

    public string GetLookBackAnimName()
    {
        return modelName + "_LookBack";
    }
}
