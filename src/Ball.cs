/*
 * The player ball sorts each trigger contact by the other collider's tag: coins, doors, four-color
 * doors, color bonuses and extra-time pickups. For each it notifies GameManager, then the touched
 * object, and plays a sound through SoundsManager. The ball's color picks a particle color
 * animation and tint from an inspector list, which Start copies into a dictionary. The latest Ball
 * instance becomes the static manager.
 */
using UnityEngine;
using System.Collections.Generic;


public class Ball : MonoBehaviour {
	
	public static Ball manager;
	
	public ShakeTheBall shakeTheBall;
	
	public Material materialBall;
	public Texture2D textureBall;
	
	public ParticleAnimator colorParticlesAnimator;	// AN EMETTER OBJ HAS TO BE CHILD
	public ParticleRenderer colorParticleRenderer;	// THE PARTICLEANIMATOR IS CHILD ALSO
	
	public ColorsCombining.COLOR ballColor;
	
	[System.Serializable]
	public class BallColorAnimation
	{
		public ColorsCombining.COLOR color;
		public Color mainTintColor;
		public Color[] colorAnimation;
	}
	
	public List<BallColorAnimation> listBallColorAnimation = new List<BallColorAnimation>();
	
	/// <summary>
	/// Filled in Start from listBallColorAnimation, and a color listed twice there makes
	/// Dictionary.Add throw.
	/// </summary>
	Dictionary<ColorsCombining.COLOR, BallColorAnimation> dicoBallColorAnimation = new Dictionary<ColorsCombining.COLOR, BallColorAnimation>();
	
	void SetParticlesColor(ColorsCombining.COLOR color)
	{
		// A color with no entry leaves the particles unchanged.
		if( dicoBallColorAnimation.ContainsKey(color) )
		{
            colorParticlesAnimator.colorAnimation = dicoBallColorAnimation[color].colorAnimation;
            colorParticleRenderer.material.	  // get emission material pour modifier la couleur tint
            	SetColor("_TintColor", dicoBallColorAnimation[color].mainTintColor);
            
            
		}
	}

    void Awake()
    {
        // The newest instance replaces the old one, whose whole GameObject is destroyed.
        if( manager )
        {
            GameObject.Destroy(manager.gameObject);
        }
        manager = this;
    }
	
	// Use this for initialization
	void Start () 
	{
		foreach(BallColorAnimation bca in listBallColorAnimation)
		{
			dicoBallColorAnimation.Add(bca.color, bca);
		}
		
		// The renderer is taken from the animator's object, replacing any inspector value, before
		// the first color is applied.
		colorParticleRenderer = colorParticlesAnimator.GetComponent<ParticleRenderer>();
		
		SetParticlesColor( ballColor );
	}
	
	void OnTriggerEnter(Collider col)
	{
		if( col.tag.Equals("Coin") )
		{
            Debug.Log("COLLISION with " + col.collider.name);
			
			Coin coin = col.GetComponent<Coin>();
			
			GameManager.manager.HitACoin(coin.score);
			
			coin.CoinHasBeenHit();
			
			SoundsManager.manager.PlaySound("BALLTAKECOIN");
		}
		else if( col.tag.Equals("Door") )
		{
			// DontRequireReceiver means no error is raised if GameManager has no HitADoor handler.
			GameManager.manager.SendMessage("HitADoor", SendMessageOptions.DontRequireReceiver);
			
			float fadeAwaySpeed = 0.35f;
			
			// The tagged collider may sit on a child of the door, so the parent is checked as a
			// fallback.
			Door door = col.GetComponent<Door>();
			if(!door)
			{
				door = col.transform.parent.GetComponent<Door>();
			}
			
			door.DoorHasBeenHit(fadeAwaySpeed, true);
			
			// A plain door also shakes the ball, switches all collected colors off and resets the
			// score multiplier to 1.
			shakeTheBall.enabled = true;
			
			ColorsCombining.manager.ResetColors();
			ColorsCombining.manager.SetScoreCoef(1);
			
			SoundsManager.manager.PlaySound("BALLHITDOOR");
		}
		else if( col.tag.Equals("Door4Colors") )
		{
			GameManager.manager.SendMessage("HitA4ColorsDoor", col.GetComponent<ColorForDoor>(), SendMessageOptions.DontRequireReceiver);
			
			Door door = col.GetComponent<Door>();
			if( ! door )
			{
				door = col.transform.parent.GetComponent<Door>();
			}
			
			float fadeAwaySpeed = 0.35f;
			
			// Passing false fades the four-color door without starting its movement.
			door.DoorHasBeenHit(fadeAwaySpeed, false);
		}
		else if( col.tag.Equals("BonusColor") )
		{
			BonusColor bonusColor = col.GetComponent<BonusColor>();
			
			SetParticlesColor( bonusColor.color );
			
			// A color bonus changes the ball's own color as well as its particles.
			ballColor = bonusColor.color;
			
			GameManager.manager.SendMessage("HitBonusColor", bonusColor.color, SendMessageOptions.DontRequireReceiver);
			
			bonusColor.BonusColorHasBeenHit();
			
			SoundsManager.manager.PlaySound("BALLTAKEGEM");
		}
        else if (col.tag.Equals("XtraTime"))
        {
            Debug.Log("COLLISION with " + col.collider.name);
			
			ExtraTime extraTime = col.GetComponent<ExtraTime>();
			
			GameManager.manager.SendMessage("HitXtraTime", extraTime.score, SendMessageOptions.DontRequireReceiver);
			
			extraTime.ExtraTimeHasBeenHit();
			
			SoundsManager.manager.PlaySound("BALLTAKEGEM");
        }
	}

	void Update ()
	{

	}
}
