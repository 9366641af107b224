/*
 * Win rule that succeeds when every tracked object sits on one of its allowed grid positions.
 * StartCheck hooks CheckWin to each block object's PositionChanged and EndCheck removes it. A move
 * by any tracked object re-evaluates all blocks, not just the sender, and raises one result
 * through OnCheckWinCompleted.
 */
using UnityEngine;
using EscapeEngine;
using EscapeEngine.Math;
using System;

namespace EscapeEngine.Minigame.WinRules.PositionRule {
    [Serializable]
    public class PositionBlock {
        public GameplayObject gameplayObject;
        public float deltaDistance = 0f;
        public Vector2i[] positions;
    }

    [Serializable]
    public class PositionRule: WinRule {
        [SerializeField]
        public PositionBlock[] PositionBlocks;

        /// <summary>
        /// Calling StartCheck twice without EndCheck subscribes the handler twice, so each move
        /// would then report two results.
        /// </summary>
        public override void StartCheck() {
            foreach (PositionBlock positionItem in PositionBlocks) {
                positionItem.gameplayObject.PositionChanged += CheckWin;
            }
        }

        public override void EndCheck() {
            foreach (PositionBlock positionItem in PositionBlocks) {
                positionItem.gameplayObject.PositionChanged -= CheckWin;
            }
        }

        public override GameplayObject[] GetGameplayObjects() {
            GameplayObject[] gameplayObjects = new GameplayObject[PositionBlocks.Length];
            for (int i = 0; i < gameplayObjects.Length; i++) {
                gameplayObjects[i] = PositionBlocks[i].gameplayObject;
            }
            return gameplayObjects;
        }

        private void CheckWin(GameplayObject sender, EventArgs.PositionChangedArgs e) {
            Debug.Log("CheckWin: " + sender.ID.Name);
            foreach (PositionBlock positionBlock in PositionBlocks) {
                bool isCorrectPositionFinded = false;
                foreach (Vector2i position in positionBlock.positions) {
                    if (positionBlock.deltaDistance == 0) {
                        if (positionBlock.gameplayObject.Position == position) {
                            isCorrectPositionFinded = true;
                            break;
                        }
                    } else  {
                        if ((positionBlock.gameplayObject.Position - position).Magnitude <= positionBlock.deltaDistance) {
                            isCorrectPositionFinded = true;
                            break;
                        } 
                    }
                }
                // The first block with no matching position ends the check with a loss; a win
                // needs every block matched.
                if (!isCorrectPositionFinded) {
                    OnCheckWinCompleted(false);
                    return;
                }
            }
            OnCheckWinCompleted(true);
        }
    }
}
