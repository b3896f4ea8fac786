/*
 * Holds the tunnel and door materials and a list of skybox ambiances, and exposes the current ones
 * through properties. On Start it applies the skybox at the selected index to the render settings.
 */
using UnityEngine;

public class AmbianceManager : MonoBehaviour {
	
	public static AmbianceManager manager;
	
	public Material tunnelMat;
	public Material porteMat;
	
	[System.Serializable]
	public class Ambiance
	{
		public string skyboxMatPrefabName;
		public Material skyboxMat;
	}
	
	public Ambiance[] ambiances;
	
	public int currAmbianceIndex;
	
	public Material currTunnelMat
	{
		get{ return tunnelMat; }
	}
	
	public Material currPorteMat
	{
		get{ return porteMat; }
	}
	
	public Material currSkyboxMat
	{
		get{ return ambiances[currAmbianceIndex].skyboxMat; }
	}
		
	void Awake()
	{
		if( !manager )
		{
			manager = this;
		}
	}
	
	public GUIStyle guiButton;
	
	void CycleAmbiances()
	{		
		// Wraps around, so with three ambiances index 2 becomes 0.
		currAmbianceIndex = (currAmbianceIndex + 1) % ambiances.Length;
		
		RenderSettings.skybox = currSkyboxMat;
	}
	
	// Use this for initialization
	void Start ()
	{	
		RenderSettings.skybox = currSkyboxMat;
	}
}
