/*
 * Drives the tutorial mentor panel. A static facade reaches the single scene instance, found
 * lazily by tag or registered in Start, and passes show, hide and text requests to it. Instruction
 * text is a localization key whose value is split on <tc> markers into parts shown one at a time;
 * each click on the continue button or the lock screen moves to the next part, and going past the
 * last part hides the mentor. Side panels and text mirroring are handed to
 * MentorLeftRightController, and _isMentorActive stops ShowMentor and HideMentor from acting
 * twice.
 */
using UnityEngine;
using System;

namespace EscapeEngine
{
    public class MentorController : MonoBehaviour
    {
        private static MentorController _mentorController;
        /// <summary>
        /// Returns the cached instance or looks it up by the mentor panel tag; the result stays
        /// null when no tagged object exists, and HideGameMentor handles that case.
        /// </summary>
        private static MentorController mentorController
        {
            get
            {
                if (_mentorController == null)
                {
					GameObject mentorControllerGO = GameObject.FindGameObjectWithTag(TagConstants.kMentorPanel);
					if(mentorControllerGO != null)
                        _mentorController = mentorControllerGO.GetComponent<MentorController>();
                }
                return _mentorController;
            }
        }

        public static void ShowGameMentor()
        {
            mentorController.ShowMentor();
        }

        public static void ShowGameMentor(string instructionText)
        {
            mentorController.ShowMentor(instructionText);
        }

        public static void HideGameMentor()
        {
            if(mentorController != null)
            {
                mentorController.HideMentor();
            }
        }

        public static void ShowInstruction(string instructionText)
        {
            mentorController.ShowInstructionText(instructionText);
        }

		public static void ShowLeftMentor()
		{
			mentorController.ShowLeftMentors();
		}

		public static void ShowRightMentor()
		{
            mentorController.ShowRightMentors();

		}

		#region Actual Mentor
        [SerializeField]
        private UILabel mentorTextLabel;
        [SerializeField]
        private MentorContinueButton continueButton;
		[SerializeField]
		private MentorContinueButton continueLeftMentorButton;
        [SerializeField]
        private MentorContinueLabel continueLabel;
        [SerializeField]
        private MentorLockScreen lockScreen;

        
        /// <summary>
        /// When this is set, Start shows the mentor with StartMentorInstruction, read as a
        /// localization key; otherwise Start hides the mentor.
        /// </summary>
        public bool ActivateMentorOnStart;
        [HideInInspector][SerializeField]
        private string StartMentorInstruction;
        [SerializeField]
        private MentorLeftRightController mentorLeftRightController;

        private String[] _instructions;

        private bool _isMentorActive = false;

        [SerializeField]
        private GameObject MentorHider;
        private bool wasHiderActivate = false;
        

        void Start()
        {            
            // Takes the active flag from the object's own state so that the early returns in
            // ShowMentor and HideMentor match what is on screen.
            _isMentorActive = gameObject.activeSelf;
            continueButton.OnMentorContinueButtonClickEvent += HandleOnMentorContinueButtonClickEvent;
			if(continueLeftMentorButton!=null)
			{
				continueLeftMentorButton.OnMentorContinueButtonClickEvent += HandleOnMentorContinueButtonClickEvent;
			}
            lockScreen.OnMentorLockScreenClickEvent += HandleOnMentorLockScreenClickEvent;

            // Registers this instance for the static facade even if the tag lookup has never run.
            _mentorController = this;

            if (ActivateMentorOnStart)
            {
                this.ShowMentor(StartMentorInstruction);
            }
            else
            {
                this.HideMentor();
            }
        }


        
        private bool startShowText;

        /// <summary>
        /// Unsubscribes from the same events Start subscribed to, with the same null check on the
        /// optional left button.
        /// </summary>
        void OnDestroy()
        {
            lockScreen.OnMentorLockScreenClickEvent -= HandleOnMentorLockScreenClickEvent;
            continueButton.OnMentorContinueButtonClickEvent -= HandleOnMentorContinueButtonClickEvent;
			if(continueLeftMentorButton!=null)
			{
				continueLeftMentorButton.OnMentorContinueButtonClickEvent -= HandleOnMentorContinueButtonClickEvent;
				
			}
        }

        /// <summary>
        /// Index into _instructions of the part now shown; ShowInstructionText resets it to 0 and
        /// each click adds one.
        /// </summary>
        private int _currentTextPathIndex;

        private void HandleOnMentorLockScreenClickEvent(MentorLockScreen sender)
        {
            _currentTextPathIndex += 1;
            SwitchToTextPart(_currentTextPathIndex);
        }

        private void HandleOnMentorContinueButtonClickEvent(MentorContinueButton sender)
        {
            _currentTextPathIndex += 1;
            SwitchToTextPart(_currentTextPathIndex);
        }

        /// <summary>
        /// If the mentor is already visible, only the text is replaced and restarts at its first
        /// part; otherwise the panel is shown first and the lock screen activated.
        /// </summary>
        public void ShowMentor(string instructionText)
        {
            if (_isMentorActive)
            {
                ShowInstructionText(instructionText);                
            }
            else
            {
                ShowMentor();
                ShowInstructionText(instructionText);
                lockScreen.Activate();
            }
        }  

        public void ShowMentor()
        {
            if(_isMentorActive)
            {
                return;
            }

            _isMentorActive = true;

            gameObject.SetActive(true);
            mentorLeftRightController.ShowMentor();
            lockScreen.Activate();
        }
    
        public void HideMentor()
        {
            if(!_isMentorActive)
            {
                return;
            }

            _isMentorActive = false;

            // Hiding also turns off the separate MentorHider object and, through the side
            // controller, the left panel.
            gameObject.SetActive(false);
            mentorLeftRightController.HideMentor();
            MentorHider.SetActive(false);
        }

        /// <summary>
        /// Example: a localized value "Hello&lt;tc&gt;Take the key" becomes two parts. The first
        /// shows at once, the first click shows the second, and the second click goes past the end
        /// and hides the mentor. Empty segments, as in "&lt;tc&gt;&lt;tc&gt;", are dropped.
        /// </summary>
        public void ShowInstructionText(string instructionText)
        {
            _currentTextPathIndex = 0;
            string[] delimiters_arr = { "<tc>" };

            _instructions = Localization.Get(instructionText).Split(delimiters_arr, StringSplitOptions.RemoveEmptyEntries);
            startShowText = true;
            SwitchToTextPart(_currentTextPathIndex);
            mentorLeftRightController.SetActualInformation();
        }

        private void SwitchToTextPart(int textPartIndex)
        {
            if (textPartIndex < _instructions.Length)
            {
                string actualText = _instructions[textPartIndex];
                mentorTextLabel.text = actualText;
                // The tap sound plays for each part after the first and on the click that closes
                // the mentor, but not when the text first appears.
                if (textPartIndex != 0)
                {
                    GameManager.Instance.AudioManager.PlaySound("Tap the screen");
                }
                continueButton.Activate();
                continueLabel.Activate();
                lockScreen.Activate();
            }
            else
            {
                // Past the last part, the continue button and lock screen are turned off and the
                // mentor is hidden through the static facade.
                continueButton.Deactivate();
                lockScreen.Deactivate();
                GameManager.Instance.AudioManager.PlaySound("Tap the screen");
                HideGameMentor();
            }
            // Runs on both branches so the left panel copies the right panel's text and continue
            // state after every change.
            mentorLeftRightController.SetActualInformation();
        }
			/// <summary>
			/// Picks the side first and then shows; if the mentor is already active, ShowMentor
			/// returns early but the side switch still takes effect.
			/// </summary>
			public void ShowLeftMentors()
			{
				mentorLeftRightController.ShowLeftMentor();
				ShowMentor ();
			}

			public void ShowRightMentors()
			{
				mentorLeftRightController.ShowRightMentor();
				ShowMentor ();

			}
        #endregion Actual Mentor
    }
}
