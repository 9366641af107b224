/*
 * A location that listens to its WinRule while active and runs its win actions in list order when
 * a check reports a win. Activation subscribes and then starts checking. Deactivation stops
 * checking and then unsubscribes. This keeps the handler attached for the active period.
 */
using System.Collections.Generic;
using UnityEngine;
using Utilities.GOID;

namespace EscapeEngine.Minigame {
    public class Minigame : Location {
        [SerializeField]
        private WinRule winRule;

        [SerializeField]
        private List<GameplayAction> winActions = new List<GameplayAction>();

        private GOID _goid;

        public GOID ID {
            get {
                if (_goid == null) {
                    _goid = new GOID(gameObject);
                }
                return _goid;
            }
        }

        public WinRule WinRule {
            get { return winRule; }
        }

        public List<GameplayObject> GetGameplayObjects() {
            // Passing true includes inactive children, unlike Location.SelectedObject. Each call
            // builds a new list.
            return new List<GameplayObject>(GetComponentsInChildren<GameplayObject>(true));
        }

        public override void ActivateLocation() {
            base.ActivateLocation();
            winRule.CheckWinCompleted += WinRuleCheckWinCompleted;
            winRule.StartCheck();
        }

        public override void DeactivateLocation() {
            winRule.EndCheck();
            winRule.CheckWinCompleted -= WinRuleCheckWinCompleted;
            base.DeactivateLocation();
        }

        private void WinRuleCheckWinCompleted(WinRule sender, CheckWinArgs e) {
            if (e.IsWin) {
                foreach (GameplayAction action in winActions) {
                    // Results are discarded, so an action returning false does not stop the rest.
                    InvokeMinigameActionAction(action);
                }
            }
        }
    }
}
