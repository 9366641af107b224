/*
 * Restarts a minigame's win rule after each loss. Awake caches the minigame's WinRule and every
 * IResettable component on the minigame's gameplay objects, then listens for CheckWinCompleted. A
 * losing result stops checking, resets all cached objects and starts checking again; for
 * SequenceStateRule this also zeroes its counters.
 */
using System.Collections.Generic;
using EscapeEngine;
using EscapeEngine.Minigame;
using UnityEngine;

namespace EscapeEngine.Minigame {
    /// <summary>
    /// Данный скрипт обязан быть на одном объекте с миниигрой (компонентом Minigame).
    /// </summary>
    public class SequenceMinigameAddition : MonoBehaviour {

        private WinRule _winRule;
        private IResettable[] _iResettableObjects;

        private void Awake() {
            Minigame minigame = this.GetComponent<Minigame>();
            _winRule = minigame.WinRule;
            GameplayObject[] gameplayObjects = minigame.GetGameplayObjects().ToArray();
            List<IResettable> list = new List<IResettable>();
            foreach (GameplayObject gameplayObject in gameplayObjects) {
                list.AddRange(gameplayObject.GetInterfaceComponents<IResettable>());
            }
            _iResettableObjects = list.ToArray();
            _winRule.CheckWinCompleted += WinRuleCheckWinCompleted;
        }

        private void WinRuleCheckWinCompleted(WinRule sender, CheckWinArgs e) {
            if (!e.IsWin) {
                // Stopping first unhooks the rule, so any change events raised while objects are
                // being reset are not judged as moves.
                _winRule.EndCheck();
                foreach (IResettable resettable in _iResettableObjects) {
                    resettable.Reset();
                }
                _winRule.StartCheck();
            }
        }

        /// <summary>
        /// The rule is a ScriptableObject that can outlive this component, so the handler must be
        /// removed or it would still be called after destruction.
        /// </summary>
        private void OnDestroy() {
            _winRule.CheckWinCompleted -= WinRuleCheckWinCompleted;
        }
    }
}
