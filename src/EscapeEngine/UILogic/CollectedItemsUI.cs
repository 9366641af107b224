/*
 * Keeps a row of CollectedItem icons in step with the GameManager's collected-item count: the
 * first count icons are shown and the rest are hidden. The row is drawn once in Start and again on
 * every count-change event.
 */
using EscapeEngine;
using System.Collections.Generic;
using EscapeEngine.UILogic;
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class CollectedItemsUI:MonoBehaviour
	{
		[SerializeField]
		private List<CollectedItem> items = new List<CollectedItem>();

		private GameManager manager;
		
		void Start() 
		{
			MonoSingleton<GameManager>.Instance.onItemsCountChanged += showItems;
			showItems(MonoSingleton<GameManager>.Instance.CollectedItemsCount);
			manager = MonoSingleton<GameManager>.Instance;
		}

		private void showItems(int count)
		{
			int length = 0;
			// Example: a count of 2 with four items shows items 0 and 1 and hides items 2 and 3.
			// Null slots are skipped.
			for(; length<count && length<items.Count; length++)
			{
				if ( items[length] != null )
				{
					items[length].Hide(false);
				}
			}
			for(int i = length; i<items.Count; i++)
			{
				if ( items[i] != null )
				{
					items[i].Hide(true);
				}
			}
		}

		public void AddItems(CollectedItem[] newItems)
		{
			items = new List<CollectedItem>();
			// Replaces the whole list and stores newItems in reverse, so the last array element
			// becomes index 0 and is the first one shown.
			for(int i = newItems.Length - 1; i >= 0; i--)
			{
				items.Add(newItems[i]);
			}
		}

		public IEnumerable<CollectedItem> GetItems()
		{
			return items;
		}
		
		void OnDestroy() 
		{
			if (manager != null)
			{
				manager.onItemsCountChanged -= showItems;
			}
		}
	}
}
