using UnityEngine;

// messageText is a child of this object, so a message outlives the level load it announces.
public class GarlezoManager : MonoBehaviour
{
	public static GarlezoManager manager;

	public SpriteText messageText;
	public string[] infos = {};

	void Awake()
	{
		if (!manager)
		{
			manager = this;
			DontDestroyOnLoad(gameObject);
		}
		else
			Destroy(gameObject);
	}

	public void TemporaryMessage(string text, float seconds)
	{
		messageText.Text = text;
		CancelInvoke();
		Invoke("ClearMessage", seconds);
	}

	void ClearMessage()
	{
		messageText.Text = "";
	}

	public string GetInfoGarlezo(int i)
	{
		return i < infos.Length ? infos[i] : "";
	}
}
