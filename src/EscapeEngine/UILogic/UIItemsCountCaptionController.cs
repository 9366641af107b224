/*
 * Keeps a UILabel showing GameManager's collected-items count. It writes the current value on
 * Start, then follows onItemsCountChanged. The manager is cached so OnDestroy can unsubscribe
 * without going through the singleton.
 */
using UnityEngine;
using EscapeEngine;

namespace EscapeEngine.UILogic
{
    public class UIItemsCountCaptionController : MonoBehaviour 
    {
        private GameManager manager;
	   
        private void Start()
        {
            updateText( MonoSingleton<GameManager>.Instance.CollectedItemsCount );
            MonoSingleton<GameManager>.Instance.onItemsCountChanged += updateText;
            manager = MonoSingleton<GameManager>.Instance;
        }
        
        void updateText( int count )
        {
            gameObject.GetComponent<UILabel>().text = count.ToString();
        }
        
        void OnDestroy()
        {
            // Null when Start never ran, in which case nothing was subscribed.
            if ( manager != null )
            {
                manager.onItemsCountChanged -= updateText;
            }
        }
    }
}
