/*
 * Handles the options menu. Each navigation button plays the tap sound, stores OptionsMenu as the
 * return target under the destination's transition key, and loads that scene, while back loads the
 * start menu. The mute buttons flip the audio manager's music or effects flag and raise an event
 * so the label controllers can refresh their captions. Resuming the app switches the game to the
 * main-menu transition state.
 */
using UnityEngine;
using System;

namespace EscapeEngine.UILogic
{
public class OptionsMenuController : MonoBehaviour {
	
	//Events
	public event Action eventOnMusicChange;
	public event Action eventOnSoundChange;

	void OnApplicationPause(bool isPause)
	{
		// Acts only on resume (isPause false); pausing does nothing.
		if (!isPause)
		{
			GameManager.Instance.SwitchToGameTransitionState(GameTransitionState.MainMenu);
		}
	}

	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				OnButtonBackClick();
			}
		}
	}
	
	public void OnButtonBackClick()
	{
		GameManager.Instance.AudioManager.PlaySound("Tap the screen");
		Application.LoadLevel("StartMenu");
	}
	
	public void OnBonusButtonClick()
	{
		GameManager.Instance.AudioManager.PlaySound("Tap the screen");

		GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "OptionsMenu";
		Application.LoadLevel("BonusMenu");
	}

	public void OnMoreGamesButtonClick()
	{
		GameManager.Instance.AudioManager.PlaySound("Tap the screen");
		
		GameManager.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid] = "OptionsMenu";
		Application.LoadLevel("MoreGamesMenu");
	}
	
	public void OnHowToPlayButtonClick()
	{
		GameManager.Instance.AudioManager.PlaySound("Tap the screen");
		
		GameManager.Instance.lastTransition[TransitionMenuType.transition_HowToPlay] = "OptionsMenu";
		Application.LoadLevel("HowToPlayMenu");
	}
	
	public void OnRateButtonClick()
	{
		GameManager.Instance.AudioManager.PlaySound("Tap the screen"); 

		GameManager.Instance.lastTransition[TransitionMenuType.transition_Rate] = "OptionsMenu";
		Application.LoadLevel("RateMenu");
	}
	
	public void OnWalkthroughsButtonClick()
	{
		GameManager.Instance.AudioManager.PlaySound("Tap the screen");
		
		GameManager.Instance.lastTransition[TransitionMenuType.transition_Walkthroughs] = "OptionsMenu";
		Application.LoadLevel("WalkthroughsMenu");
	}

	/// <summary>
	/// Here the tap sound plays before the music flag is toggled.
	/// </summary>
	public void OnMuteMusicButtonClick()
	{
		GameManager.Instance.AudioManager.PlaySound("Tap the screen");

		AudioManager manager = GameManager.Instance.AudioManager;
		manager.MuteMusic = !manager.MuteMusic;

		// The null check keeps the toggle working when no label has subscribed.
		if (eventOnMusicChange != null)
		{
			eventOnMusicChange();
		}
	}

	public void OnMuteSFXButtonClick()
	{
		AudioManager manager = GameManager.Instance.AudioManager;
		manager.MuteSFX = !manager.MuteSFX;

		if (eventOnSoundChange != null)
		{
			eventOnSoundChange();
		}

		// Unlike the music button, the tap sound is played only after the effects flag has been
		// toggled.
		GameManager.Instance.AudioManager.PlaySound("Tap the screen");
	}
}

}
