using UnityEngine;

public class CharacterManager : MonoBehaviour
{
	//角色预设
	public CharacterPreset[] CharacterPresets;
	//角色是否锁住, one flag a preset
	public bool[] CharacterIsLocked;
	//当前选择的角色
	public CharacterSaveData SelectedCharacter;

	void Awake()
	{
		// Saved as one '1' (locked) or '0' a preset. Without a saved flag, a hero with a price is
		// locked.
		string state = PlayerPrefs.GetString(Common.ST_CharacterState);
		CharacterIsLocked = new bool[CharacterPresets.Length];
		for (int i = 0; i < CharacterPresets.Length; i++)
		{
			CharacterIsLocked[i] = i < state.Length ? state[i] == '1' : CharacterPresets[i].Price > 0;
		}
		SelectedCharacter = UnitZ.playerSave.LoadSelectedCharacter();
	}

	/// <summary>
	/// 解锁角色
	/// </summary>
	public void UnLockCharacter(int id)
	{
		CharacterIsLocked[id] = false;
		string state = "";
		for (int i = 0; i < CharacterIsLocked.Length; i++)
		{
			state += CharacterIsLocked[i] ? "1" : "0";
		}
		PlayerPrefs.SetString(Common.ST_CharacterState, state);

		NotifyEvent notifyEvent = new NotifyEvent("UnLockCharacter", this);
		notifyEvent.Params["CharacterId"] = id;
		NotificationCenter.GetInstance().PostNotification(notifyEvent);
	}
}
