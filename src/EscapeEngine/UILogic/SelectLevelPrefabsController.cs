/*
 * Level selection list that starts at the forced index once, if one is set. It then resets that
 * index to 0, which means none is set.
 */
namespace EscapeEngine.UILogic
{
	public class SelectLevelPrefabsController : WalkthroughsPrefabsController
	{
		protected override int GetStartLevelIndex()
		{
			int forcedIndex = GameManager.Instance.forcedUIStartLevelIndex;
			if (forcedIndex == 0)
			{
				return base.GetStartLevelIndex();
			}
			GameManager.Instance.forcedUIStartLevelIndex = 0;
			return forcedIndex;
		}
	}
}
