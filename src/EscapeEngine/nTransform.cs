/*
 * Moves a GameplayObject along the straight segment between two Nodes and keeps node occupancy in
 * step. Setting State to Fixed snaps to and locks CurrentNode. Setting it to Transit frees the
 * current node, marks both ends Transit and caches direction and length. RelativePosition and
 * Position then move the object, and reaching either end switches back to Fixed on that node.
 * Update only re-snaps a fixed object; nothing moves per frame in Transit.
 */
using UnityEngine;

namespace EscapeEngine {
    /// <summary>
    /// Элемент, способный передвигаться по незамкнутому пути.
    /// nTransformState.Fixed - элемент зафиксирован в узле (Node)
    /// nTransformState.Transit - элемент движется между двумя узлами (Node)
    /// </summary>
    [RequireComponent(typeof(GameplayObject)), ExecuteInEditMode]
    public class nTransform : MonoBehaviour {
        public enum nTransformState { None, Fixed, Transit }

        [SerializeField]
        private nTransformState _state = nTransformState.None;
        /// <summary>
        /// Progress along the segment, from 0 at Node1 to 1 at Node2.
        /// </summary>
        [SerializeField]
        private float _relativePosition;
        /// <summary>
        /// The same progress in world units: _relativePosition times _nodeLength.
        /// </summary>
        [SerializeField]
        private float _position;
        /// <summary>
        /// Unnormalized vector from Node1 to Node2, so scaling it by progress in 0..1 spans the
        /// segment exactly.
        /// </summary>
        [SerializeField]
        private Vector3 _direction;
        [SerializeField]
        private float _nodeLength;

        private GameplayObject __gamePlayObject;
        /// <summary>
        /// Looks the component up whenever the cache is empty, so the setters and Update do not
        /// depend on Awake having filled it first.
        /// </summary>
        private GameplayObject _gamePlayObject {
            get {
                if (__gamePlayObject == null) {
                    __gamePlayObject = GetComponent<GameplayObject>();
                }
                return __gamePlayObject;
            }
            set {
                __gamePlayObject = value;
            }
        }

        /// <summary>
        /// Узел, в котором элемент находится.
        /// </summary>
        public Node CurrentNode;

        /// <summary>
        /// При передвижении - изначальный узел (Node), 
        /// при фиксированном положении - тоже самое, что CurrentNode.
        /// </summary>
        public Node Node1;

        /// <summary>
        /// При передвижении - конечный узел (Node),
        /// при фиксированном положении - свойство не используется.
        /// </summary>
        public Node Node2;

        public nTransformState State {
            get {
                return _state;
            }
            set {
                // Assigning the current state does nothing, so changing Node1 or Node2 while
                // already in Transit does not recompute direction or length.
                if (_state != value) {
                    switch (value) {
                        case nTransformState.Fixed:
                            // Without a CurrentNode the request is ignored and the state stays as
                            // it was.
                            if (CurrentNode != null) {
                                _state = value;
                                CurrentNode.State = Node.NodeState.Lock;
                                _gamePlayObject.GlobalPosition = CurrentNode.transform.position;
                            }
                            break;
                        case nTransformState.Transit:
                            // Both ends are required; if either is missing, the state does not
                            // change. Progress restarts at Node1 each time Transit is entered.
                            if (Node1 != null && Node2 != null) {
                                if (CurrentNode != null) {
                                    CurrentNode.State = Node.NodeState.Free;
                                }
                                Node1.State = Node.NodeState.Transit;
                                Node2.State = Node.NodeState.Transit;

                                _state = value;
                                _relativePosition = 0;
                                _position = 0;
                                _direction = Node2.transform.position - Node1.transform.position;
                                _nodeLength = (Node2.transform.position - Node1.transform.position).magnitude;
                            }
                            break;
                        case nTransformState.None:
                            _state = value;
                            break;
                    }
                }
            }
        }

        public float NodeLength {
            get {
                return _nodeLength;
            }
        }

        /// <summary>
        /// Возвращает направляющий вектор элемента.
        /// </summary>
        public Vector3 Direction {
            get {
                return _direction;
            }
        }

        /// <summary>
        /// Перемещает элемент в зависимости от указанного значения.
        /// </summary>
        public float RelativePosition {
            get {
                return _relativePosition;
            }
            set {
                if (_state == nTransformState.Transit) {
                    // Example: with Node1 at (0,0,0) and Node2 at (4,0,0), setting 0.25 places the
                    // object at (1,0,0) with Position 1, and setting 1.5 clamps to 1 and arrives
                    // at Node2.
                    _relativePosition = Mathf.Clamp01(value);
                    _position = _relativePosition * NodeLength;
                    _gamePlayObject.GlobalPosition = Node1.transform.position + _direction * _relativePosition;
                    // Hitting an end exactly makes that node current and locked and frees the
                    // other; the Fixed transition then snaps the object onto it.
                    if (_relativePosition == 1) {
                        CurrentNode = Node2;
                        
                        Node1.State = Node.NodeState.Free;
	                    Node2.State = Node.NodeState.Lock;
                        
                        State = nTransformState.Fixed;
                    } else if (_relativePosition == 0) {
                        CurrentNode = Node1;
                        
                        Node1.State = Node.NodeState.Lock;
	                    Node2.State = Node.NodeState.Free;

                        State = nTransformState.Fixed;
                    }
                }
            }
        }

        public float Position {
            get {
                return _position;
            }
            set {
                // Converts a distance to progress using the length cached when Transit was
                // entered; the result takes effect only while in Transit.
                RelativePosition = value / NodeLength;
            }
        }

        void Awake() {
            _gamePlayObject = GetComponent<GameplayObject>();
            /* С помощью этого если-блока заставляем State ставить 
             * неинициализированный объект в одно из двух состояний - Fixed/Transit
             * */
            if (Application.isPlaying) {
                // The setter ignores unchanged values, so _state is cleared first to force the
                // serialized state's side effects to run. A serialized Transit progress is reset
                // to 0 as a result.
                nTransformState lastState = _state;
                _state = nTransformState.None;
                State = lastState;
            }
        }

        void Update() {
            switch (State) {
                case nTransformState.Fixed:
                    if (CurrentNode == null) {
                        break;
                    }
                    // In edit mode the transform is moved directly; in play mode the move goes
                    // through GlobalPosition.
                    if (Application.isPlaying) {
                        _gamePlayObject.GlobalPosition = CurrentNode.transform.position;
                    } else {
                        transform.position = CurrentNode.transform.position;
                    }
                    break;
                case nTransformState.Transit:
                    break;
            }
        }
    }
}
