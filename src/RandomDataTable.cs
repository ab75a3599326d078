/*
 * Parses a comma-separated text resource into rows of twenty integers, keyed by row position. The
 * first line gives the row count, and each following line holds an index and then twenty values.
 * ReadRandomScriptData fills the table once and GetRandomData returns a row or null.
 * GameManager.SetTotalList reads rows 0 to 9 of data served by GameDataManager and casts each
 * value to a block state.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomData
{
	public int _index = 0;

	/// <summary>
	/// Fixed at twenty entries, matching the twenty value columns that the parser reads.
	/// </summary>
	public int[] _number = new int[20];
}

public class RandomDataTable
{
	public int _randomBaseCnt = 0;

	public Dictionary<int, RandomData>	_randomScriptData;

	/// <summary>
	/// Set before parsing begins, so later calls return without reading the file again.
	/// </summary>
	public bool _bReadRandomScriptData = false;

	public static string[] ReadFileOut(string path)
	{
		string[] linebreak =  { "\n" };
		TextAsset bindata = Resources.Load(path) as TextAsset;
		string[] lines = bindata.text.Split(linebreak, 0);
		return lines;
	}

	public void ReadRandomScriptData()
	{
		if (_bReadRandomScriptData)
			return;

		_bReadRandomScriptData = true;

		string text = "DataTable/Random_Data_Tbl";
		string[] lines = ReadFileOut( text );

		_randomBaseCnt = int.Parse(lines[0]);
		_randomScriptData = new Dictionary<int, RandomData>();

		for (int ii = 0;ii < _randomBaseCnt;ii++)
		{
			// Each row needs at least 21 fields, otherwise an index exception is thrown; any extra
			// fields are ignored.
			string[] items = lines[ii + 1].Split(',');

			RandomData data = new RandomData();
			data._index		= int.Parse(items[0]);

			data._number[0]	= int.Parse(items[1]);
			data._number[1]	= int.Parse(items[2]);
			data._number[2]	= int.Parse(items[3]);
			data._number[3]	= int.Parse(items[4]);
			data._number[4]	= int.Parse(items[5]);
			data._number[5]	= int.Parse(items[6]);
			data._number[6]	= int.Parse(items[7]);
			data._number[7]	= int.Parse(items[8]);
			data._number[8]	= int.Parse(items[9]);
			data._number[9]	= int.Parse(items[10]);
			data._number[10]	= int.Parse(items[11]);
			data._number[11]	= int.Parse(items[12]);
			data._number[12]	= int.Parse(items[13]);
			data._number[13]	= int.Parse(items[14]);
			data._number[14]	= int.Parse(items[15]);
			data._number[15]	= int.Parse(items[16]);
			data._number[16]	= int.Parse(items[17]);
			data._number[17]	= int.Parse(items[18]);
			data._number[18]	= int.Parse(items[19]);
			data._number[19]	= int.Parse(items[20]);

			_randomScriptData.Add(ii, data);
		}
	}

	/// <summary>
	/// Returns null for an index at or past the row count or for a missing key, such as a negative
	/// index.
	/// </summary>
	public RandomData GetRandomData(int index)
	{
		if (index >= _randomScriptData.Count)
			return null;

		RandomData basedata;
		_randomScriptData.TryGetValue(index, out basedata);
		if (basedata == null)
			return null;

		return basedata;
	}
}
