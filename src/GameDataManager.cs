/*
 * Keeps one scene-persistent component that loads the enemy, random and gauge speed tables in
 * Awake and forwards index lookups to them through a static instance.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

public class GameDataManager : MonoBehaviour
{
	/// <summary>
	/// Null until an Awake runs; each later Awake overwrites it.
	/// </summary>
	public static GameDataManager instance
	{
		get
		{
			return _instance;
		}
	}
	
	public EnemyData GetEnemyData(int index)
	{
		return _enemyData.GetEnemyData(index);
	}

    public RandomData GetRandomData(int index)
    {
        return _randomData.GetRandomData(index);
    }

	public GaugeSpeedData GetGaugeSpeedData(int index)
	{
		return _gaugeSpeedData.GetGaugeSpeed(index);
	}

	public int GetGaugeSpeedDataMaxCount()
	{
		return _gaugeSpeedData._gaugeSpeedBaseCnt;
	}

	private EnemyDataTable _enemyData;
    private RandomDataTable _randomData;
	private GaugeSpeedTable _gaugeSpeedData;

	// 싱그레톤
	private static GameDataManager _instance = null;

	private void Awake()
    {
		DontDestroyOnLoad(this.gameObject);

		_instance = this;

		// Each table is created and read only here, so the getters work after this Awake.
		_enemyData = new EnemyDataTable();
		_enemyData.ReadEnemyScriptData();

		_randomData = new RandomDataTable();
        _randomData.ReadRandomScriptData();

        _gaugeSpeedData = new GaugeSpeedTable();
		_gaugeSpeedData.ReadGaugeSpeedScriptData();
    }

}
