/*
 * Win rule that requires the tracked objects to change state in the order of StateBlocks.
 * nextCheckIndex marks the block expected next. Each visibility or active change from a block
 * object, or from a FailGameplayObject entry, goes to CheckWin. CheckWin then advances the index,
 * reports a loss, or tolerates a limited number of out-of-order events counted in firstFailEvent.
 * StartCheck is the only place both counters are cleared.
 */
using System;
using EscapeEngine;
using UnityEngine;

namespace EscapeEngine.Minigame.WinRules.StateRule {
    /// <summary>
    /// Данный тип правил не требует задания изначального состояния.
    /// </summary>
    [Serializable]
    public class SequenceStateRule: WinRule {

        [SerializeField]
        public StateBlock[] StateBlocks;

        [SerializeField]
        public GameplayObject[] FailGameplayObject;

        /// <summary>
        /// Number of out-of-order events tolerated before a loss; with 0, the first one fails.
        /// </summary>
        [SerializeField]
        public int skipFirstFailEvent = 0;

        private int nextCheckIndex = 0;

        private int firstFailEvent = 0;

        public override void StartCheck() {
            nextCheckIndex = 0;
            firstFailEvent = 0;
            foreach (StateBlock block in StateBlocks) {
                block.gameplayObject.IsVisibleChanged += GameplayObjectIsVisibleChanged;
                block.gameplayObject.IsActiveChanged += GameplayObjectIsActiveChanged;
            }

            foreach (GameplayObject obj in FailGameplayObject) {
                obj.IsVisibleChanged += FailGameplayObjectIsVisibleChanged;
                obj.IsActiveChanged += FailGameplayObjectIsActiveChanged;
            }
        }

        public override void EndCheck() {
            foreach (StateBlock block in StateBlocks) {
                block.gameplayObject.IsVisibleChanged -= GameplayObjectIsVisibleChanged;
                block.gameplayObject.IsActiveChanged -= GameplayObjectIsActiveChanged;
            }
            foreach (GameplayObject obj in FailGameplayObject) {
                obj.IsVisibleChanged -= FailGameplayObjectIsVisibleChanged;
                obj.IsActiveChanged -= FailGameplayObjectIsActiveChanged;
            }
        }

        public override GameplayObject[] GetGameplayObjects() {
            GameplayObject[] gameplayObjects = new GameplayObject[StateBlocks.Length];
            for (int i = 0; i < gameplayObjects.Length; i++) {
                gameplayObjects[i] = StateBlocks[i].gameplayObject;
            }
            return gameplayObjects;
        }

        private void GameplayObjectIsVisibleChanged(InteractiveObject sender, bool isVisible) {
            CheckWin(sender);
        }

        private void GameplayObjectIsActiveChanged(InteractiveObject sender, bool isActive) {
            CheckWin(sender);
        }

        private void FailGameplayObjectIsVisibleChanged(InteractiveObject sender, bool isVisible) {
            CheckWin(sender);
        }

        private void FailGameplayObjectIsActiveChanged(InteractiveObject sender, bool isActive) {
            CheckWin(sender);
        }

        private void CheckWin(InteractiveObject sender) {
            // An object missing from StateBlocks, such as a fail object, gives -1, which never
            // equals nextCheckIndex, so it is never taken as the expected step.
            int senderIndex = Array.FindIndex<StateBlock>(StateBlocks, (block) => { return block.gameplayObject == sender; });
            // Once firstFailEvent is nonzero, no event advances the sequence; every later event,
            // in order or not, goes to the branch below and only counts toward the limit.
            if (nextCheckIndex != senderIndex && firstFailEvent == 0) {
                if (skipFirstFailEvent > 0 && firstFailEvent == 0) {
                    firstFailEvent++;
                    // The loss is also raised early when skipped events plus completed steps reach
                    // the block count. For example, with three blocks, nextCheckIndex 2 and
                    // skipFirstFailEvent 1, one stray event fails at once.
                    if (firstFailEvent + nextCheckIndex >= StateBlocks.Length) {
                        OnCheckWinCompleted(false);
                    }
                } else if (skipFirstFailEvent > firstFailEvent) {
                    firstFailEvent++;
                    if (firstFailEvent + nextCheckIndex >= StateBlocks.Length) {
                        OnCheckWinCompleted(false);
                    }
                } else {
                    OnCheckWinCompleted(false);
                }
                return;
            } else {
                // Example: with skipFirstFailEvent 1, the first stray event sets the counter to 1,
                // and the next event of any kind fails here because 1 is not greater than 1.
                if (firstFailEvent > 0) {
                    if (skipFirstFailEvent > firstFailEvent) {
                        firstFailEvent++;
                        if (firstFailEvent + nextCheckIndex >= StateBlocks.Length) {
                            OnCheckWinCompleted(false);
                        }
                    } else {
                        OnCheckWinCompleted(false);
                    }
                    return;
                }
            }

            // This point is reached only when the sender is the expected block, so senderIndex is
            // a valid index.
            StateBlock senderBlock = StateBlocks[senderIndex];
            // A mismatch restarts the sequence from the first block; a match advances it, and
            // matching the last block reports the win.
            if (senderBlock.isActive != senderBlock.gameplayObject.IsActive || senderBlock.isVisible != senderBlock.gameplayObject.IsVisible) {
                nextCheckIndex = 0;
                OnCheckWinCompleted(false);
            } else {
                nextCheckIndex++;
                if (nextCheckIndex == StateBlocks.Length) {
                    OnCheckWinCompleted(true);
                }
            }
        }
    }
}
