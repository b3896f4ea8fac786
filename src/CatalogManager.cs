/*
 * Holds the catalog of other games in a static instance set in Awake; the catalog counts as
 * displayable only when it has at least one entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class CatalogManager : MonoBehaviour
{
	public static CatalogManager manager;

	[System.Serializable]
	public class CatalogItem
	{
		public string name;
		public string description;
		public string urlMarket;
		public Texture texture;
	}

	public List<CatalogItem> catalog = new List<CatalogItem>();

	public bool canDisplayCatalog
	{get{return catalog.Count > 0;}}

	void Awake()
	{
		manager = this;
	}
}
