using UnityEngine;

/// <summary>
/// The managers, taken from the components of its own GameObject, so it goes first on that object.
/// </summary>
public class UnitZ : MonoBehaviour
{
	public static DataManager dataManager;
	public static CharacterManager characterManager;
	public static GameManager gameManager;
	public static PlayerSave playerSave;
	public static LevelManager levelManager;
	public static GameNetwork gameNetwork;
	public static Hud Hud;

	void Awake()
	{
		dataManager = GetComponent<DataManager>();
		characterManager = GetComponent<CharacterManager>();
		gameManager = GetComponent<GameManager>();
		playerSave = GetComponent<PlayerSave>();
		levelManager = GetComponent<LevelManager>();
		gameNetwork = GetComponent<GameNetwork>();
		Hud = GetComponent<Hud>();
	}
}
