/*
 * Holds the shop's icon arrays in a single instance that survives scene loads; each getter indexes
 * straight into its array, so an index out of range throws.
 */
using UnityEngine;

public class ShopSprite : MonoBehaviour
{
    public Sprite[] gunSprite;
    public Sprite[] itemSprite;
    public Sprite[] heroSprite;
    public Sprite[] purchaseSprite;
    private static ShopSprite _instance;

    public static ShopSprite Instance
    {
        get
        {
            return _instance;
        }
    }

    protected ShopSprite() { }

    void Awake()
    {
        // When Home loads again, its new ShopSprite finds the kept one and destroys its own
        // object, so Instance keeps the first.
        if (FindObjectsOfType(typeof(ShopSprite)).Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public Sprite GetGunIcon(int _index)
    {
        return gunSprite[_index];
    }

    public Sprite GetItemIcon(int _index)
    {
        return itemSprite[_index];
    }

    public Sprite GetHeroIcon(int _index)
    {
        return heroSprite[_index];
    }

    //0 cash, 1 coin
    public Sprite GetPurchaseIcon(int _index)
    {
        return purchaseSprite[_index];
    }
}
