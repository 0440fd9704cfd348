/// <summary>
/// 已创建的角色
/// </summary>
[System.Serializable]
public class CharacterSaveData
{
	//index into CharacterManager.CharacterPresets
	public int CharacterIndex;
	public string PlayerName;
}
