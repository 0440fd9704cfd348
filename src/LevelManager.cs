/*
 * Level presets, each a name and an icon texture, are held by a manager component.
 */
using UnityEngine;

[System.Serializable]
public class LevelPreset
{
	public string LevelName;
	public Texture2D Icon;
}

public class LevelManager : MonoBehaviour
{
	public LevelPreset[] LevelPresets;
}
