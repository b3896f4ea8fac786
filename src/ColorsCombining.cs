/*
 * Tracks which of the four colors are collected, using toggle buttons indexed by COLOR, along with
 * the score multiplier. When every button is on, Update raises the multiplier by one, shows a
 * popup, plays a sound and adds a blinking component. While that blinker exists, toggle calls are
 * ignored. Init resets the multiplier to 1, removes the blinker and turns every button off.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorsCombining : MonoBehaviour {
	
	public static ColorsCombining manager;
	
	public SpriteText scoreCoefSpriteText;
	public GameObject scoreCoefPrefab;
	
	public UIStateToggleBtn[] buttons;
	
	public GameObject[] bonusColorPrefabs;
	
	public float scoreCoef;
	
	ToggleButtonBlink buttonsBlink;
	
	void Awake ()
	{
		if( ! manager )
		{
			manager = this;
		}
	}
	
	public enum COLOR
	{
		yellow = 0,
		red = 1,
		blue = 2,
		green = 3,
	};
	
	public void ToggleColor(COLOR color)
	{
		if( ! buttonsBlink )
		{
			// The enum value is used as the array index, so buttons must be ordered yellow, red,
			// blue, green.
			buttons[(int)color].ToggleState();
		}
	}
	
	public void SetColorToValue(COLOR color, bool activated)
	{
		if( ! buttonsBlink )
		{
			buttons[(int)color].SetToggleState(activated?"on":"off");
		}
	}
	
	public void ResetColors()
	{
		foreach(UIStateToggleBtn btn in buttons)
		{
			btn.SetToggleState("off");
		}
	}
	
	public bool allColorsOn
	{
		get
		{
			foreach(UIStateToggleBtn btn in buttons)
			{	
				if( btn.StateName.Equals("off") )
				{
					return false;
				}
			}
			
			return true;
		}
	}
	
	
	void DisplayScoreCoef()
	{
		GameObject go = Instantiate(scoreCoefPrefab) as GameObject;
		go.transform.localEulerAngles = Vector3.zero;
		
		go.GetComponent<ScoreCoef>().text = "SCORE x"+(int)scoreCoef;
	}
	
	public void Init()
	{
		scoreCoef = 1;
		scoreCoefSpriteText.Text = "x"+((int)scoreCoef).ToString();
		
		if( buttonsBlink )
		{
			Destroy( buttonsBlink );
		}
		
		ResetColors();
	}
	
	public void SetScoreCoef(float value)
	{
		scoreCoef = value;
		scoreCoefSpriteText.Text = "x"+((int)scoreCoef).ToString();
	}
	
	public COLOR colorBonusNotYetTaken
	{
		get
		{
			List<int> colorsNotTaken = new List<int>();
			
			for(int i=0; i<buttons.Length; i++)
			{
				if( buttons[i].StateName.Equals("off") )
				{
					colorsNotTaken.Add(i);
				}
			}
			
			if (colorsNotTaken.Count == 0)
			{
				// With every color taken, one of all four is chosen, since Random.Range excludes
				// the upper bound 4.
				return (COLOR)Random.Range(0, 4);
			}
			
			return (COLOR)colorsNotTaken[Random.Range(0, colorsNotTaken.Count)];
		}
	}
	
	void Update ()
	{
		// Checking buttonsBlink first makes the bonus fire once per blinker rather than on every
		// frame while all colors stay on.
		if( ! buttonsBlink && allColorsOn )
		{
			SetScoreCoef( scoreCoef+1 );
			
			DisplayScoreCoef();
			
			buttonsBlink = gameObject.AddComponent<ToggleButtonBlink>();
			
			buttonsBlink.duration = 3;
			
			SoundsManager.manager.PlaySound("BALLTAKE4GEMS", 1.5f);
		}
	}
}
