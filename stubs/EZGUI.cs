// Stand-in for the EZ GUI library's controls (not rebuilt): only what the scripts call.
using System.Collections.Generic;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public string Text { get { return text; } set { text = value; } }
	public void SetColor(Color c) { color = c; }
}

public class UIButton : MonoBehaviour
{
}

public class UIStateToggleBtn : MonoBehaviour
{
	public string StateName = "off";
	public void ToggleState() { StateName = StateName == "on" ? "off" : "on"; }
	public void SetToggleState(string s) { StateName = s; }
}

public class UIProgressBar : MonoBehaviour
{
	public float Value;
}

public class UIPanelManager : MonoBehaviour
{
	public enum MENU_DIRECTION { RIGHT }
	/// <summary>
	/// Panels swap at once here, leaving only the child named panelName active and ignoring the
	/// direction; EZ GUI plays transitions.
	/// </summary>
	public void BringIn(string panelName, MENU_DIRECTION dir)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject go = transform.GetChild(i).gameObject;
			go.SetActive(go.name == panelName);
		}
	}
}

public class UIScrollList : MonoBehaviour
{
	public List<UIListItem> items = new List<UIListItem>();
	public UIListItem SelectedItem;
	public int Count { get { return items.Count; } }
	public UIListItem CreateItem(GameObject prefab, string text)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.parent = transform;
		UIListItem item = go.GetComponent<UIListItem>();
		item.Text = text;
		items.Add(item);
		return item;
	}
	public void ClearList(bool destroy)
	{
		if (destroy)
			foreach (UIListItem item in items)
				Destroy(item.gameObject);
		items.Clear();
		SelectedItem = null;
	}
	/// <summary>
	/// Does nothing here; EZ GUI scrolls the list to pos.
	/// </summary>
	public void ScrollListTo(float pos) { }
}

public class UIListItem : MonoBehaviour
{
	public object Data;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	public string Text;
	public void Tap()
	{
		UIScrollList list = null;
		for (Transform t = transform.parent; t && !list; t = t.parent)
			list = t.GetComponent<UIScrollList>();
		if (list)
			list.SelectedItem = this;
		scriptWithMethodToInvoke.SendMessage(methodToInvoke);
	}
}
