/*
 * Holds the gameplay panel's button handlers. Each plays the tap sound through GameManager's
 * AudioManager, then opens a named menu through GameMenuController. When there is no menu
 * controller, the hint and settings buttons fall back to loading a scene of the same name. The
 * item button then only plays the sound.
 */
using EscapeEngine;
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class UIGamePlayPanelController : MonoBehaviour 
    {
        public void OnHintButtonClick()
        {            
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound( "Tap the screen" );
            if( MonoSingleton<GameManager>.Instance.GameMenuController != null )
            {
                MonoSingleton<GameManager>.Instance.GameMenuController.OpenMenu("HelpMenu");
            }
            else
            {
                // Application.LoadLevel replaces the current scene rather than adding to it.
                Application.LoadLevel( "HelpMenu" );
            }
        }

        public void OnSettingsButtonClick()
        {            
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound( "Tap the screen" );
            if( MonoSingleton<GameManager>.Instance.GameMenuController != null )
            {
                MonoSingleton<GameManager>.Instance.GameMenuController.OpenMenu("GameplayOptionsMenu");
            }
            else
            {
                Application.LoadLevel("GameplayOptionsMenu");
            }
        }

        public void OnItemButtonClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound( "Tap the screen" );
            if( MonoSingleton<GameManager>.Instance.GameMenuController != null )
            {
                MonoSingleton<GameManager>.Instance.GameMenuController.OpenMenu("ScarabsStatus");
            }        
        }
    }
}
