using UnityEngine;

/// <summary>
/// PlayerPrefs key names. Renaming one orphans the values already saved under it.
/// </summary>
public static class Common
{
	// 首次进入游戏
	public static string ST_FirstGame = "FirstGame";
	// 玩家信息
	public static string ST_PlayerInfo = "PlayerInfo";
	// 闯关状态
	public static string ST_LevelState = "LevelState";

	//角色状态
	public static string ST_CharacterState = "CharacterState";

	//进入场景
	public static string ST_StartScene = "StartScene";

	//背景音乐是否打开
	public static string ST_AudioOn = "AudioOn";

	//已创建角色数量, and each one's preset and name under these keys followed by its number
	public static string ST_CharacterCount = "CharacterCount";
	public static string ST_CharacterIndex = "CharacterIndex";
	public static string ST_CharacterName = "CharacterName";

	//当前选择的角色
	public static string ST_SelectedCharacter = "SelectedCharacter";
}
