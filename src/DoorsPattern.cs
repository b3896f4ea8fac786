using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds one looping list of doors at start: 60 empty slots, then predefined patterns, each
/// followed by a gap of empty segments, until nMaxDoors is reached.
/// </summary>
public class DoorsPattern : MonoBehaviour
{
	public static DoorsPattern manager;
	public TextAsset[]xmlDoorsPatterns;
	public TextAsset doorsPatternsDifficultyFile;
	public GameObject porteContoursPrefab;
	public int nMaxDoors;
	public int nMaxSgmtsBtw2Patterns;
	public int nMinSgmtsBtw2Patterns;
	public float nSgmtsBtw2PatternsDecRate;
	
	public float diffBaseIndexIncRate;
	public float diffIndexRangeincRate;
	public int diffMaxIndexRange;
	
	public enum TYPE
	{
		none, fermee, troisquart, demi, quart, quatreColors
	};

	[System.Serializable]
	public class DOOR
	{
		public TYPE type; 		// Type de porte présente
		public float angle; 	// Rotation de la porte suivante
		public bool relativeToPrevious; // relative si 1, si 0, la porte n'aura pas la même inclinaison que la précédente, sinon +/- totalement aléatoire

		public DOOR(TYPE type, float angle, bool relativeToPrevious)
		{
			this.type = type;
			this.angle = angle;
			this.relativeToPrevious = relativeToPrevious;
		}

		public DOOR(DOOR door)
		{
			this.type = door.type;
			this.angle = door.angle;
			this.relativeToPrevious = door.relativeToPrevious;
		}
	}

	[System.Serializable]
	public class DOORPATTERN
	{
		public string name = string.Empty; // Nom du fichier de config
		public List<DOOR> doors = new List<DOOR>();
	}

	private GameObject currDoor;
	private List<DOORPATTERN> predefinedPatterns = new List<DOORPATTERN>(); 		// Ensemble des fichiers de config
	private List<int> doorsPatternsDiffIndex = new List<int>();
	private List<DOOR> doors = new List<DOOR>();
	private int indexDoor = -1;
	
	/// <summary>
	/// Each call consumes one entry, because the cursor advances before the recycler is asked.
	/// currDoor is kept for PositionDoor.
	/// </summary>
	public GameObject NextFreeDoor(GameObject currDoor)
	{
		this.currDoor = currDoor;
		TYPE type = nextDoorType;
		return ObjectRecyclerManagement.manager.nextFreeDoor(type);
	}

	public GameObject Next4ColorsDoor{get{return ObjectRecyclerManagement.manager.nextFreeDoor(TYPE.quatreColors);}}

	/// <summary>
	/// Call after NextFreeDoor, since this reads the angle and flag of the entry that call advanced
	/// to. Does nothing if either door is null.
	/// </summary>
	public void PositionDoor(GameObject door)
	{
		if(currDoor == null || door == null)
			return;	

		float angle = currAngle;

		//la porte est complètement aléatoire, pas de lien avec la précédente
		if(!currRelToPrevious)
		{	
			//Une rotation qui va bien autour du point de rotation de la porte (ainsi le décalage est faitautomatiquement par Unity)
			door.transform.RotateAround(door.transform.position, door.transform.right, Random.value * 360f);
		}
		else
		{	
			// The two rays run from the new door along the previous door's right axis. Their hit
			// points on the previous door's plane give the new door's forward direction as seen in
			// that plane.
			Plane currPlane = new Plane(currDoor.transform.right, currDoor.transform.position);
			Ray     Ray1 = new Ray(door.transform.position, - currDoor.transform.right);
			Ray     Ray2 = new Ray(door.transform.position + door.transform.forward, - currDoor.transform.right);
			
			float     intersectDistance1 = 0.0f;
			float     intersectDistance2 = 0.0f;

			currPlane.Raycast(Ray1, out intersectDistance1);
			currPlane.Raycast(Ray2, out intersectDistance2);
			
			Vector3 p1 = Ray1.GetPoint(intersectDistance1);
			Vector3 p2 = Ray2.GetPoint(intersectDistance2);
			Vector3 v1 = (p2 - p1).normalized;

			//Explications
			/*

			Mon but : déterminer l'angle de rotation qui va faire en sorte que la porte actuelle soit toujours centré par rapport à la porte précédente

			Source : http://wiki.unity3d.com/index.php?title=VectorPlaneAngle

			Etapes
			1) Je prend un plan = deux vecteurs : le droit de la porte précédente, la position de la porte actuelle.
			2) Je fais tournner ce plan autour de la position de la porte actuelle (un peu comme un radar)
			3) A chaque fois, je regarde où le plan intersecte un triangle formé par (position de la porte actuelle, position de la porte actuelle + son vecteur droit et son vecteur devant). Je cherche le triangle où le plan coupe par deux fois les côtés vecteur_droit et vecteur_devant.
			4) En réalité c'est pas un perpendiculaire que je vais déterminer (ca se fait très bien avec un Unity.Plane) mais un premier point de passage du plan (Ray 1) et un second point quelques peu à coté du premier (Ray 2)
			5) Je calcul ensuite le vecteur (normalisé) qui passe par les deux points d'intersection. C'est le vecteur vert sur la première image de la fin. Je rajoute ce point à la position de la porte actuelle pour matérialiser ce vecteur et que mes calculs suivants soient corrects.
			6) Pour avoir l'angle de rotation demandé, je calcul la rotation entre le vecteur devant de la porte actuelle et ce vecteur vert. C'est le juste angle de rotation appliqué à la porte actuelle pour la recentrer.
			*/

			//Angle entre deux vecteurs
			float angleTmp = Mathf.Acos(Mathf.Clamp(Vector3.Dot(currDoor.transform.forward, v1), -1f, 1f)) * Mathf.Sign(Vector3.Dot(Vector3.Cross(currDoor.transform.forward, v1), currDoor.transform.right));
			//J'ajoute l'angle constant souhaité
			float newAngle = angle - angleTmp / Mathf.PI * 180f;

			// angleTmp is in radians, so it is converted before being taken from the configured
			// angle. For example, angle 90 and angleTmp 0.5 rad (about 28.6°) give about 61.4°.
			door.transform.RotateAround(door.transform.position, door.transform.right, newAngle);
		}
	}

	/// <summary>
	/// These read the current entry. Before the first nextDoorType call indexDoor is -1, so
	/// indexing the list throws.
	/// </summary>
	public float currAngle{get{return doors[indexDoor].angle;}}
	public bool currRelToPrevious{get{return doors[indexDoor].relativeToPrevious;}}
	public TYPE currDoorType{get {return doors[indexDoor].type;}}
	public TYPE nextDoorType{
		get{
			// Wraps to the first entry after the last, so the sequence repeats, including the 60
			// leading empty doors. An empty list makes the modulo divide by zero.
			indexDoor = (indexDoor + 1) % doors.Count;
			return doors[indexDoor].type;
		}
	}
	
	void Awake()
	{
		if(!manager)
			manager = this;
	}

	void ReadXmlDoorsPatterns()
	{
		// Expects one integer per line, each a 1-based index into xmlDoorsPatterns. Empty lines are
		// skipped; any other line that is not an integer makes int.Parse throw.
		string[] difficulty = doorsPatternsDifficultyFile.text.Split(new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries);

		foreach(string i in difficulty)
			doorsPatternsDiffIndex.Add(int.Parse(i));

		for(int i = 0; i < xmlDoorsPatterns.Length; i++)
		{
			TinyXmlParser.XmlDocument xmldoc = new TinyXmlParser.XmlDocument();
			xmldoc.LoadXml(xmlDoorsPatterns[i].text);
			TinyXmlParser.XmlNode xmlnode = xmldoc.FirstChild;
			DOORPATTERN pattern = new DOORPATTERN();
			pattern.name = xmlDoorsPatterns[i].name;

			for (int j = 0; j < xmlnode.ChildNodes.Count; j++)
			{
				TinyXmlParser.XmlNode xmlnodechild = xmlnode.ChildNodes[j];
				// Every child node needs type, angle and relative attributes. type is cast to TYPE
				// by its number, and only relative == 1 counts as true.
				pattern.doors.Add(new DOOR((TYPE)int.Parse(xmlnodechild.Attributes["type"]), float.Parse(xmlnodechild.Attributes["angle"]), int.Parse(xmlnodechild.Attributes["relative"]) == 1));
			}
			
			predefinedPatterns.Add(pattern);
		}
	}

	// Appelé dans le start d'une partie à chaque fois
	public void Init()
	{
		// Rewinds the cursor without rebuilding the list, so every game replays the same door
		// sequence.
		indexDoor = - 1;
	}

	public void start()
	{
		// Calling this again appends another 60 empty doors and re-reads the pattern files into
		// the same lists.
		ReadXmlDoorsPatterns();

		//Génération des premières 60 portes (en comptant le vide)
		for(int i = 0; i < 60; i++)
			doors.Add(new DOOR(TYPE.none, 0f, false));

		// Starts at -1 so the first pass uses difficulty entry 0.
		int patternDiff = - 1;
		// The gap after each pattern shrinks as the list grows. With max 10, min 3 and rate 0.05,
		// at 100 doors the gap is 10 - 5 = 5 empty segments.
		int nbSgmts = nMaxSgmtsBtw2Patterns;

		while(doors.Count < nMaxDoors)
		{
			// Walks the difficulty list in order, then stays on its last entry, so every later
			// pattern is that one.
			patternDiff = Mathf.Clamp(patternDiff + 1, 0, doorsPatternsDiffIndex.Count - 1);
			int patternIndex = doorsPatternsDiffIndex[patternDiff] - 1;
			DOORPATTERN pattern = predefinedPatterns[patternIndex];

			// Pattern doors are added by reference, so the same DOOR objects can appear several
			// times in the list.
			for(int j = 0; j < pattern.doors.Count; j++)
				doors.Add(pattern.doors[j]);

			//Doors void after pattern
			for(int j = 0; j < nbSgmts; j++)
				doors.Add(new DOOR(TYPE.none, 0f, false));

			//decrease doorpatterns nb after each pattern
			nbSgmts = (int)Mathf.Clamp(nMaxSgmtsBtw2Patterns - doors.Count * nSgmtsBtw2PatternsDecRate, nMinSgmtsBtw2Patterns, nMaxSgmtsBtw2Patterns);
		}
	}
}
