/*
 * Manages two mentor panels, left and right. The right panel's text label and continue controls
 * are the source, and SetActualInformation copies them onto the left panel. ShowLeftMentor and
 * ShowRightMentor make one side visible, record which one in isRightMentorActive, and refresh the
 * copy. HideMentor and ShowMentor act only on the left object, which is shown again only when the
 * left side was the last one chosen.
 */
using UnityEngine;

namespace EscapeEngine
{
    public class MentorLeftRightController : MonoBehaviour
    {
        [SerializeField]
        private GameObject leftMentor;
        [SerializeField]
        private UILabel leftMentorTextLabel;
        [SerializeField]
        private MentorContinueLabel leftContinueLabel;
        [SerializeField]
        private MentorContinueButton leftContinueButton;

        [SerializeField]
        private GameObject rightMentor;
        [SerializeField]
        private UILabel rightMentorTextLabel;
        [SerializeField]
        private MentorContinueLabel rightContinueLabel;
        [SerializeField]
        private MentorContinueButton rightContinueButton;

        /// <summary>
        /// Right is the default side until ShowLeftMentor is called.
        /// </summary>
        private bool isRightMentorActive = true;

        private string currentText;

        public void ShowLeftMentor()
        {
            if (leftMentor != null)
            {
                leftMentor.SetActive(true);
            }
            if (rightMentor != null)
            {
                rightMentor.SetActive(false);
            }
            isRightMentorActive = false;
            SetActualInformation();
        }

        public void ShowRightMentor()
        {
            if (rightMentor != null)
            {
                rightMentor.SetActive(true);
            }
            if (leftMentor != null)
            {
                leftMentor.SetActive(false);
            }
            isRightMentorActive = true;
            SetActualInformation();
        }

        /// <summary>
        /// Copies in one direction only, right to left: the continue button's collider state, then
        /// the label text, then whether the continue prompt is visible.
        /// </summary>
        public void SetActualInformation()
        {
            rightContinueButton.SetSameValue(leftContinueButton);
            leftMentorTextLabel.text = rightMentorTextLabel.text;
            rightContinueLabel.SetSameValue(leftContinueLabel);
        }

        public void HideMentor()
        {
            leftMentor.SetActive(false);
        }

        public void ShowMentor()
        {
            if (!isRightMentorActive)
            {
                leftMentor.SetActive(true);
            }
        }

        public bool IsLeftMentorActive()
        {
            return leftMentor.activeSelf;
        }

        public bool IsRightMentorActive()
        {
            return rightMentor.activeSelf;
        }

        /// <summary>
        /// Turns the chosen side on without turning the other side off and without updating
        /// isRightMentorActive.
        /// </summary>
        public void SetSimpleActiveMentor(bool isRight)
        {
            if(isRight)
            {
                rightMentor.SetActive(true);
            }
            else
          {
                leftMentor.SetActive(true);
            }
        }

        public void SetActiveBoth()
        {
            rightMentor.SetActive(true);
            leftMentor.SetActive(true);
        }
    }
}
