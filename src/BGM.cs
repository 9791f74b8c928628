/*
 * Lets Lua scripts control the background music: StartBGM sets the volume and plays, and StopBGM
 * fades the volume linearly to zero over the given seconds and then stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RedUtil;

public class BGM : MonoBehaviour
{
	[SerializeField] AudioSource source;

	void Start()
	{
		LUAScript.instance.RegisterMethod("StartBGM", (float volume) =>
		{
			source.volume = volume;
			source.Play();
		});

		LUAScript.instance.RegisterMethod("StopBGM", (float seconds) =>
		{
			StartCoroutine(fadeOut(source, seconds));
		});
	}

	IEnumerator fadeOut(AudioSource source, float seconds)
	{
		float startVolume = source.volume;
		float timeLeft = seconds;
		
		while(timeLeft > 0)
		{
			timeLeft -= Time.deltaTime;

			// The volume scales with the time left, so with 2 seconds and 0.5 left it is a quarter
			// of the start; seconds of zero or less skip the loop and stop at once.
			float mul = timeLeft / seconds;
			source.volume = startVolume * mul;
			
			yield return new WaitForEndOfFrame();
		}

		source.Stop();
	}
}
