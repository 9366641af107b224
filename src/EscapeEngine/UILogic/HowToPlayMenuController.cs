/*
 * Returns from the how-to-play screen to the menu name last stored under the how-to-play
 * transition key. It uses the in-game menu controller when one exists, or else loads that name as
 * a scene. Android's back key does the same.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
public class HowToPlayMenuController : MonoBehaviour {
	
	public void OnBackButtonClick()
	{
		GameManager.Instance.AudioManager.PlaySound("Tap the screen");
		
		if (GameManager.Instance.GameMenuController != null)
		{
			GameManager.Instance.GameMenuController.MakeTransition(GameManager.Instance.lastTransition[TransitionMenuType.transition_HowToPlay]);
		}
		else
		{
			Application.LoadLevel(GameManager.Instance.lastTransition[TransitionMenuType.transition_HowToPlay]);
		}
	}
	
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
}
}
