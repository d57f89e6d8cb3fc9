/*
 * Loads id-to-text pairs from a CSV file once, when the singleton is built, and serves them by id.
 * A missing id yields an empty string.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameMessageManager
{
	// 实例之前的声明会导致脚本绑定顺序出错，改为static构造初始化
	static GameMessageManager()
	{
	}
	
	[System.NonSerialized]
	private static GameMessageManager mInstance = null;
	private readonly string CONFIG_PATH = "config/GameMessage/GameMessage.csv";
	private readonly string SPECIAL_CONFIG_PATH = "config/GameMessage/GameMessage_special.csv";

	//-----------S 字典
	Dictionary<int,string> mDictGameMessage = new Dictionary<int,string>();	
	//-----------E 字典

	// 构造
	private GameMessageManager() 
	{
		LoadTable();
	}

	// 获取实例
	public static GameMessageManager Instance()
	{
		if (mInstance == null) mInstance = new GameMessageManager();
		return mInstance;
	}

	// 查询
	public virtual string GetString(int key)
	{
		// Returns an empty string, not null, for an unknown id, so callers can put the result
		// straight into dialog fields.
		if(!mDictGameMessage.ContainsKey(key))
		{
			return string.Empty;
		}
		else
		{
			return mDictGameMessage[key];
		}
	}


	// 载入表格
	private void LoadTable()
	{
		Csv csv = new Csv(CONFIG_PATH);
		if (!csv.CanRead()) return;
		
		int id;
		
		while (csv.CanRead())
		{
			// Each line is read as an id followed by its text, and NextLine advances even when the
			// id is a duplicate.
			id = csv.ReadInt();
			if(!mDictGameMessage.ContainsKey(id))
			{
				mDictGameMessage.Add(id,csv.ReadString());
				
			}
			else
			{	
				// A duplicate id keeps its first text, and the repeated id is logged.
				Debug.LogError(id);
			}
			csv.NextLine();
		}
		
		csv.Close();
		csv = null;
	}
}
