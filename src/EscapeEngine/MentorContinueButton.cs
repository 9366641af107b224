/*
 * Continue control for the mentor whose clickability is the enabled flag of its BoxCollider:
 * Activate and Deactivate toggle the collider, and SetSameValue copies that state onto another
 * button. The private OnClick is found by name through message dispatch and raises
 * OnMentorContinueButtonClickEvent, which MentorController uses to move the text on.
 */
using UnityEngine;

namespace EscapeEngine
{
    public class MentorContinueButton : MonoBehaviour
    {
        public delegate void OnMentorContinueButtonClick(MentorContinueButton sender);
        public event OnMentorContinueButtonClick OnMentorContinueButtonClickEvent;
    
        /// <summary>
        /// Each method fetches the collider if it is missing, because Activate or SetSameValue can
        /// be called before Awake, for example while this object is inactive.
        /// </summary>
        private BoxCollider _collider;

        private void Awake()
        {
            if (_collider == null)
            {
                _collider = gameObject.GetComponent<BoxCollider>();
            }
        }

        private void OnClick()
        {
            if (OnMentorContinueButtonClickEvent != null)
            {
                OnMentorContinueButtonClickEvent(this);
            }
        }

        public void Activate()
        {
            if (_collider == null)
            {
                _collider = gameObject.GetComponent<BoxCollider>();
            }
            _collider.enabled = true;


        }

        public void Deactivate()
        {
            if (_collider == null)
            {
                _collider = gameObject.GetComponent<BoxCollider>();
            }
            _collider.enabled = false;
        }

        public void SetSameValue(MentorContinueButton newButton)
        {
            if (_collider == null)
            {
                _collider = gameObject.GetComponent<BoxCollider>();
            }

            if (_collider.enabled)
            {
                newButton.Activate();
            }
            else
            {
                newButton.Deactivate();
            }
        }
    }
}
