using UnityEngine;

public class DestroyGOWhenLevelLoaded : MonoBehaviour {
	
	public int loadedLevel;
	
	// Update is called once per frame
	void Update () {
		// Checked every frame, so the object disappears on the first frame the given level is
		// loaded.
		if( Application.loadedLevel == loadedLevel )
		{
			Destroy(gameObject);
		}
	}
}
