/*
 * Handles pausing, resuming and the upgrade panel slide, using real time because Time.timeScale is
 * set to 0 while paused. PauseQuick switches between play (gameState 1) and a paused state:
 * pausing records the resolution, fullscreen flag and volumes, and resuming restores timeScale to
 * gameSpeed. State 4 starts the UpgradeAnimation coroutine, and leaving it runs
 * UpgradeReverseAnimation, which sets gameState to 1 only after the panel has slid away.
 */
using UnityEngine;
using System;
using System.Collections;

public partial class Game_Manager : MonoBehaviour 
{
	public virtual IEnumerator UpgradeReverseAnimation() 
	{
		// Stopped by name so that two coroutines never drive upgrade_slide at once.
		StopCoroutine("UpgradeAnimation");
		float lastFrameTime = Time.realtimeSinceStartup;
		yield return null;
		float v= 0;
		// SmoothDamp aims at 0.95 of the height, past the stop point of 0.8071, so the panel
		// reaches the stop point at speed. On a 1000 px screen the loop ends at about 807 while
		// the target is 950.
		while ( upgrade_slide < Screen.height * 0.75f + Screen.height * 0.0571f ) 
		{
			// Skips frames where real time has not advanced, so SmoothDamp always receives a
			// positive delta.
			if ( Time.realtimeSinceStartup > lastFrameTime )
			{
				upgrade_slide = ( int ) Mathf.SmoothDamp( upgrade_slide, Screen.height * 0.75f + Screen.height * 0.2f, ref v, 0.1f , Mathf.Infinity, Time.realtimeSinceStartup - lastFrameTime );
				lastFrameTime = Time.realtimeSinceStartup;
			}
			yield return null;
		}
		// Snaps the panel to the exact resting value because the last step usually overshoots it.
		upgrade_slide = ( int ) ( Screen.height * 0.75f + Screen.height * 0.0571f );
		expandedType = -1;
		editingSlot = -1;
		slot_slide = ( int ) ( Screen.height * 0.7f );
		gameState = 1;
	}
	/// <summary>
	/// Plays the same slide as UpgradeReverseAnimation but leaves gameState and the slot fields
	/// unchanged.
	/// </summary>
	public virtual IEnumerator UpgradeHideAnimation() 
	{
		float lastFrameTime = Time.realtimeSinceStartup;
		yield return null;
		float v= 0;
		while ( upgrade_slide < Screen.height * 0.75f + Screen.height * 0.0571f ) 
		{
			if ( Time.realtimeSinceStartup > lastFrameTime )
			{
				upgrade_slide = ( int ) Mathf.SmoothDamp( upgrade_slide, Screen.height * 0.75f + Screen.height * 0.2f, ref v, 0.1f , Mathf.Infinity, Time.realtimeSinceStartup - lastFrameTime );
				lastFrameTime = Time.realtimeSinceStartup;
			}
			yield return null;
		}
	}
	public virtual void PauseQuick() 
	{
		if ( Time.timeScale != 0 )
		{
			camera_controller.can_scroll = false;
			GetResolution();
			fullScreen = Screen.fullScreen;
			SFX_Vol = ( int ) ( PlayerPrefs.GetFloat( "SFX_Volume", 1 ) * 100 );
			M_Vol = ( int ) ( PlayerPrefs.GetFloat( "Music_Volume", 1 ) * 100 );
			Time.timeScale = 0;
			gameState = 2;
		}
		else
		{
			camera_controller.can_scroll = true;
			showOptions = false;
			StopCoroutine("AutoUpdate");
			jukebox.UpdateVolume();
			this.audio.volume = PlayerPrefs.GetFloat( "SFX_Volume", 1 );
			Time.timeScale = gameSpeed;
			gameState = 1;
		}
	}
	public virtual void PauseQuick( int newState ) 
	{
		// Passing the current state again toggles the pause off. Passing a different state
		// switches to that state, even from another paused state.
		if ( gameState != newState )
		{
			camera_controller.can_scroll = false;
			GetResolution();
			fullScreen = Screen.fullScreen;
			SFX_Vol = ( int ) ( PlayerPrefs.GetFloat( "SFX_Volume", 1 ) * 100 );
			M_Vol = ( int ) ( PlayerPrefs.GetFloat( "Music_Volume", 1 ) * 100 );
			Time.timeScale = 0;
			gameState = newState;
			if ( newState == 4 )
			{
				StartCoroutine("UpgradeAnimation");
			}
		}
		else if ( !dialogActive )
		{
			camera_controller.can_scroll = true;
			showOptions = false;
			StopCoroutine("AutoUpdate");
			Time.timeScale = gameSpeed;
			// For the upgrade screen, gameState stays 4 until UpgradeReverseAnimation finishes.
			if ( newState == 4 )
			{
				StartCoroutine("UpgradeReverseAnimation");
				upgradeList.UpdateStatus();
				UpdateMoneyHud();
			}
			else gameState = 1;
		}
		else
		{
			camera_controller.can_scroll = true;
			showOptions = false;
			StopCoroutine("AutoUpdate");
			jukebox.UpdateVolume();
			this.audio.volume = PlayerPrefs.GetFloat( "SFX_Volume", 1 );
			Time.timeScale = gameSpeed;
			dialogActive = false;
			StopCoroutine("WaitForConfirmation");
			upgradeList.UpdateStatus();
			UpdateMoneyHud();
			gameState = 1;
		}
	}
	public virtual void UpdateMoneyHud() 
	{
		// For example, money 50, round_money 30 and offset 10 give "$50+($20)".
		if ( scoreBoard.round_money - replay_offset > 0 )
			moneyString = "$" + scoreBoard.money + "+($" + (scoreBoard.round_money - replay_offset) + ")";
		else moneyString = "$" + scoreBoard.money;
	}
	public virtual IEnumerator PauseFade() 
	{
		camera_controller.can_scroll = false;
		float duration = 0.75f;
		float t = 0;
		float start = Time.realtimeSinceStartup;
		while ( t < duration )
		{
			// This counts real time, because scaled delta time shrinks with the scale and would
			// never let t reach the duration.
			Time.timeScale = Mathf.Lerp( 1, 0, t  /  duration );
			yield return null;
			t = Time.realtimeSinceStartup - start;
		}
		Time.timeScale = 0;
	}
	public virtual void GetResolution() 
	{
		r = 0;
		// Leaves r as the index of the current screen size, or -1 if none matches.
		for (; r < Screen.resolutions.Length; r++ )	{
			if (Screen.width == Screen.resolutions[r].width && Screen.height == Screen.resolutions[r].height )
				return;
		}
		r = -1;
	}
	public static bool MouseOver() 
	{
		// GetLastRect is only read during Repaint, so every other event returns false.
		bool returnValue = Event.current.type == EventType.Repaint;
		if ( returnValue )
		{
			returnValue = GUILayoutUtility.GetLastRect().Contains( Event.current.mousePosition );
		}
		return returnValue;
	}
}
