/*
 * Shows or hides the continue prompt by enabling the UILabel on the same object, which is fetched
 * once and cached; SetSameValue copies this label's enabled state onto another label so that both
 * mentor panels show the prompt the same way.
 */
using UnityEngine;

namespace EscapeEngine
{
    public class MentorContinueLabel : MonoBehaviour
    {
        private UILabel _label;

        private UILabel label
        {
            get
            {
                if (_label == null)
                {
                    _label = GetComponent<UILabel>();
                }
                return _label;
            }
        }

        public void Activate()
        {
            label.enabled = true;
        }

        public void Deactivate()
        {
            label.enabled = false;
        }

        public void SetSameValue(MentorContinueLabel newLabel)
        {
            if (label.enabled)
            {
                newLabel.Activate();
            }
            else
            {
                newLabel.Deactivate();
            }
        }
    }
}
