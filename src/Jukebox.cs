/*
 * Plays the music_tracks clips in random order on this object's audio source. Start picks a first
 * track and launches StartJukeBox, which waits out start_delay plus the delays on the main
 * camera's Activate_Lights before playing. WaitForTrackEnd then polls until the clip stops and
 * calls PlayNextTrack, which picks another track and starts the wait again. Volume lives in the
 * "Music_Volume" PlayerPrefs entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Jukebox : MonoBehaviour 
{
	public AudioClip[] music_tracks;
	public float start_delay = 0.0f;
	
	int current_track = 0;
	float track_length;
	
	void Start () 
	{
		audio.volume = PlayerPrefs.GetFloat("Music_Volume", 100);
		
		// Only turn this on if there are tracks!
		if(music_tracks.Length > 0) {
			current_track = Random.Range(0, music_tracks.Length);
			track_length = music_tracks[current_track].length;
			
        	audio.mute = false;
        	StartCoroutine("StartJukeBox");
        }
    }
	
	IEnumerator StartJukeBox()
	{
		// Get delays from lights.
		try {
			// If the camera, the component or the array is missing, the exception is logged and
			// only start_delay is used.
			float[] light_delays = GameObject.FindWithTag("MainCamera").GetComponent<Activate_Lights>().delays;
			
			for(int i = 0; i < light_delays.Length; ++i)
				start_delay += light_delays[i];
		}
		catch(System.Exception e) { Debug.Log("Jukebox Unable to find Activate_Lights script\n" + e); }
		
		referenceTime = Time.realtimeSinceStartup + start_delay;
		
		while(Time.realtimeSinceStartup < referenceTime) {
			// Ensure all three components are covered!
			yield return null;
			yield return null;
			yield return null;
		}
		
		audio.clip = music_tracks[current_track];
		audio.Play();
		
		StartCoroutine("WaitForTrackEnd");
	}
	
	float referenceTime;
	IEnumerator WaitForTrackEnd()
	{
		referenceTime = Time.realtimeSinceStartup + track_length + 0.5f;
		
		// Four yields per check, so isPlaying is tested every fourth frame.
		while(audio.isPlaying) {
			// Ensure all three components are covered!
			yield return null;
			yield return null;
			yield return null;
			yield return null;
		}
		
		PlayNextTrack();
	}
	
	public void PlayNextTrack()
	{
		audio.volume = PlayerPrefs.GetFloat("Music_Volume", 1);
		if(music_tracks.Length == 0) return;
		
		// Grab new track index
		int t = Random.Range(0, music_tracks.Length);
		
		// If more than one track, ensure we don't get a repeat.
		if(music_tracks.Length > 1)
			while(current_track == t)
				t = Random.Range(0, music_tracks.Length);
		
		current_track = t;
		track_length = music_tracks[current_track].length;
		
		audio.clip = music_tracks[current_track];
		audio.Play();
		
		if(audio.isPlaying)
			StartCoroutine("WaitForTrackEnd");
	}
	
	public void VolumeDown()
	{
		if(audio.volume > 0) {
			// Steps of 0.1, e.g. 0.5 becomes 0.4. The saved value is read back so the source and
			// the setting agree.
			PlayerPrefs.SetFloat("Music_Volume", (audio.volume - 0.1f));
			audio.volume = PlayerPrefs.GetFloat("Music_Volume");
		}
	}
	
	public void VolumeUp()
	{
		if(audio.volume < 1) {
			PlayerPrefs.SetFloat("Music_Volume", (audio.volume + 0.1f));
			audio.volume = PlayerPrefs.GetFloat("Music_Volume");
		}
	}
	
	public IEnumerator StopJukebox()
	{
		float t = 0;
		// t grows by 0.005 per frame, so the fade lasts about 180 frames, easing from the saved
		// volume to 0.
		while(t < 0.9f) {
			audio.volume = Mathf.SmoothStep(PlayerPrefs.GetFloat("Music_Volume", 1), 0, t / 0.9f);
			yield return null;
			t += 0.005f;
		}
		
		audio.Stop();
		audio.mute = true;
	}
	
	public void UpdateVolume()
	{
		audio.volume = PlayerPrefs.GetFloat("Music_Volume", 100);
	}
	
	public void SkipTrack()
	{
		// A coroutine started by name can only be stopped by name, so the pending wait is stopped
		// before PlayNextTrack starts a new one.
		StopCoroutine("WaitForTrackEnd");
		PlayNextTrack();
	}
	
	void Update ()
	{
	}
}
