/*
 * Blinks every UIStateToggleBtn under this object between on and off, then leaves them off and
 * removes itself after duration.
 */
using UnityEngine;

public class ToggleButtonBlink : MonoBehaviour
{
	private UIStateToggleBtn[] buttons;
	public float duration;

	void SetToggleState(string state)
	{
		foreach(UIStateToggleBtn btn in buttons)
		{
			btn.SetToggleState(state);
		}
	}

	void EndBlink()
	{
		SetToggleState("off");
		Destroy(this);
	}

	// Use this for initialization
	void Start ()
	{
		buttons = GetComponentsInChildren<UIStateToggleBtn>();

		Invoke("EndBlink", duration);		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The tenths counter modulo 4 exceeds 2 only at 3, so each 0.4 s cycle is 0.3 s on and 0.1
		// s off.
		if ((int)(Time.time *10)%4 > 2)
		{
			SetToggleState("off");
		}
		else
		{
			SetToggleState("on");
		}
	}
}
