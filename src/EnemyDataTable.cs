/*
 * Loads a comma-separated enemy table from a Unity Resources text asset into EnemyData objects
 * kept in a dictionary, and serves lookups from it. ReadFileOut turns the asset into lines,
 * ReadEnemyScriptData parses them once, and GetEnemyData reads the result, so parsing must run
 * before any lookup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class EnemyDataTable
{
	/// <summary>
	/// Row count read from the first line of the asset, and the number of data rows parsed.
	/// </summary>
	public int _enemyBaseCnt;
	/// <summary>
	/// Keyed by row position (0 to count minus 1), not by the index column of each row.
	/// </summary>
	public Dictionary<int, EnemyData> _enemyScriptData;
	/// <summary>
	/// Set before parsing starts, so later calls return at once even if an earlier parse threw
	/// partway.
	/// </summary>
	public bool _bReadEnemyScriptData = false;
	public EnemyDataTable()
	{
	}
	
	/// <summary>
	/// Splits on '\n' only, so CRLF files leave a trailing '\r' on each line, which the Trim calls
	/// and number parsing below tolerate; a missing asset leaves text null and the access throws.
	/// </summary>
	public static string[] ReadFileOut(string path)
	{
		string[] assetData;

		TextAsset text = Resources.Load(path) as TextAsset;
		assetData = text.text.Split('\n');

		return assetData;
    }

	public void ReadEnemyScriptData()
	{
		if (_bReadEnemyScriptData == true)
			return;

		_bReadEnemyScriptData = true;

		string path = "DataTable/Enemy_Data_Tbl";

        string[] data = ReadFileOut(path);
		
		_enemyBaseCnt = int.Parse(data[0]);
		_enemyScriptData = new Dictionary<int, EnemyData>();

		for (int i = 0; i < _enemyBaseCnt; i++)
		{
			// Each row needs at least 64 fields, read by position 0 to 63; the split has no
			// quoting, so a comma inside a field shifts every later column.
			string[] sVal = data[i + 1].Split(',');
			
			EnemyData newData = new EnemyData();
			newData._index = int.Parse(sVal[0]);
			newData._nameKOREA = sVal[1].Trim();
			newData._nameUSA = sVal[2].Trim();
			newData._nameJAPAN = sVal[3].Trim();
			newData._nameCHINA = sVal[4].Trim();
			newData._nameETC = sVal[5].Trim();
			newData._resourceName = sVal[6].Trim();
			newData._iconName = sVal[7].Trim();
			newData._grade = int.Parse(sVal[8]);
			newData._type = int.Parse(sVal[9]);
			newData._level = int.Parse(sVal[10]);
			newData._hp = int.Parse(sVal[11]);
			newData._hpLvUp = int.Parse(sVal[12]);
			newData._attackMin = int.Parse(sVal[13]);
			newData._enemyAttackMax = int.Parse(sVal[14]);
			newData._attackMinLvUp = int.Parse(sVal[15]);
			newData._attackMaxLvUp = int.Parse(sVal[16]);
			newData._skillAttackMin = int.Parse(sVal[17]);
			newData._skillAttackMinLvUp = int.Parse(sVal[18]);
			newData._skillAttackMax = int.Parse(sVal[19]);
			newData._skillAttackMaxLvUp = int.Parse(sVal[20]);
			newData._defense = int.Parse(sVal[21]);
			newData._defenseLvUp = int.Parse(sVal[22]);
			newData._selfHeal = int.Parse(sVal[23]);
			newData._selfhealLvUp = int.Parse(sVal[24]);
			// Decimals are read with a point whatever the device culture.
			newData._dodgePercent = float.Parse(sVal[25], CultureInfo.InvariantCulture);
			newData._dodgePercentLvUp = float.Parse(sVal[26], CultureInfo.InvariantCulture);
			newData._criticalPercent = float.Parse(sVal[27], CultureInfo.InvariantCulture);
			newData._criticalPercentLvUp = float.Parse(sVal[28], CultureInfo.InvariantCulture);
			newData._earthAtk = int.Parse(sVal[29]);
			newData._earthAtkLvUp = int.Parse(sVal[30]);
			newData._fireAtk = int.Parse(sVal[31]);
			newData._fireAtkLvUp = int.Parse(sVal[32]);
			newData._windAtk = int.Parse(sVal[33]);
			newData._windAtkLvUp = int.Parse(sVal[34]);
			newData._waterAtk = int.Parse(sVal[35]);
			newData._waterAtkLvUp = int.Parse(sVal[36]);
			newData._earthResist = float.Parse(sVal[37], CultureInfo.InvariantCulture);
			newData._earthResistLvUp = float.Parse(sVal[38], CultureInfo.InvariantCulture);
			newData._fireResist = float.Parse(sVal[39], CultureInfo.InvariantCulture);
			newData._fireResistLvUp = float.Parse(sVal[40], CultureInfo.InvariantCulture);
			newData._windResist = float.Parse(sVal[41], CultureInfo.InvariantCulture);
			newData._windResistLvUp = float.Parse(sVal[42], CultureInfo.InvariantCulture);
			newData._waterResist = float.Parse(sVal[43], CultureInfo.InvariantCulture);
			newData._waterResistLvUp = float.Parse(sVal[44], CultureInfo.InvariantCulture);
			newData._attackDelay = float.Parse(sVal[45], CultureInfo.InvariantCulture);
			newData._moveSpeed = float.Parse(sVal[46], CultureInfo.InvariantCulture);
			newData._xp = int.Parse(sVal[47]);
			newData._moneyDropChance = int.Parse(sVal[48]);
			newData._moneyDropMin = int.Parse(sVal[49]);
			newData._moneyDropMax = int.Parse(sVal[50]);
			newData._enchantGoodsType = int.Parse(sVal[51]);
			newData._enchantDefaultValue = int.Parse(sVal[52]);
			newData._enchantAddValue = int.Parse(sVal[53]);
			newData._hpAbsorb = float.Parse(sVal[54], CultureInfo.InvariantCulture);
			newData._hpAbsorbLv = float.Parse(sVal[55], CultureInfo.InvariantCulture);
			newData._criticalDamagePer = float.Parse(sVal[56], CultureInfo.InvariantCulture);
			newData._criticalDamagePerLv = float.Parse(sVal[57], CultureInfo.InvariantCulture);
			newData._hitPer = float.Parse(sVal[58], CultureInfo.InvariantCulture);
			newData._hitPerLv = float.Parse(sVal[59], CultureInfo.InvariantCulture);
			newData._scale = float.Parse(sVal[60], CultureInfo.InvariantCulture);
			newData._strongStone = int.Parse(sVal[61]);
			newData._evolutionStone = int.Parse(sVal[62]);
			newData._questTable = int.Parse(sVal[63]);

			// The key is the loop counter i, so lookups go by row order and keys never repeat.
			_enemyScriptData.Add(i, newData);
		}
	}

	/// <summary>
	/// Returns null for any index that is not a key: index 5 with 5 rows fails the Count check, and
	/// a negative index misses in TryGetValue, leaving returnValue null.
	/// </summary>
	public EnemyData GetEnemyData(int index)
	{
		if (index >= _enemyScriptData.Count)
            return null;

		EnemyData returnValue;
		_enemyScriptData.TryGetValue(index, out returnValue);
        if (returnValue == null)
            return null;
        else
			return returnValue;
	}
}
