/*
 * Keeps a fixed number of straight tunnel elements chained from the camera onward, each carrying a
 * door and sometimes pickups, and gives points along their joined axis. Init clears and rebuilds
 * all elements; Update drops the first element once the camera is past it and adds a new one at
 * the end. cursor is the distance from the start of the current first element:
 * GetNextTargetPosition advances it, and removing an element subtracts that element's length.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tunnel : MonoBehaviour
{
	public static Tunnel manager;

	public GameObject tunnelElementPrefab;
	public int nElements;
	public float maxBendAngle;
	public int nCoinsPerElement;
	public float ballDistanceToAxis = 0.25f;
	public int gemEvery;
	public int xtraTimeEvery;
	public int bonusEvery;
	public float cameraLookAhead;

	public List<TunnelElement> elements = new List<TunnelElement>();

	float cursor;	// distance le long des spines depuis le début du premier élément
	int nElementsBuilt;
	float coinAngle;
	GameObject lastDoor;

	void Awake()
	{
		if (!manager)
		{
			manager = this;
		}
	}

	public void Init()
	{
		while (elements.Count > 0)
		{
			DestroyFirst();
		}
		cursor = 0;
		nElementsBuilt = 0;
		coinAngle = 0;
		lastDoor = null;
		for (int i = 0; i < nElements; i++)
		{
			AddElement();
		}
	}

	void DestroyFirst()
	{
		// The pooled doors and pickups are parented to the element, so they are handed to the
		// recycler management before the element is destroyed.
		ObjectRecyclerManagement.manager.SaveObjectsBeforeTunnelDestroy(elements[0].gameObject);
		Destroy(elements[0].gameObject);
		elements.RemoveAt(0);
	}

	void AddElement()
	{
		Transform cam = Camera.main.transform;
		Vector3 pos = cam.position;
		// With no elements yet, the first element starts at the camera and faces where it looks.
		Quaternion rot = Quaternion.LookRotation(cam.forward);
		if (elements.Count > 0)
		{
			Transform last = elements[elements.Count - 1].transform;
			// Each new element starts where the previous one ends.
			pos = last.position + last.forward * elements[elements.Count - 1].length;
			// Lacet et tangage aléatoires, sans roulis; le tangage revient vers l'horizontale
			Vector3 euler = last.eulerAngles;
			// Pitch is brought into -180..180, so 350 becomes -10; times 0.9 gives -9 before the
			// random bend, pulling the tunnel back toward level, while yaw drifts freely and roll
			// stays 0.
			float pitch = euler.x > 180 ? euler.x - 360 : euler.x;
			rot = Quaternion.Euler(pitch * 0.9f + Random.Range(-maxBendAngle, maxBendAngle), euler.y + Random.Range(-maxBendAngle, maxBendAngle), 0);
		}
		GameObject go = Instantiate(tunnelElementPrefab, pos, rot) as GameObject;
		if (go.renderer)
		{
			go.renderer.material = AmbianceManager.manager.currTunnelMat;
		}
		TunnelElement elmt = go.GetComponent<TunnelElement>();
		elements.Add(elmt);
		nElementsBuilt++;

		GameObject door = DoorsPattern.manager.NextFreeDoor(lastDoor);
		// The door is placed at the middle spine point; with 11 spine points that is index 5.
		door.transform.position = elmt.spine[elmt.nSpinePoints / 2];
		// A -90 degree yaw turns the door's local x axis onto the element's forward, so its thin
		// 0.05 collider side lies along the tunnel and its quarters lie across it.
		door.transform.rotation = rot * Quaternion.Euler(0, -90, 0);
		door.transform.parent = go.transform;
		door.GetComponent<Door>().SetDoorMaterial(AmbianceManager.manager.currPorteMat);
		DoorsPattern.manager.PositionDoor(door);
		lastDoor = door;

		// Rien sur le premier élément: la balle y démarre
		if (DoorsPattern.manager.currDoorType == DoorsPattern.TYPE.none && nElementsBuilt > 1)
		{
			// The coin line's angle drifts by up to 20 degrees from one element to the next.
			coinAngle += Random.Range(-20f, 20f);
			for (int i = 0; i < nCoinsPerElement; i++)
			{
				// Coins are spaced evenly: with 2 coins they sit at 0.25 and 0.75 of the element's
				// length.
				Place(ObjectRecyclerManagement.manager.nextFreeCoin, elmt, (i + 0.5f) / nCoinsPerElement, coinAngle);
			}
			// These counts use nElementsBuilt, so with gemEvery at 5 a gem can appear on built
			// elements 5, 10 and so on, but only when that element's door is open. Gems go 90
			// degrees from the coins, extra time at -90 and speed bonuses opposite at 180.
			if (nElementsBuilt % gemEvery == 0)
			{
				Place(ObjectRecyclerManagement.manager.nextFreeBonusColor(ColorsCombining.manager.colorBonusNotYetTaken), elmt, 0.5f, coinAngle + 90);
			}
			if (nElementsBuilt % xtraTimeEvery == 0)
			{
				Place(ObjectRecyclerManagement.manager.nextFreeXtraTime, elmt, 0.5f, coinAngle - 90);
			}
			// When both kinds are allowed, acceleration wins and no deceleration bonus is placed.
			if (nElementsBuilt % bonusEvery == 0 && SpeedManager.manager.displayAccPatterns)
			{
				Place(ObjectRecyclerManagement.manager.nextFreeBonusAcc, elmt, 0.5f, coinAngle + 180);
			}
			else if (nElementsBuilt % bonusEvery == 0 && SpeedManager.manager.displayDecPatterns)
			{
				Place(ObjectRecyclerManagement.manager.nextFreeBonusDec, elmt, 0.5f, coinAngle + 180);
			}
		}
	}

	// Sur le cercle de la balle, à l'angle donné depuis le bas de l'élément (-up: la balle quand l'inclinaison est 0)
	void Place(GameObject go, TunnelElement elmt, float along, float angle)
	{
		Transform t = elmt.transform;
		// Angle 0 is straight down from the axis at ballDistanceToAxis, and 180 is straight up.
		go.transform.position = t.position + t.forward * (elmt.length * along) + Quaternion.AngleAxis(angle, t.forward) * -t.up * ballDistanceToAxis;
		go.transform.rotation = t.rotation;
		go.transform.parent = t;
	}

	void Update()
	{
		Vector3 cam = Camera.main.transform.position;
		// A loop rather than an if, so several elements are replaced in one frame when the camera
		// is more than 0.5 beyond an element's end.
		while (Vector3.Dot(cam - elements[0].transform.position, elements[0].transform.forward) > elements[0].length + 0.5f)
		{
			// Lowering the cursor before the removal keeps it measured from the new first element.
			cursor -= elements[0].length;
			DestroyFirst();
			AddElement();
		}
	}

	// Élément qui contient la distance d (d devient la distance dans cet élément)
	int IndexAt(ref float d)
	{
		int i = 0;
		// With lengths 2 and 2, d = 3 gives index 1 and d = 1; past the last element d is not
		// reduced further, so the point carries on along the last element's axis.
		while (d > elements[i].length && i < elements.Count - 1)
		{
			d -= elements[i].length;
			i++;
		}
		return i;
	}

	Vector3 PointAt(float d)
	{
		int i = IndexAt(ref d);
		return elements[i].transform.position + elements[i].transform.forward * d;
	}

	public Vector3 GetNextTargetPosition(float speed)
	{
		// Speed times the frame time moves the cursor the same distance per second at any frame
		// rate.
		cursor += speed * Time.deltaTime;
		return PointAt(cursor);
	}

	public Vector3 GetNextCameraTargetPosition()
	{
		return PointAt(cursor + cameraLookAhead);
	}

	public Vector3 GetNextBallPosition(Plane p)
	{
		float d = cursor;
		// Starting at the element holding the cursor, this returns the first axis segment that
		// crosses the plane; Plane.Raycast reports only hits in front of the ray's origin, and t
		// is also capped at the element's length. With no crossing, the cursor point is used.
		for (int i = IndexAt(ref d); i < elements.Count; i++)
		{
			// Les éléments sont droits: la spine d'un élément est un segment
			Ray ray = new Ray(elements[i].transform.position, elements[i].transform.forward);
			float t;
			if (p.Raycast(ray, out t) && t <= elements[i].length)
			{
				return ray.GetPoint(t);
			}
		}
		return PointAt(cursor);
	}

	public Vector3[] GetNextTunnelElementsSpine(TunnelElement elmt, int n)
	{
		List<Vector3> points = new List<Vector3>();
		// The elements after elmt are collected; if elmt is not in the list, IndexOf gives -1 and
		// collection starts at the first element. Fewer than n points come back near the end of
		// the list.
		int first = elements.IndexOf(elmt) + 1;
		for (int i = first; i < first + n && i < elements.Count; i++)
		{
			points.AddRange(elements[i].spine);
		}
		return points.ToArray();
	}
}
