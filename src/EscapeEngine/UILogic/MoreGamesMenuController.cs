/*
 * Handles the more-games screen. Back, by button or Android key, returns to the menu stored under
 * the more-games transition key. The rate button records MoreGamesMenu as the rate screen's return
 * target and then opens that screen. The Facebook button only plays the tap sound.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
public class MoreGamesMenuController : MonoBehaviour {
		
	void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				OnBackButtonClick();
			}
		}
	}

	public void OnBackButtonClick()
	{
		GameManager.Instance.AudioManager.PlaySound("Tap the screen");
		
		// With an in-game menu controller, the switch is a menu transition; without one, the
		// stored name is loaded as a scene.
		if (GameManager.Instance.GameMenuController != null)
		{
			GameManager.Instance.GameMenuController.MakeTransition(GameManager.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid]);
		}
		else
		{
			Application.LoadLevel(GameManager.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid]);
		}
	}
	
	public void OnRateButtonClick()
	{
		GameManager.Instance.AudioManager.PlaySound("Tap the screen"); 

		if (GameManager.Instance.GameMenuController != null)
		{
			GameManager.Instance.lastTransition[TransitionMenuType.transition_Rate] = "MoreGamesMenu";
			GameManager.Instance.GameMenuController.MakeTransition("RateMenu");
		}
		else
		{
			GameManager.Instance.lastTransition[TransitionMenuType.transition_Rate] = "MoreGamesMenu";
			Application.LoadLevel("RateMenu");
		}
	}
	
	public void OnFacebookButtonClick()
	{
		GameManager.Instance.AudioManager.PlaySound("Tap the screen");
	}
}
}
