using UnityEngine;

public class GameNetwork : MonoBehaviour
{
	/// <summary>
	/// There is no network session in this game, so leaving it quits the application.
	/// </summary>
	public void Disconnect()
	{
		Application.Quit();
	}
}
