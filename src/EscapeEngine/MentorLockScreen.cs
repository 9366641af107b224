/*
 * Full-screen click catcher for the mentor whose active state is the GameObject's activeSelf;
 * Activate and Deactivate toggle the object, and its OnClick raises OnMentorLockScreenClickEvent,
 * which MentorController treats like a continue click.
 */
using UnityEngine;

namespace EscapeEngine
{
    public class MentorLockScreen : MonoBehaviour
    {
        public delegate void OnMentorLockScreenClick(MentorLockScreen sender);
        public event OnMentorLockScreenClick OnMentorLockScreenClickEvent;

        public bool IsActive
        {
            get
            {
                return gameObject.activeSelf;
            }
        }

        public void Activate()
        {
            gameObject.SetActive(true);
        }

        public void Deactivate()
        {
            gameObject.SetActive(false);
        }

        private void OnClick()
        {
            if (OnMentorLockScreenClickEvent != null)
            {
                OnMentorLockScreenClickEvent(this);
            }
        }
    }
}
