/*
 * Walkthrough list entry that takes all of its behavior from ScrollItemUIController.
 */
using UnityEngine;
using EscapeEngine;

namespace EscapeEngine.UILogic {
	public class WalkthroughsUIController : ScrollItemUIController {
	}
}
