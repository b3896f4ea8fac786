/*
 * Holds prefab and GUI texture references that survive scene loads. It picks the HD or LD texture,
 * and the HD or LD background prefab, from GameVersion.manager.isHD each time one is read.
 */
using UnityEngine;

public class PrefabsManager : MonoBehaviour
{
	public static PrefabsManager manager;

	public GameObject[] tilesPrefabs;
	public GameObject[] breakTilesSpritePrefabs;
	public GameObject[] explodedTilesPrefabs;
	public GameObject[] bonusPrefabs;
	public GameObject teleportPrefab;
	public GameObject bumperPrefab;


	public Texture guiLogoGame_HD; 
	public Texture guiBckgSplashScreen_HD;
	public Texture guiBckgSplashScreen2_HD;

	public Texture guiLogoGame_LD; 
	public Texture guiBckgSplashScreen_LD;
	public Texture guiBckgSplashScreen2_LD;

	public bool createAndmakeLinks;
	
	/// <summary>
	/// A newer instance replaces the existing one and destroys the older object. Each instance is
	/// marked DontDestroyOnLoad.
	/// </summary>
	void Awake ()
	{
		if (!manager)
		{
			manager = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(manager.gameObject);
			manager = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// This is read on every access, so GameVersion.manager must exist before any texture or
	/// bckgPrefab is requested.
	/// </summary>
	bool isHD
	{
		get{return GameVersion.manager.isHD;}
	}

	public Texture guiLogoGame
	{get{return isHD ? guiLogoGame_HD : guiLogoGame_LD;}}

	public Texture guiBckgSplashScreen
	{get{return isHD ? guiBckgSplashScreen_HD : guiBckgSplashScreen_LD;}}

	public Texture guiBckgSplashScreen2
	{get{return isHD ? guiBckgSplashScreen2_HD : guiBckgSplashScreen2_LD;}}

	public string HD = @"
////////////////////////////////////////
/////////////////////////////////////////";
	public string LD = @"
/////////////////////////////////////////////////
/////////////////////////////////////////";

	/// <summary>
	/// Loads from a Resources folder on every access. The as cast yields null if the asset is
	/// missing or is not a GameObject.
	/// </summary>
	public GameObject bckgPrefab
	{get{return Resources.Load(isHD ? "BackgroundManagerHD" : "BackgroundManagerLD") as GameObject;}}
		
	// Use this for initialization
	void Start ()
	{
		if (createAndmakeLinks)
		{
		}
	}
}
