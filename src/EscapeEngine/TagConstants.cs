/*
 * Holds one shared string constant, kMentorPanel, for engine code.
 */
using UnityEngine;

namespace EscapeEngine
{
	public class TagConstants
	{
		public static readonly string kMentorPanel = "MentorPanel";
	}
}
