/// <summary>
/// Static references to the level and interface scripts; InterfaceScripts fills its slot in Awake.
/// </summary>
public static class Scripts
{
    public static LevelScripts levelScript;
    public static InterfaceScripts interfaceScript;
}
