using EscapeEngine;
using UnityEngine;
using System;

namespace EscapeEngine.Minigame {
    /// <summary>
    /// Неизменяющийся объект WinRule, который описывает условие выигрыша для
    /// мингигры. 
    /// 
    /// WinRule может быть уникальным для каждой мини-игры, или с какими-то общими для группы
    /// мини-игр характеристиками.
    /// </summary>
    [Serializable]
    public class WinRule : ScriptableObject {
        
        /// <summary>
        /// The base versions do nothing; subclasses subscribe in StartCheck and unsubscribe in
        /// EndCheck.
        /// </summary>
        virtual public void StartCheck() {
            
        }

        virtual public void EndCheck() {

        }

        /// <summary>
        /// The base version returns null; subclasses return the objects their check depends on.
        /// </summary>
        virtual public GameplayObject[] GetGameplayObjects() {
            return null;
        }

        public event Action<WinRule, CheckWinArgs> CheckWinCompleted;

        /// <summary>
        /// Raised only by subclasses. Without subscribers it does nothing.
        /// </summary>
        protected void OnCheckWinCompleted(bool isWin) {
            if (CheckWinCompleted != null) {
                CheckWinCompleted(this, new CheckWinArgs(isWin));
            }
        }
    }

    public class CheckWinArgs: System.EventArgs {
        public CheckWinArgs(bool isWin) {
            IsWin = isWin;
        }

        public bool IsWin { get; private set; }
    }
}
