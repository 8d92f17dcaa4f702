/*
 * Keeps one persistent lookup, reached through the static Instance, that maps a mission type name
 * to its icon in missionSprite.
 */
using UnityEngine;

public class MisionSprite : MonoBehaviour
{
    public Sprite[] missionSprite;
    private static MisionSprite _instance;

    public static MisionSprite Instance
    {
        get
        {
            return _instance;
        }
    }

    protected MisionSprite() { }

    void Awake()
    {
        // When another MisionSprite already exists, this copy destroys itself and returns before
        // it can take over Instance.
        if (FindObjectsOfType(typeof(MisionSprite)).Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public Sprite GetMissionIcon(string _text)
    {
        Sprite _data = null;
        // Names must match exactly, in upper case, and missionSprite needs ten entries in this
        // order. For example, "FLAG" returns element 3, and an unknown name returns null.
        switch (_text)
        {
            case "CASH":
                _data = missionSprite[0];
                break;
            case "CLOCK":
                _data = missionSprite[1];
                break;
            case "COINS":
                _data = missionSprite[2];
                break;
            case "FLAG":
                _data = missionSprite[3];
                break;
            case "GAS_BOXES":
                _data = missionSprite[4];
                break;
            case "GREEN_BOXS":
                _data = missionSprite[5];
                break;
            case "GREEN_COINS":
                _data = missionSprite[6];
                break;
            case "RED_BOXS":
                _data = missionSprite[7];
                break;
            case "ZOMBIES":
                _data = missionSprite[8];
                break;
            case "BOSS":
                _data = missionSprite[9];
                break;
        }

        return _data;
    }
}
