/*
 * Pools copies of prefabToRecycle, treating inactive ones as free. InitObjectRecycler destroys any
 * earlier pool and pre-creates ntotalObjectsAtStart inactive copies; NextFree activates the first
 * free copy, creating one when none is free, and FreeObject deactivates it. Both raise
 * onObjectRecyclerChanged with free and total counts. objectList stays null until
 * InitObjectRecycler runs, so it must come first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ObjectRecycler : MonoBehaviour
{
	public delegate void ObjectRecyclerChangedEventHandler(int available, int total);
	public event ObjectRecyclerChangedEventHandler onObjectRecyclerChanged;

	private List<GameObject> objectList;
	public string prefabName;
	public GameObject prefabToRecycle = null;
	public int ntotalObjectsAtStart = 0;
	private int counter = 0;

	public void InitObjectRecycler()
	{
		counter = 0;

		if(objectList != null)

			foreach(GameObject go in objectList)
			{
				Destroy(go);
			}

		objectList = new List<GameObject>(ntotalObjectsAtStart);

		for(int i = 0; i < ntotalObjectsAtStart; i++)
		{

			GameObject newGo = Instantiate(prefabToRecycle) as GameObject;
			newGo.SetActive(false);
			// The counter restarts at each init, so names restart at "_0".
			newGo.name = prefabToRecycle.name + "_" + counter;
			counter ++;
			objectList.Add(newGo);
		}
	}

	void InfoChangedEvent()
	{
		if(onObjectRecyclerChanged != null)
		{
			var free = objectList.Where(item => !item.activeInHierarchy);
			onObjectRecyclerChanged(free.Count(), objectList.Count);
		}
	}

	public GameObject NextFree
	{
		get 
		{
			// activeInHierarchy is also false when an ancestor is inactive, so such an object
			// counts as free.
			GameObject gameObjectTmp = objectList.Where(item => !item.activeInHierarchy).FirstOrDefault();

			if(gameObjectTmp == null)
			{
				// Growth has no upper bound; each miss adds one more object to the pool.
				gameObjectTmp = Instantiate(prefabToRecycle) as GameObject;
				gameObjectTmp.name = prefabToRecycle.name + "_" + counter;
				counter ++;

				objectList.Add(gameObjectTmp);
			}	

			gameObjectTmp.SetActive(true);
			InfoChangedEvent();
			return gameObjectTmp;
		}
	}

	public void FreeAllObjects()
	{
		foreach(GameObject go in objectList)
		{
			// Destroyed entries test false in Unity's check and are skipped.
			if(go)
			{
				FreeObject(go);


			}
		}
	}

	public void FreeObject(GameObject objectToFree)
	{
		objectToFree.SetActive(false);
		InfoChangedEvent();
	}
}
