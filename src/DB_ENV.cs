/// <summary>
/// Which of the game's servers the device's settings name (field 4 of ServerControl.CallBackJava).
/// </summary>
public enum DB_ENV
{
    TEST,
    RELEASE,
}
