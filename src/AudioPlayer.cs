/*
 * Plays this object's AudioSource once at Start, and only when a data manager exists and reports
 * audio on.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour
{
	private AudioSource audioSource;
	
	void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}
	
	void Start()
	{
		if (audioSource && UnitZ.dataManager && UnitZ.dataManager.AudioOn)
			audioSource.Play();
	}
}
