/// <summary>
/// Holds the current mission; loading one replaces its data and resets progress to zero.
/// </summary>
public static class MissionManager
{
    public static MissionData missionData;
    public static int targetProgress;

    public static void LoadMissionProgress(int _missionID)
    {
        missionData = new MissionData();
        missionData.LoadMissionByID(_missionID);
        targetProgress = 0;
    }
}
