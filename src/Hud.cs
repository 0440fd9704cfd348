/*
 * This component only carries a reference to a MessageBox.
 */
using UnityEngine;

public class Hud : MonoBehaviour
{
	public MessageBox messageBox;
}
