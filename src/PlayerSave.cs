using UnityEngine;

/// <summary>
/// Saved heroes, numbered in the order they were created, and which of them is selected.
/// </summary>
public class PlayerSave : MonoBehaviour
{
	public CharacterSaveData[] LoadAllCharacters()
	{
		int count = PlayerPrefs.GetInt(Common.ST_CharacterCount, 0);
		CharacterSaveData[] characters = new CharacterSaveData[count];
		for (int i = 0; i < count; i++)
		{
			characters[i] = new CharacterSaveData();
			characters[i].CharacterIndex = PlayerPrefs.GetInt(Common.ST_CharacterIndex + i, 0);
			characters[i].PlayerName = PlayerPrefs.GetString(Common.ST_CharacterName + i);
		}
		return characters;
	}

	public void SaveCharacter(CharacterSaveData character)
	{
		int count = PlayerPrefs.GetInt(Common.ST_CharacterCount, 0);
		PlayerPrefs.SetInt(Common.ST_CharacterIndex + count, character.CharacterIndex);
		PlayerPrefs.SetString(Common.ST_CharacterName + count, character.PlayerName);
		PlayerPrefs.SetInt(Common.ST_CharacterCount, count + 1);
	}

	/// <summary>
	/// Saves the number of the saved hero with the same preset and name; another is not saved.
	/// </summary>
	public void SaveSelectedCharacter(CharacterSaveData character)
	{
		CharacterSaveData[] characters = LoadAllCharacters();
		for (int i = 0; i < characters.Length; i++)
		{
			if (characters[i].CharacterIndex == character.CharacterIndex && characters[i].PlayerName == character.PlayerName)
			{
				PlayerPrefs.SetInt(Common.ST_SelectedCharacter, i);
				return;
			}
		}
	}

	//没有角色时返回 null
	public CharacterSaveData LoadSelectedCharacter()
	{
		CharacterSaveData[] characters = LoadAllCharacters();
		if (characters.Length <= 0)
			return null;
		return characters[PlayerPrefs.GetInt(Common.ST_SelectedCharacter, 0)];
	}
}
