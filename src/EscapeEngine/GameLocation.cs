/*
 * Runs a location's configured operations when it is entered or left. Activation and deactivation
 * each set IsActive and then pass their event to ProcessOperations, which invokes every stored
 * operation bound to that event and then drops the one-shot ones. A popup location first
 * deactivates every Minigame component among its children before it runs its own leave operations.
 */
namespace EscapeEngine
{
    #region Usings

    using System.Collections.Generic;
    using EscapeEngine.Minigame;
    using UnityEngine;

    #endregion

    /// <summary>
    /// Class GameLocation.
    /// </summary>
    public class GameLocation : Location
    {
        #region Methods

        #region Public

        public override void ActivateLocation()
        {
            IsActive = true;
            ProcessOperations(LocationEvent.EnterLocation);
        }

        public override void DeactivateLocation()
        {
            if (IsPopup)
            {
                // GetComponentsInChildren also returns a Minigame on this object itself, and by
                // default skips inactive children.
                var minigames = this.gameObject.GetComponentsInChildren<EscapeEngine.Minigame.Minigame>();
                foreach (var minigame in minigames)
                    minigame.DeactivateLocation();
            }
            IsActive = false;
            ProcessOperations(LocationEvent.LeaveLocation);
        }

        #endregion

        #region Private

        private void ProcessOperations(LocationEvent locationEvent)
        {
            // Invocation runs in list order and removal waits for the second pass, so every
            // matching operation fires once before the list changes.
            for (int i = 0; i < operationsList.Count; i++)
            {
                var obj = operationsList[i];
                if (obj.LocationEvent == locationEvent)
                {
                    var locationType = obj.LocationAction.GetType();
                    // Only an exact ExchangePosition type receives SelectedObject, and a subclass
                    // takes the other branch.
                    if (locationType == typeof(ExchangePosition))
                    {
                        InvokeMinigameActionAction(obj.LocationAction, null, SelectedObject);
                    }
                    else
                    {
                        InvokeMinigameActionAction(obj.LocationAction);
                    }
                }
            }

            // This loop walks backwards so that RemoveAt doesn't shift entries not yet visited.
            // For example, [A once, B, C once] all on EnterLocation fire A, B and C, then lose
            // index 2 and index 0, which leaves [B].
            for (var i = operationsList.Count - 1; i >= 0; i--)
            {
                var obj = operationsList[i];
                if (obj.LocationEvent == locationEvent)
                {
                    if (obj.IsOnlyOnce)
                    {
                        operationsList.RemoveAt(i);
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Properties

        public LocationOperation[] OperationsList
        {
            // Returns a copy, so callers can't alter the stored operations.
            get { return operationsList.ToArray(); }
        }

        #endregion

        #region Fields

        [SerializeField]
        private List<LocationOperation> operationsList = new List<LocationOperation>();

        #endregion
    }
}
