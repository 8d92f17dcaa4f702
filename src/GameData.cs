/*
 * Stores currency and per-item shop state in PlayerPrefs under string keys built from an item name
 * and an index, so the values persist between sessions. Coins and cash are read-modify-write
 * counters. Ownership, equip flags and item counts each use a different key prefix, so the same
 * name and index never collide between them.
 */
using UnityEngine;

public static class GameData
{
    public static int weaponEquipedNumber = 0;
    public static int itemsEquipedNumber;

    public static void AddCoin(int _value)
    {
        // A missing key reads as 0, so the first AddCoin starts from zero, and a negative _value
        // subtracts.
        int temp = PlayerPrefs.GetInt("Coin");
        temp = temp + _value;
        PlayerPrefs.SetInt("Coin", temp);
    }

    public static void AddCash(int _value)
    {
        int temp = PlayerPrefs.GetInt("Cash");
        temp = temp + _value;
        PlayerPrefs.SetInt("Cash", temp);
    }

    public static int GetCoin()
    {
        return PlayerPrefs.GetInt("Coin");
    }

    public static int GetCash()
    {
        return PlayerPrefs.GetInt("Cash");
    }

    public static void BuyItem(string itemName, int _index, int _status)
    {

        PlayerPrefs.SetInt(itemName + "_" + _index, _status);

    }

    public static int GetItemStatus(string itemName, int _index)
    {
        return PlayerPrefs.GetInt(itemName + "_" + _index);

    }

    public static void EquipItem(string itemName, int _index, int _status)
    {
        PlayerPrefs.SetInt("equip_" + itemName + "_" + _index, _status);
    }

    public static int GetEquipItemStatus(string itemName, int _index)
    {
        return PlayerPrefs.GetInt("equip_" + itemName + "_" + _index);

    }

    public static void SetValueItem(string itemName, int _index, int _status)
    {
        int value = GetValueItemStatus(itemName, _index);
        // A _status of 0 decrements and any other value increments, with no floor at zero.
        if (_status == 0)
        {
            value--;
        }
        else
        {
            value++;
        }
        PlayerPrefs.SetInt("value_" + itemName + "_" + _index, value);
    }

    public static int GetValueItemStatus(string itemName, int _index)
    {
        return PlayerPrefs.GetInt("value_" + itemName + "_" + _index);

    }

}
