using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示框: shows a text and hides itself once its time is up.
/// </summary>
public class MessageBox : MonoBehaviour
{
	public Text Label;
	private float hideTime;

	public void Show(string text, float seconds)
	{
		Label.text = text;
		hideTime = Time.time + seconds;
		gameObject.SetActive(true);
	}

	void Update()
	{
		if (Time.time >= hideTime)
			gameObject.SetActive(false);
	}
}
