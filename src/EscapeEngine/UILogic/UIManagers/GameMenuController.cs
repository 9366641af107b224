/*
 * Switches between child menus of this object by name and keeps the open one in currentMenu. Names
 * with no matching child are loaded as scenes. The rate-me window stores a callback that runs
 * after it closes.
 */
using System;
using UnityEngine;

namespace EscapeEngine.UILogic.UIManagers
{
	public class GameMenuController : MonoBehaviour
	{
		private GameObject currentMenu;

		private Action onRateMeClosed;

		public void OpenMenu(string menuName)
		{
			currentMenu = transform.Find(menuName).gameObject;
			currentMenu.SetActive(true);
		}

		public void OpenMenu(string menuName, bool p)
		{
			OpenMenu(menuName);
		}

		public void MakeTransition(string menuName)
		{
			// The name is checked first, so a scene target leaves the current menu open.
			if (transform.Find(menuName) == null)
			{
				Application.LoadLevel(menuName);
				return;
			}
			CloseMenu();
			OpenMenu(menuName);
		}

		public void CloseMenu()
		{
			currentMenu.SetActive(false);
			currentMenu = null;
		}

		public void OpenRateMeWindow(Action onClosed)
		{
			onRateMeClosed = onClosed;
			OpenMenu("RateMenu");
		}

		public void CloseRateMeMenu()
		{
			CloseMenu();
			onRateMeClosed();
		}
	}
}
