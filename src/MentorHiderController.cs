/*
 * On click, plays the tap sound, hides the tutorial mentor through MentorController, then hides
 * its own GameObject.
 */
using UnityEngine;

public class MentorHiderController : UnityEngine.MonoBehaviour
{
	private void OnClick()
	{
        EscapeEngine.GameManager.Instance.AudioManager.PlaySound("Tap the screen");
        EscapeEngine.MentorController.HideGameMentor();
        gameObject.SetActive(false);
	}
}
