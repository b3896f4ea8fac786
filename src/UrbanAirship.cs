using System.Collections;
using UnityEngine;

public class UrbanAirship : MonoBehaviour
{
	public enum ENVIRONNEMENT
	{
		dev,
		prod,
	};
	
	public ENVIRONNEMENT environnement;
	
	public static UrbanAirship manager;
	
	public string appKeyDev;
	public string appSecretDev;
	public string appKeyProd;
	public string appSecretProd;
	public string gameName;
	public string gameVersion;	
	public string baseUrlPushToken;
	public string formatStringParametersPushToken;
	public string urlWebView;
	public string formatStringParametersForWebView;
	public string hmacMd5Key;
	
	public enum STATUS
	{
		waiting,
		success,
		fail,
	}
	
	[HideInInspector]
	public STATUS resultUA;
	[HideInInspector]
	public STATUS resultRegistration;
		
	public bool done { get { return true; } }
	
	void Awake()
	{
		if (!manager) {
			manager = this;
			DontDestroyOnLoad(gameObject);
		}
		else
			Destroy(gameObject);
	}

	void OnEnable()
	{
		EtceteraManager.remoteRegistrationSucceeded += remoteRegistrationSucceeded;
		EtceteraManager.remoteRegistrationFailed += remoteRegistrationFailed;
		EtceteraManager.urbanAirshipRegistrationSucceeded += urbanAirshipRegistrationSucceeded;
		EtceteraManager.urbanAirshipRegistrationFailed += urbanAirshipRegistrationFailed;	
		EtceteraManager.remoteNotificationReceived += remoteNotificationHasBeenReceived;
	}
	
	void OnDisable()
	{
		EtceteraManager.remoteRegistrationSucceeded -= remoteRegistrationSucceeded;
		EtceteraManager.remoteRegistrationFailed -= remoteRegistrationFailed;
		EtceteraManager.urbanAirshipRegistrationSucceeded -= urbanAirshipRegistrationSucceeded;
		EtceteraManager.urbanAirshipRegistrationFailed -= urbanAirshipRegistrationFailed;
		EtceteraManager.remoteNotificationReceived -= remoteNotificationHasBeenReceived;
	}
	
	void Start()
	{
		bool dev = environnement == ENVIRONNEMENT.dev;
		EtceteraBinding.setUrbanAirshipCredentials(dev ? appKeyDev : appKeyProd, dev ? appSecretDev : appSecretProd);
		EtceteraBinding.registerForRemoteNotifications();
	}
	
	public string getMd5Hash(string key, string input)
	{
		MD5.MD5 md5 					= new MD5.MD5();
		md5.init();

		string tmp						= input + "_" + key;

		md5.update(tmp.ToCharArray(),(ulong)tmp.Length);
		md5.md5final();
		return (md5.toHexString());
	}
		
	IEnumerator SendTokenToDALTELIXServer(string deviceToken)
	{		
		string	UDID						= SystemInfo.deviceUniqueIdentifier;
		string plateformName				= string.Empty;
						
#if UNITY_IPHONE
		plateformName						= "APPLE";
#elif UNITY_ANDROID
		plateformName						= "ANDROID";
#endif
		string paramString					= string.Format(formatStringParametersPushToken,
	    		plateformName,												/* pour requete teasing						*/
	    		gameName,													/* pour requete teasing						*/
	    		gameVersion,												/* version build minimum pour teaser		*/
				plateformName,	/* Pour metrics OS de l'appareil 1/ APPLE 2/ ANDROID		*/
				gameName,		/* Pour metrics le jeu*/
				gameVersion,	/* Version du build Android */
	    		LANG.manager.lang,											/* language									*/
	    		UDID,														/* Unique identifier appareil								*/
	    		deviceToken,												/* pushToken								*/
	    		getMd5Hash(hmacMd5Key, UDID+deviceToken)					/* signature md5						*/
	    		);
		
		WWW wwwMain							= new WWW(baseUrlPushToken + paramString);
		yield return wwwMain;				
	}

	void remoteRegistrationSucceeded(string deviceToken)
	{
		Debug.Log("remoteRegistrationSucceeded with deviceToken: " + deviceToken);
		resultRegistration					= STATUS.success;		
		StartCoroutine(SendTokenToDALTELIXServer(deviceToken));
	}

	void remoteRegistrationFailed(string error)
	{
		Debug.Log("remoteRegistrationFailed : " + error);
		resultRegistration					= STATUS.fail;
	}

	void urbanAirshipRegistrationSucceeded()
	{
		Debug.Log("urbanAirshipRegistrationSucceeded");
		resultUA								= STATUS.success;
	}
	
	void urbanAirshipRegistrationFailed(string error)
	{
		Debug.Log("urbanAirshipRegistrationFailed : " + error);
		resultUA								= STATUS.fail;
	}

	void remoteNotificationHasBeenReceived(string alert)
	{
		Debug.Log("remoteNotificationHasBeenReceived: " + alert);
		string	UDID							= SystemInfo.deviceUniqueIdentifier;
		string plateformName					= string.Empty;
						
#if UNITY_IPHONE
		plateformName							= "APPLE";
#elif UNITY_ANDROID
		plateformName							= "ANDROID";
#endif

		string strParamsURLInWebView					= string.Format(formatStringParametersForWebView,
	    		plateformName,													/* pour requete teasing						*/
	    		gameName,														/* pour requete teasing						*/
	    		gameVersion,													/* version build minimum pour teaser		*/
				plateformName,													/* Pour metrics OS de l'appareil 1/ APPLE 2/ ANDROID		*/
				gameName,														/* Pour metrics le jeu*/
				gameVersion,													/* Version du build Android */
				LANG.manager.lang,												/* language									*/
	    		UDID,															/* Unique identifier appareil								*/
	    		getMd5Hash(hmacMd5Key, UDID)									/* signature md5						*/
	    	);

		EtceteraBinding.showWebPage(urlWebView+strParamsURLInWebView);
	}
}
