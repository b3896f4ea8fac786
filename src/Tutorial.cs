using UnityEngine;

// On the tutorial prefab; finds the menu by its object's tag "Menu".
public class Tutorial : MonoBehaviour
{
	void CloseButtonHasBeenHit()
	{
		PlayerPrefs.SetInt("TUTORIAL_" + PlayersManager.manager.currentPlayer, 1);
		GameObject.FindGameObjectWithTag("Menu").SendMessage("LaunchGame");
		Destroy(gameObject);
	}
}
