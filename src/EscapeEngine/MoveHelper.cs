/*
 * Moves its transform in a straight line over a set time, step by step in Update. At the end it
 * snaps to the target and calls the completion callback once.
 */
using System;
using UnityEngine;

namespace EscapeEngine
{
    public class MoveHelper : MonoBehaviour
    {
        private Vector3 _from;
        private Vector3 _to;
        private float _moveTime;
        private float _time;
        private Action _onComplete;
        private bool _isMoving;

        public void StartMoveAnimation(Vector3 from, Vector3 to, float moveTime, Action onComplete)
        {
            _from = from;
            _to = to;
            _moveTime = moveTime;
            _time = 0f;
            _onComplete = onComplete;
            _isMoving = true;
            // Jumps to the start at once. A new call replaces any running move and its callback.
            transform.position = from;
        }

        void Update()
        {
            if (!_isMoving)
            {
                return;
            }

            _time += Time.deltaTime;
            // E.g. a 0.5 s move at 0.1 s frames reaches 20%, 40%, 60%, 80%, then snaps to the end.
            // A time of 0 or less snaps on the first Update.
            if (_time < _moveTime)
            {
                transform.position = Vector3.Lerp(_from, _to, _time / _moveTime);
                return;
            }

            transform.position = _to;
            // Cleared before the callback, so the callback can start a new move.
            _isMoving = false;
            if (_onComplete != null)
            {
                _onComplete();
            }
        }
    }
}
