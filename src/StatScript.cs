using UnityEngine;

public class StatScript : MonoBehaviour
{
    public static StatScript instance;

    public enum StatType { damage, health, armor, attributePoint, experience }

    // Starting values come from the scene; saved ones replace them in InitStat.
    public int damage;
    public int health;
    public int armor;
    public int attributePoint;
    public int experience;
    public int currentCastle;

    private void Awake()
    {
        instance = this;
    }

    public void InitStat()
    {
        // Each stat is saved under its own name; the scene's value stays while none is saved.
        foreach (StatType type in System.Enum.GetValues(typeof(StatType)))
        {
            if (PlayerPrefs.HasKey(type.ToString()))
            {
                Stat(type) = PlayerPrefs.GetInt(type.ToString());
            }
        }
        // The castle in use, as TargetHealthScript saves it.
        if (PlayerPrefs.HasKey("CastleModelIndex"))
        {
            currentCastle = PlayerPrefs.GetInt("CastleModelIndex");
        }
    }

    public void ChangeStat(StatType type, int value)
    {
        Stat(type) += value;
        PlayerPrefs.SetInt(type.ToString(), Stat(type));
        // Raising damage, health or armor spends one attribute point.
        if (type == StatType.damage || type == StatType.health || type == StatType.armor)
        {
            ChangeStat(StatType.attributePoint, -1);
        }
    }

    public void GetScaledDamage()
    {
        // The castle's damage and healing scale with the health stat.
        if (TargetHealthScript.instance)
        {
            TargetHealthScript.instance.ChangeScaledDamage(health);
        }
    }

    private ref int Stat(StatType type)
    {
        switch (type)
        {
            case StatType.damage: return ref damage;
            case StatType.health: return ref health;
            case StatType.armor: return ref armor;
            case StatType.attributePoint: return ref attributePoint;
            default: return ref experience;
        }
    }
}
