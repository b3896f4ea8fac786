/*
 * Spawns score text effects: central ones without limit, and side ones into at most nMaxSideTexts
 * stacked slots. Start fills the slot list with nulls. A side text takes the first slot holding
 * null and is dropped when none is free. A slot frees up once its object is destroyed, because
 * Unity's == null is true for destroyed objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextEffectsManager : MonoBehaviour
{
	public static TextEffectsManager manager;

	public GameObject[] scoreEffectsPrefabs;

	public enum TYPE
	{
		side,
		central
	};

	public int nMaxSideTexts;
	public Vector3 refPosForSideTexts;
	public Vector3 deltaPosForSideTexts;
	private List<GameObject> listTexts = new List<GameObject>();

	void Awake ()
	{
		if (!manager)
		{manager = this;}
		else
		{
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start ()
	{
		for(int i=0; i< nMaxSideTexts; i++)
		{
			listTexts.Add(null);
		}
	}

	public void PlayEffect(TYPE type, string str)
	{
		switch(type)
		{
		case TYPE.central:
		{
			// The enum value picks the prefab: side uses index 0 and central uses index 1.
			GameObject tEffInst =  Instantiate(scoreEffectsPrefabs[(int)type]) as GameObject;
			SpriteText spiTextRef = tEffInst.GetComponent<SpriteText>();
			spiTextRef.Text = str;
		}
		break;

		case TYPE.side:
		{
			int idxTxt;

			// After the loop, idxTxt equals listTexts.Count when every slot is taken.
			for(idxTxt = 0; idxTxt < listTexts.Count; idxTxt++)
			{
				if (listTexts[idxTxt] == null)
				{
					break;
				}
			}


			if (idxTxt < listTexts.Count)
			{
				GameObject tEffInst =  Instantiate(scoreEffectsPrefabs[(int)type]) as GameObject;

				// Example: slot 2 goes to refPosForSideTexts plus two times deltaPosForSideTexts.
				tEffInst.transform.position  = refPosForSideTexts + idxTxt *deltaPosForSideTexts;

				SpriteText spiTextRef = tEffInst.GetComponent<SpriteText>();
				spiTextRef.Text = str;
				listTexts[idxTxt] = tEffInst;
			}
		}
		break;
		}
	}

}
