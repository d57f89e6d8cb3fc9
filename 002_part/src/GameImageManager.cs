/*
 * Maps string keys to image types and texture paths loaded from an XML table, and loads textures
 * by key through ObjectLoader. GetImageTextureByType routes the chat and other image kinds to the
 * same lookup.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Image
{
	public string mKey;

	public TEXTURE_TYPE mImageType;

	public string mImagePath;

	// 构造函数
	public Image()
	{
	}

	// 构造函数
	public Image(string key, int imageType, string imagePath)
	{
		mKey = key;
		// The integer from the table is cast straight to TEXTURE_TYPE without a range check.
		mImageType = (TEXTURE_TYPE)imageType;
		mImagePath = imagePath;
	}

	public virtual string GetKey()
	{
		return mKey;
	}
	
	public virtual int GetImageType()
	{
		return (int)mImageType;
	}
	
	public virtual string GetPath()
	{
		return mImagePath;
	}
}


[System.Serializable]
public class GameImageManager
{
	private readonly string CONFIG_PATH = "config/GameImage/ImageInfo";
	
	private List<Image> mImageList = new List<Image>();
	
	[System.NonSerialized]
	private static GameImageManager mInstance = null;

	// 构造
	public GameImageManager()
	{
	}
	
	// 获取实例
	public static GameImageManager Instance()
	{
		if (mInstance == null) mInstance = new GameImageManager();
		return mInstance;
	}
	
	// 初始化
	public virtual void Initialize()
	{
		LoadTable();
	}
	
	public virtual int GetTotalCount()
	{
		return mImageList.Count;
	}
	
	// 查询
	public virtual Image GetGameImage(string key)
	{
		// 去掉空格
		key = key.Replace(" ", string.Empty);
	
		// Linear search after spaces are stripped from the key, so "a b" matches a stored key
		// "ab". The first match wins, and a missing key returns null.
		for (int i = 0; i < mImageList.Count; i++)
		{
			if (mImageList[i].GetKey() == key)
				return mImageList[i];
		}
		return null;
	}
	
	// 获取所用图片资料
	public virtual Image[] GetImageArray()
	{
		return mImageList.ToArray();
	}
	
	// 获取本地表情
	public virtual Texture2D GetImageTexture(string key, bool IsChatImg)
	{
		Image statusImage = GetGameImage(key);
		// A key with no entry returns null without touching the loader. The IsChatImg argument
		// does not affect the result.
		return (statusImage == null) ? null : ObjectLoader.LoadTexture2D(statusImage.GetPath());
	}

	// 获取本地图片用来显示,IsChatImg是聊天消息图片还是其他图片
	public virtual Texture2D GetImageTextureByType(string key, EGameImageType imgType)
	{
		// 错误检查
		if (imgType == EGameImageType.None) return null;
	
		// 聊天表情
		if (imgType == EGameImageType.ChatImage) return GetImageTexture(key, true);
		// 其他图片
		else if (imgType == EGameImageType.OtherImage) return GetImageTexture(key, false);		
		
		// None and any other type return null.
		return null;
	}
	
	private void LoadTable()
	{
		// 加载图片配置
		ConfigXml configXml = new ConfigXml(CONFIG_PATH);
		
		// 检查有效性
		if (!configXml.IsValid()) return;
		
		// 图片信息节点
		if (!configXml.FindNode("ImageInfo")) return;
		if (!configXml.IntoNode()) return;
		
		string key;
		int value;
		string imagePath;
		
		while (configXml.FindNode("ELEM"))
		{
			// The fields are reset for each ELEM, so a missing child node gives null or 0 instead
			// of the previous entry's value.
			key = null;
			value = 0;
			imagePath = null;
			
			// 转到子节点
			if (!configXml.IntoNode()) continue;
			
			//  图片的Key
			if (configXml.FindNode("key")) key = configXml.GetData();			
			//  图片类型
			if (configXml.FindNode("imageType")) value = (int)configXml.GetData_UInt(0);
			//  图片地址
			if (configXml.FindNode("imagePath")) imagePath = configXml.GetData();
			
			// Entries are added even when some fields are missing, and duplicate keys are kept,
			// but lookups only ever return the first one.
			Image newImage = new Image(key, value, imagePath);
			mImageList.Add(newImage); 
			
			// 跳出子节点
			configXml.OutNode();		
		}
		
		// The reader is closed only on this path; the early returns above leave it open.
		configXml.Close();	
		configXml = null;
	}
}
