/*
 * Path waypoint holding an occupancy state, which nTransform sets, plus linked nodes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace EscapeEngine {
	public class Node : MonoBehaviour {
		public enum NodeState { Free, Lock, Transit }
		public NodeState State;
		public List<Node> RelatedNodes = new List<Node>();
	}
}
