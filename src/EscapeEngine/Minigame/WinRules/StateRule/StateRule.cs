/*
 * Win rule that succeeds when every tracked object's IsActive and IsVisible equal its block's
 * targets, both of which default to true. StartCheck hooks both change events of every block
 * object and EndCheck unhooks them. Each change re-evaluates all blocks in order, whichever object
 * fired.
 */
using System;
using EscapeEngine;
using UnityEngine;

namespace EscapeEngine.Minigame.WinRules.StateRule {
    [Serializable]
    public class StateBlock {
        public GameplayObject gameplayObject;
        public bool isActive = true;
        public bool isVisible = true;
    }

    [Serializable]
    public class StateRule: WinRule {
        [SerializeField]
        public StateBlock[] StateBlocks;

        public override void StartCheck() {
            foreach (StateBlock block in StateBlocks) {
                block.gameplayObject.IsVisibleChanged += GameplayObjectIsVisibleChanged;
                block.gameplayObject.IsActiveChanged += GameplayObjectIsActiveChanged;
            }
        }

        public override void EndCheck() {
            foreach (StateBlock block in StateBlocks) {
                block.gameplayObject.IsVisibleChanged -= GameplayObjectIsVisibleChanged;
                block.gameplayObject.IsActiveChanged -= GameplayObjectIsActiveChanged;
            }
        }

        /// <summary>
        /// The returned array follows StateBlocks order and holds whatever object each block
        /// references.
        /// </summary>
        public override GameplayObject[] GetGameplayObjects() {
            GameplayObject[] gameplayObjects = new GameplayObject[StateBlocks.Length];
            for (int i = 0; i <gameplayObjects.Length; i++) {
                gameplayObjects[i] = StateBlocks[i].gameplayObject;
            }
            return gameplayObjects;
        }

        private void GameplayObjectIsVisibleChanged(InteractiveObject sender, bool isVisible) {
            Debug.Log("CheckWin: " + sender.ID.Name);
            CheckWin();
        }

        private void GameplayObjectIsActiveChanged(InteractiveObject sender, bool isVisible) {
            Debug.Log("CheckWin: " + sender.ID.Name);
            CheckWin();
        }

        /// <summary>
        /// Example: blocks A (active, visible) and B (inactive, visible) give a win only when A is
        /// active and visible and B is inactive yet visible; the first mismatch reports a loss and
        /// stops the loop.
        /// </summary>
        private void CheckWin() {
            foreach (StateBlock block in StateBlocks) {
                if (block.isActive != block.gameplayObject.IsActive || block.isVisible != block.gameplayObject.IsVisible) {
                    OnCheckWinCompleted(false);
                    return;
                }
            }
            OnCheckWinCompleted(true);
        }
    }
}
