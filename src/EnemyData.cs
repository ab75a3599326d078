/*
 * Plain record of one enemy type, created with new rather than attached to a GameObject, and
 * filled in field by field since it has no constructor. It holds names in five language variants,
 * resource and icon names, combat stats, elemental attack and resist values, drop and enchant
 * values and movement settings. Most stats sit next to a field with the same name plus an LvUp or
 * Lv suffix.
 */
using UnityEngine;
public class EnemyData
{
    public int _index;
    public string _nameKOREA;
    public string _nameUSA;
    public string _nameJAPAN;
    public string _nameCHINA;
    public string _nameETC;
    public string _resourceName;
    public string _iconName;
    public int _grade;
    public int _type;
    public int _level;
    public int _hp;
    public int _hpLvUp;
    public int _attackMin;
    /// <summary>
    /// The name does not follow _attackMin's pattern, so any code that sets or reads the attack
    /// range must use it as written.
    /// </summary>
    public int _enemyAttackMax;

    public int _attackMinLvUp;

    public int _attackMaxLvUp;

    public int _skillAttackMin;
    public int _skillAttackMax;

    public int _skillAttackMinLvUp;

    public int _skillAttackMaxLvUp;

    public int _defense;
    public int _defenseLvUp;
    public int _selfHeal;
    public int _selfhealLvUp;
    public float _dodgePercent;

    public float _dodgePercentLvUp;

    public float _criticalPercent;

    public float _criticalPercentLvUp;

    public int _fireAtk;
    public int _fireAtkLvUp;
    public int _windAtk;
    public int _windAtkLvUp;
    public int _waterAtk;
    public int _waterAtkLvUp;
    public int _earthAtk;
    public int _earthAtkLvUp;
    public float _fireResist;

    public float _fireResistLvUp;

    public float _windResist;

    public float _windResistLvUp;

    public float _waterResist;

    public float _waterResistLvUp;

    public float _earthResist;

    public float _earthResistLvUp;


    public float _attackDelay;
    public int _xp;
    public int _moneyDropChance;
    public int _moneyDropMin;
    public int _moneyDropMax;
    public int _enchantGoodsType;
    public int _enchantDefaultValue;
    public int _enchantAddValue;
    public float _hpAbsorb;
    public float _hpAbsorbLv;
    public float _criticalDamagePer;

    public float _criticalDamagePerLv;

    public float _hitPer;

    public float _hitPerLv;

    public int _strongStone;
    public int _evolutionStone;
    public int _questTable;
    /// <summary>
    /// These are the only initialised fields. A new EnemyData starts with move speed 2 and scale 1,
    /// while every other number starts at 0 and every string at null.
    /// </summary>
    public float _moveSpeed = 2.0f;
    public float _scale = 1.0f;
}
