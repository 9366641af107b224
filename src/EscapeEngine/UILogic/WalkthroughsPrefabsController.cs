/*
 * Shows a sliding window of level cards. The cards in prefabLevelList display consecutive entries
 * of the full level list starting at startPrefabsIndex, and an index equal to the list's count
 * shows a secret-room card. Without animation, a move reloads every card in place. With animation,
 * the spare card is loaded with the incoming level and placed just off one edge, and Update slides
 * all cards for moveTime seconds. When the slide ends, the array is rotated so the spare becomes
 * visible and the departing card becomes the new spare, and positions snap back to fixed slots.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class WalkthroughsPrefabsController : MonoBehaviour 
	{
		/// <summary>
		/// Visible cards in left-to-right order. The +2 offset for the incoming right card assumes
		/// three entries.
		/// </summary>
		[SerializeField]
		private GameObject[] prefabLevelList;
		/// <summary>
		/// Spare card that holds the incoming level during a slide. It is swapped with the outgoing
		/// card when the slide ends.
		/// </summary>
		[SerializeField]
		private GameObject additionalLevelPrefab;
		[SerializeField]
		private bool useAnimation;
		
		/// <summary>
		/// The first and last cards snap to these x positions after a slide. The cards between them
		/// are spaced by distanceBetweenPrefabs from minXPosition.
		/// </summary>
		[SerializeField]
		private float minXPosition = -250.0f;
		[SerializeField]
		private float maxXPosition = 250.0f;
		[SerializeField]
		private float distanceBetweenPrefabs = 250.0f;
		
		/// <summary>
		/// Seconds left in the current slide.
		/// </summary>
		private float leftTime;
		
		private float currentStep;
		
		[SerializeField]
		private float moveTime = 0.5f;
		
		/// <summary>
		/// isMove blocks new moves until the slide finishes. wasInit makes Start run only once.
		/// </summary>
		private bool isMoveLeft;
		private bool isMove;
		private bool wasInit;
		
		public int StartPrefabIndex
		{
			get { return startPrefabsIndex; }
		}
		
		private int activePrefabsCount = 3;
		private int levelsCount;
		
		private int startPrefabsIndex;
		
		// Use this for initialization
		public void Start () 
		{
			if (wasInit)
				return;
			startPrefabsIndex = GetStartLevelIndex();

			// Counts the levels after the start index. If fewer than 3 remain, the window is
			// pulled back to end at the last level. With 10 levels and a start of 8, one level
			// remains, so the start becomes 7 and the cards show 7, 8 and 9.
			int restoLevels = MonoSingleton<PackConfigManager>.Instance.GetFullLevelList().Count - 1 - startPrefabsIndex;
			if (restoLevels < activePrefabsCount)
			{
				startPrefabsIndex = MonoSingleton<PackConfigManager>.Instance.GetFullLevelList().Count - activePrefabsCount;
			}
			
			for (int i = 0; i < prefabLevelList.Length; ++i)
			{
				LoadLevelInformation(prefabLevelList[i], startPrefabsIndex + i);
			}
			wasInit = true;
		}
		
		protected virtual int GetStartLevelIndex()
		{
			return MonoSingleton<PackConfigManager>.Instance.GetLastCompletedFullLevelIndex();
		}
		
		public void MovePrefabsToSide(int nextLevelIndex, bool bMoveToLeft)
		{	
			// Requests made during a slide are dropped.
			if (isMove) return;
			
			if (bMoveToLeft)
			{
				// This uses the same bound as CheckButtons, which lets the last window reach the
				// secret-room index. The check compares the current index, not nextLevelIndex.
				int maxStartPrefabIndex = MonoSingleton<PackConfigManager>.Instance.GetFullLevelList().Count - activePrefabsCount;
				maxStartPrefabIndex++;
				if (startPrefabsIndex >= maxStartPrefabIndex) return;
				
				if (!useAnimation)
				{
					for (int i = 0; i < prefabLevelList.Length; ++i)
					{
						LoadLevelInformation(prefabLevelList[i], nextLevelIndex + i);
					}
					startPrefabsIndex = nextLevelIndex;
					return;
				}
				
				// The card entering from the right is the third of the new window.
				LoadLevelInformation(additionalLevelPrefab, nextLevelIndex + 2);
				startPrefabsIndex = nextLevelIndex;
				
				// The spare is placed one spacing to the right of the last card so it slides into
				// the last slot.
				additionalLevelPrefab.transform.localPosition = prefabLevelList[prefabLevelList.Length - 1].transform.localPosition
					+ Vector3.right*distanceBetweenPrefabs;
			}
			
			if (!bMoveToLeft)
			{
				if (startPrefabsIndex == 0) 
					return;
				
				if (!useAnimation)
				{
					for (int i = 0; i < prefabLevelList.Length; ++i)
					{
						LoadLevelInformation(prefabLevelList[i], nextLevelIndex + i);
					}
					startPrefabsIndex = nextLevelIndex;
					return;
				}
				
				// The card entering from the left is the first of the new window.
				LoadLevelInformation(additionalLevelPrefab, nextLevelIndex);
				startPrefabsIndex = nextLevelIndex;
				
				additionalLevelPrefab.transform.localPosition = prefabLevelList[0].transform.localPosition
					+ Vector3.left*distanceBetweenPrefabs;
			}
			
			leftTime = moveTime;
			isMoveLeft = bMoveToLeft;	
			isMove = true;
		}
		
	 	/// <summary>
	 	/// Sets the card's level index for click handling, then its state, background and caption.
	 	/// An index equal to the level count shows the secret room, open once the item is collected
	 	/// and locked otherwise.
	 	/// </summary>
	 	private void LoadLevelInformation(GameObject levelUIObject, int levelIndex)
		{			
			levelUIObject.GetComponent<WalkthroughsUIClickController>().CurrentLevelIndex = levelIndex;
			ScrollItemUIController uiController = levelUIObject.GetComponent<ScrollItemUIController>();	

			if (levelIndex != MonoSingleton<PackConfigManager>.Instance.GetFullLevelList().Count)
			{
				GameLevel gameLevel = MonoSingleton<PackConfigManager>.Instance.GetFullLevelList()[levelIndex];
				
				// Each level state maps to the item state of the same meaning. Any other state
				// leaves the item state unchanged.
				switch (gameLevel.CurrentLevelState)
				{
					case LevelState.Level_Lock:
					uiController.SetItemState(UIScrollItemState.item_Lock);
					break;
					case LevelState.Level_Close:
					uiController.SetItemState(UIScrollItemState.item_Close);	
					break;
					case LevelState.Level_Open:
					uiController.SetItemState(UIScrollItemState.item_Open);
					break;
					case LevelState.Level_Complete:
					uiController.SetItemState(UIScrollItemState.item_Complete);
					break;
					case LevelState.Level_Hidden:
					uiController.SetItemState(UIScrollItemState.item_Hidden);
					break;			
				}
				
				string spriteName = gameLevel.LevelSceneName;
				uiController.SetBackgroundImage(spriteName, true);
				uiController.SetItemCaption(Localization.Get(gameLevel.LevelName));
			}
			else
			{
				if (MonoSingleton<GameManager>.Instance.IsItemCollected)
				{
					uiController.SetItemState(UIScrollItemState.item_Open);
				}
				else
				{
					uiController.SetItemState(UIScrollItemState.item_Lock);
				}
				uiController.SetBackgroundImage("SecretRoom", true);
				uiController.SetItemCaption(Localization.Get("secretRoom"));
			}
		}
		
		void Update()
		{
			if (!isMove) return;
			
			// Each frame moves by its share of one spacing, so the cards travel about one spacing
			// over moveTime. With 0.5 s, 250 units and a 0.02 s frame, the step is 10 units.
			// Overshoot on the last frame is undone by the snap below.
			currentStep = Time.deltaTime/moveTime*distanceBetweenPrefabs;
			leftTime -= Time.deltaTime;
			
			for (int i = 0; i < prefabLevelList.Length; ++i)
			{
				if (isMoveLeft)
				{
					prefabLevelList[i].transform.localPosition = 
						prefabLevelList[i].transform.localPosition + Vector3.left*currentStep;
				}
				else
				{
					 prefabLevelList[i].transform.localPosition = 
						prefabLevelList[i].transform.localPosition + Vector3.right*currentStep;
				}
			}
			
			if (isMoveLeft)
			{
				additionalLevelPrefab.transform.localPosition = 
					additionalLevelPrefab.transform.localPosition + Vector3.left*currentStep;
			}
			else
			{
				additionalLevelPrefab.transform.localPosition = 
					additionalLevelPrefab.transform.localPosition + Vector3.right*currentStep;
			}
			
			if (leftTime <= 0.0f)
			{
				isMove = false;
				GameObject additionalObject;
				Vector3 newLocalPos;
				if (isMoveLeft)
				{
					// In a left slide the first card has left view. The array rotates left, the
					// spare becomes the last card and the old first card becomes the spare.
					additionalObject = prefabLevelList[0];
					
					for (int i = 0; i < prefabLevelList.Length - 1; ++i)
					{
						prefabLevelList[i] = prefabLevelList[i+1];
					}
					prefabLevelList[prefabLevelList.Length - 1] = additionalLevelPrefab;
					additionalLevelPrefab = additionalObject;
				}
				else
				{
					additionalObject = prefabLevelList[prefabLevelList.Length - 1];
					
					for (int i = prefabLevelList.Length - 1; i > 0; --i)
					{
						prefabLevelList[i] = prefabLevelList[i-1];
					}
					prefabLevelList[0] = additionalLevelPrefab;
					additionalLevelPrefab = additionalObject;
				}
				// The snap keeps the first card's y and z. With the defaults the x positions
				// become -250, 0 and 250.
				newLocalPos = prefabLevelList[0].transform.localPosition;
				newLocalPos.x = minXPosition;
				for (int i = 0; i < prefabLevelList.Length - 1; ++i)
				{
					prefabLevelList[i].transform.localPosition = newLocalPos;
					newLocalPos.x = newLocalPos.x + distanceBetweenPrefabs;
				}
				newLocalPos.x = maxXPosition;
				prefabLevelList[prefabLevelList.Length - 1].transform.localPosition = newLocalPos;
				
			}
			
		}
		
	}
}
