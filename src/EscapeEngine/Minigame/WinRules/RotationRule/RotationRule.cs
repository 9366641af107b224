/*
 * Win rule that succeeds when each tracked object's Rotation matches one of its allowed angles.
 * StartCheck and EndCheck add and remove CheckWin on each block object's RotationChanged. Every
 * rotation change re-checks all blocks, not just the sender, and reports a single win or loss.
 */
using UnityEngine;
using EscapeEngine;
using System;

/// <summary>
/// Block has delta, e.g. for block.angles = { 0 }, block.deltaAngle = 10,
/// a rotation from -10 to 10 is valid.
/// </summary>
namespace EscapeEngine.Minigame.WinRules.RotationRule {
    [Serializable]
    public class RotationBlock {
        public GameplayObject gameplayObject;
        public float delta = 0f;
        public int[] angles;
    }
    
    [Serializable]
    public class RotationRule: WinRule {

        public RotationBlock[] RotationBlocks;

        public override void StartCheck() {
            foreach (RotationBlock rotationBlock in RotationBlocks) {
                rotationBlock.gameplayObject.RotationChanged += CheckWin;
            }
        }

        public override void EndCheck() {
            foreach (RotationBlock rotationBlock in RotationBlocks) {
                rotationBlock.gameplayObject.RotationChanged -= CheckWin;
            }
        }

        public override GameplayObject[] GetGameplayObjects() {
            GameplayObject[] gameplayObjects = new GameplayObject[RotationBlocks.Length];
            for (int i = 0; i < gameplayObjects.Length; i++) {
                gameplayObjects[i] = RotationBlocks[i].gameplayObject;
            }
            return gameplayObjects;
        }

        private void CheckWin(GameplayObject sender, EventArgs.RotationChangedArgs e) {
            Debug.Log("CheckWin: " + sender.ID.Name);
            
            foreach (RotationBlock rotationBlock in RotationBlocks) {
                bool isCorrectAngleFinded = false;
                foreach (int angle in rotationBlock.angles) {
                    // The exact branch compares the values directly, so with delta 0 a Rotation of
                    // 360 does not match angle 0.
                    if (rotationBlock.delta == 0) {
                        if (rotationBlock.gameplayObject.Rotation == angle) {
                            isCorrectAngleFinded = true;
                            break;
                        }
                    } else {
                        // Mathf.DeltaAngle takes the shortest signed difference, so wrap-around is
                        // handled: Rotation 355 against angle 0 gives 5, which passes a delta of
                        // 10.
                        if (Mathf.Abs(Mathf.DeltaAngle(rotationBlock.gameplayObject.Rotation, angle)) <= rotationBlock.delta) {
                            isCorrectAngleFinded = true;
                            break;
                        }
                    }
                }
                // A block with an empty angles array always fails here. For each block that
                // passes, the log prints its matched rotation.
                if (!isCorrectAngleFinded) {
                    OnCheckWinCompleted(false);
                    return;
                } else {
                    Debug.Log(rotationBlock.gameplayObject.Rotation);
                }
            }
            OnCheckWinCompleted(true);
        }
    }
}
