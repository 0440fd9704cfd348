using UnityEngine;

/// <summary>
/// 角色预设
/// </summary>
[System.Serializable]
public class CharacterPreset
{
	public string Name;
	public string Description;
	//全身映像
	public Texture2D Icon;
	//职业图标
	public Texture2D TypeIcon;
	//头像
	public Texture2D Avatar;
	//解锁价格, 0 for a hero that is free from the start
	public int Price;
}
