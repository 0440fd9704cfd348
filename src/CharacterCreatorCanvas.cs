using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Creates and selects heroes for the character screen.
/// </summary>
public class CharacterCreatorCanvas : MonoBehaviour
{
	//已创建的角色
	public CharacterSaveData[] Characters;
	private int characterIndex;

	void Awake()
	{
		Characters = UnitZ.playerSave.LoadAllCharacters();
	}

	public void SelectCreateCharacter(int presetIndex)
	{
		characterIndex = presetIndex;
	}

	/// <summary>
	/// Saves a hero of the preset chosen by SelectCreateCharacter, named by nameText, and selects it.
	/// </summary>
	public void CreateCharacter(Text nameText)
	{
		CharacterSaveData character = new CharacterSaveData();
		character.CharacterIndex = characterIndex;
		character.PlayerName = nameText.text;
		UnitZ.playerSave.SaveCharacter(character);
		Characters = UnitZ.playerSave.LoadAllCharacters();
		SelectCharacter(character);
	}

	public void SelectCharacter(CharacterSaveData character)
	{
		UnitZ.characterManager.SelectedCharacter = character;
		UnitZ.playerSave.SaveSelectedCharacter(character);

		NotifyEvent notifyEvent = new NotifyEvent("UpdateCharacterInfoPanel", this);
		NotificationCenter.GetInstance().PostNotification(notifyEvent);
	}
}
