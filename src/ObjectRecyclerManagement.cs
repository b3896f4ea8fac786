/*
 * Keeps the ObjectRecycler pools in a dictionary keyed by each recycler's prefabName, built in
 * Awake, and hands out the next free GameObject for doors, colour bonuses, coins, extra time and
 * speed bonuses. Before a tunnel element is destroyed, SaveObjectsBeforeTunnelDestroy lifts its
 * pooled children out of it so they are not destroyed with it. Init sets up each recycler, and
 * FreeAllObjects releases every pool through the same dictionary. Any lookup whose key no recycler
 * provides throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectRecyclerManagement : MonoBehaviour
{
    public static ObjectRecyclerManagement manager;

    public ObjectRecycler[] recyclers;

	private Dictionary<string, ObjectRecycler> dicoRecyclers;

	/// <summary>
	/// Unparenting comes first so that destroying tunnelElmt later leaves these objects alive for
	/// reuse. The default GetComponentsInChildren call finds only active objects, so children that
	/// are already inactive are left in place.
	/// </summary>
	public void SaveObjectsBeforeTunnelDestroy(GameObject tunnelElmt)
	{
		BonusAcceleration[] bas = tunnelElmt.GetComponentsInChildren<BonusAcceleration>();

		foreach(BonusAcceleration ba in bas)
		{
			ba.transform.parent = null;
			ba.gameObject.SetActive(false);
		}

		BonusDecceleration[] bds = tunnelElmt.GetComponentsInChildren<BonusDecceleration>();
		
		foreach(BonusDecceleration bd in bds)
		{
			bd.transform.parent = null;
			bd.gameObject.SetActive(false);
		}

		BonusColor[] bcs = tunnelElmt.GetComponentsInChildren<BonusColor>();
		
		foreach(BonusColor bc in bcs)
		{
			bc.transform.parent = null;
			bc.gameObject.SetActive(false);
		}

		Door[] doors = tunnelElmt.GetComponentsInChildren<Door>();

		foreach(Door door in doors)
		{
			// Doors are only unparented and stay active, unlike the other pooled items.
			door.transform.parent = null;
		}

		Coin[] coins = tunnelElmt.GetComponentsInChildren<Coin>();

		foreach(Coin coin in coins)
		{
			coin.transform.parent = null;
			coin.gameObject.SetActive(false);
		}

		ExtraTime[] exts = tunnelElmt.GetComponentsInChildren<ExtraTime>();
		
		foreach(ExtraTime ext in exts)
		{
			ext.transform.parent = null;
			ext.gameObject.SetActive(false);
		}
	}

	public GameObject nextFreeDoor(DoorsPattern.TYPE type)
	{
		// The switch maps the door type to a recycler key, for example TYPE.demi to "DoorDemi". A
		// type with no case leaves id empty, and the method returns null.
		string id = string.Empty;

		switch(type)
		{
		case DoorsPattern.TYPE.none:
			id = "DoorNone";
			break;
		case DoorsPattern.TYPE.demi:
			id = "DoorDemi";
			break;
		case DoorsPattern.TYPE.troisquart:
			id = "DoorQuart";
			break;
		case DoorsPattern.TYPE.fermee:
			id = "DoorFermee";
			break;
		case DoorsPattern.TYPE.quatreColors:
			id = "Door4Colors";
			break;
		}

		if (string.IsNullOrEmpty(id))
		{
			return null;
		}
		else
		{
			return dicoRecyclers[id].NextFree;		
		}
	}

	
	public GameObject nextFreeBonusColor(ColorsCombining.COLOR color)
	{
		// Each colour maps to a key, for example red to "BonusRed". Any other colour leaves id
		// empty and returns null.
		string id = string.Empty;
		
		switch(color)
		{
		case ColorsCombining.COLOR.blue:
			id = "BonusBlue";
			break;
		case ColorsCombining.COLOR.red:
			id = "BonusRed";
			break;
		case ColorsCombining.COLOR.yellow:
			id = "BonusYellow";
			break;
		case ColorsCombining.COLOR.green:
			id = "BonusGreen";
			break;
		}
		
		if (string.IsNullOrEmpty(id))
		{
			return null;
		}
		else
		{
			return dicoRecyclers[id].NextFree;		
		}
	}

	public GameObject nextFreeCoin
	{
		get{return dicoRecyclers["Coin"].NextFree;}
	}

	public GameObject nextFreeXtraTime
	{
		get{return dicoRecyclers["XtraTime"].NextFree;}
	}

	public GameObject nextFreeBonusAcc
	{
		get{return dicoRecyclers["BonusAcc"].NextFree;}
	}
	
	public GameObject nextFreeBonusDec
	{
		get{return dicoRecyclers["BonusDec"].NextFree;}
	}

	void Awake ()
    {
		// Only the first instance becomes the static manager, but every instance still builds its
		// own dictionary.
		if (!manager)
		{manager = this;}

		dicoRecyclers = new Dictionary<string, ObjectRecycler>();

		foreach(ObjectRecycler recycler in recyclers)
		{
			// Dictionary.Add throws on a repeated prefabName, so each recycler needs a distinct
			// name.
			dicoRecyclers.Add(recycler.prefabName, recycler);
		}
		
	}

	public void FreeAllObjects()
	{
		foreach (KeyValuePair<string, ObjectRecycler> pair in dicoRecyclers)
		{
			pair.Value.FreeAllObjects();
		}
	}

	public void Init()
	{
		foreach(ObjectRecycler recycler in recyclers)
		{
			recycler.InitObjectRecycler();
		}
	}
    
    public void start()
    {
		
    }
    
    // Update is called once per frame
    void Update()
    {

    }
}
