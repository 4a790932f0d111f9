/*
 * Keeps one active Menu at a time by disabling the previous one before enabling the next, and
 * opens the default menu on Start.
 */
using UnityEngine;

public class GameMenuManager : MonoBehaviour {

	public Menu defaultMenu;
	private Menu currentMenu;

	void Start()
	{
		ChangeMenu(defaultMenu);
	}

	public void ChangeMenu(Menu menu)
	{
		// This is skipped on the first call, when no menu is current yet.
		if(currentMenu)
		{
			currentMenu.Disable();
		}

		currentMenu = menu;
		currentMenu.Enable();
	}

	public void DisableGamePlayMenu(){
		defaultMenu.Disable ();
	}

	public void EnableGamePlayMenu(){
		defaultMenu.Enable ();
	}

	void Update()
	{
	}
}
