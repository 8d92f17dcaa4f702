/*
 * Fills a mission's fields from the MissionData text resource, picking the line whose first field
 * is the requested index and parsing its type and target count.
 */
using UnityEngine;

public class MissionData
{
    public enum MISSION_TYPE
    {
        DESTROY_TARGET, COLLECT_TARGET
    }

    public int missionIndex;
    public string shortDescription;
    public string longDescriptsion;
    public MISSION_TYPE currentMissionType;
    public string targetName;
    public int missionTotalTarget;

    // One mission a line of Resources/MissionData: index|type|target|total|short description|long description
    public void LoadMissionByID(int _id)
    {
        TextAsset data = Resources.Load<TextAsset>("MissionData");

        // Trim drops the \r that Windows line ends leave, and blank or short lines fail the
        // six-field test.
        foreach (string line in data.text.Split('\n'))
        {
            string[] fields = line.Trim().Split('|');
            // With no matching line the fields keep their defaults; if the index appears on two
            // lines, the later line wins.
            if (fields.Length == 6 && fields[0] == _id.ToString())
            {
                missionIndex = _id;
                currentMissionType = (MISSION_TYPE)System.Enum.Parse(typeof(MISSION_TYPE), fields[1]);
                targetName = fields[2];
                missionTotalTarget = int.Parse(fields[3]);
                shortDescription = fields[4];
                longDescriptsion = fields[5];
            }
        }
    }
}
