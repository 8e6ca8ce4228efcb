using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class Radar : MonoBehaviour
{
	//the texture that will be showned as blip
	public Texture blip;
	public Texture blipChasing;
	public Texture blipSniper;
	//the full Radar BG
	public Texture radarBG;
	public Texture radarBG1;
	public Texture radarBG2;
	public Texture radarBG3;
	public Texture radarBG4;
	//the object to be centered in radar
	public Transform centerObject;
	//the radar map scale
	public float mapScale = 0.3f;
	
	//the map size percend
	public int mapSizePercent = 15;
	
	//Flag to check AI script
	public bool checkAIscript = true;
	
	//Enemy tag name
	public string enemyTag = "Enemy";
	
	//Object tag name
	public string playerTag = "Capsule";
	
	//radar location enum
	public radarLocationValues radarLocation = radarLocationValues.bottomLeft;
	
	//the calculated width and height of radar map
	float mapWidth;
	float mapHeight;
	Vector2 mapCenter;
	public Vector2 mapCenterCustom;
	//first component of map center
	float mapDrawPositionX = 2.5f;
	//first component of map center
	float mapDrawPositionY = 1.5f;
	
	public virtual void  Start ()
	{
		//calculate map position and width
		setMapLocation ();
	}
	
	//draw the Radar GUI function
	public virtual void  OnGUI ()
	{
		//the center of map
		
		float centerX = centerObject.transform.position.x * mapScale;
		float centerY = centerObject.transform.position.z * mapScale;
		print(radarBG.height);
		GUI.DrawTexture (new Rect (mapCenter.x - mapWidth / 2, mapCenter.y - mapHeight / 2, mapWidth, mapHeight), radarBG);
		
		//draw blip for Player
		DrawBlipsForPlayer ();
		
		//draw blips for each kind of enemy
		DrawBlipsForSniperEnemy ();
		DrawBlipsForPatrolEnemy ();
		DrawBlipsForStaticEnemyGun ();
		DrawBlipsForStaticEnemyRifle ();
		DrawBlipsForSniperLyingEnemy ();
		DrawBlipsForTankBody ();
	}
	
	//function for drwaing blip for go gameobject
	public virtual void drawBlip (GameObject go, Texture aTexture)
	{
		//calculate the vector form current object to destination object
		//normalize it and find angle between it and north
		//find the distance between two ohjects
		//as we have angles to draw as blips we need the distance to only make it on the radar
		Vector3 centerPos = centerObject.position;
		Vector3 gopos = go.transform.position;
		print("Center position : "+centerPos+"Extart position : "+gopos);
		var dist = Vector3.Distance (centerPos, gopos);
		
		
		//find the directino of north using player's direction
		//angle betweenn north and destination object	
		float dy = centerPos.x - gopos.x;
		float dx = centerPos.z - gopos.z;	
			
		float angle = Mathf.Atan2 (dy, dx) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;
		//find the cos and sin of the angle with the vector
		float cos = dist * Mathf.Cos (angle * Mathf.Deg2Rad);
		float sin = dist * Mathf.Sin (angle * Mathf.Deg2Rad);
		//take the scale of radar into account
		cos *= mapScale;
		sin *= mapScale;
		
		
		//if the scaled distance is within the radar area
		if (dist <= mapWidth * 0.5f / mapScale)
			//draw the blip
			GUI.DrawTexture (new Rect (mapCenter.x + cos, mapCenter.y + sin, 6, 6), aTexture);
		
	}
	
	//Function to create a blip
	public virtual void DrawBlipsForPlayer ()
	{
	
		//Player
		GameObject[] gosP = null;
		
		gosP = GameObject.FindGameObjectsWithTag ("MainCamera");
		
		foreach (var go in gosP) {
			var aTexture = blipChasing;

			drawBlip (go, aTexture);
		}
	}
	
	//function that handles S_Sniper_FlyingEnemy
	public virtual void DrawBlipsForSniperEnemy ()
	{
		//find all gameobject of S_Sniper_FlyingEnemy and store them in gos array
		GameObject[] gos = null;
		
		gos = GameObject.FindGameObjectsWithTag ("SniperEnemy");
		
		//loop through the gos array and draw a blip for each gameobject
		foreach (var go in gos) {
			var aTexture = blipSniper;

			drawBlip (go, aTexture);
		}
	}
	
	//function that handles S_Patrol_GroundUnit
	public virtual void DrawBlipsForPatrolEnemy ()
	{
		//find all gameobject of S_Patrol_GroundUnit and store them in gos array
		GameObject[] gosS = null;
		
		gosS = GameObject.FindGameObjectsWithTag ("PatrolEnemy");
		
		//loop through the gos array and draw a blip for each gameobject
		foreach (var go in gosS) {
			var aTexture = blip;
			
			drawBlip (go, aTexture);
		}
	}
	
	//function that handles S_Turret_SideGun
	public virtual void DrawBlipsForStaticEnemyGun ()
	{
		//find all gameobject of S_Turret_SideGun and store them in gos array
		GameObject[] gosS = null;
		
		gosS = GameObject.FindGameObjectsWithTag ("StaticEnemyGun");
		
		//loop through the gos array and draw a blip for each gameobject
		foreach (var go in gosS) {
			var aTexture = blip;
		
			drawBlip (go, aTexture);
		}
	}
	
	//function that handles S_Turret_Default
	public virtual void DrawBlipsForStaticEnemyRifle ()
	{
		//find all gameobject of S_Turret_Defautl and store them in gos array
		GameObject[] gosS = null;
		
		gosS = GameObject.FindGameObjectsWithTag ("StaticEnemyRifle");
		
		//loop through the gos array and draw a blip for each gameobject
		foreach (var go in gosS) {
			var aTexture = blip;

			drawBlip (go, aTexture);
		}
	}
	
	//function that handles S_Sniper_GroundUnit_Lying
	public virtual void DrawBlipsForSniperLyingEnemy ()
	{
		//find all gameobject of S_Sniper_GroundUnit_Lying and store them in gos array
		GameObject[] gos = null;
		
		gos = GameObject.FindGameObjectsWithTag ("SniperLyingEnemy");
		
		//loop through the gos array and draw a blip for each gameobject
		foreach (var go in gos) {
			var aTexture = blipSniper;

			drawBlip (go, aTexture);
		}
	}
	
	//function that handles Lobby_Tank_body
	public virtual void DrawBlipsForTankBody ()
	{
		//find all gameobject of Lobby_Tank_body and store them in gos array
		GameObject[] gosS = null;
		
		gosS = GameObject.FindGameObjectsWithTag ("TankBody");
		
		//loop through the gos array and draw a blip for each gameobject
		foreach (var go in gosS) {
			var aTexture = blip;

			drawBlip (go, aTexture);
		}
	}
	
	//function to set map position and size
	public virtual void setMapLocation ()
	{
		mapWidth = Screen.width * mapSizePercent / 100.0f;
		mapHeight = mapWidth;
		
		//calculate the position of map center
		if (radarLocation == radarLocationValues.topLeft)
			mapCenter = new Vector2 (mapWidth / mapDrawPositionX, mapHeight / mapDrawPositionY);
		
		else if (radarLocation == radarLocationValues.topCenter)
			mapCenter = new Vector2 (Screen.width / mapDrawPositionX, mapHeight / mapDrawPositionX);
		
		else if (radarLocation == radarLocationValues.topRight)
			mapCenter = new Vector2 (Screen.width - mapWidth / mapDrawPositionX, mapHeight / mapDrawPositionY);
		
		else if (radarLocation == radarLocationValues.middleLeft)
			mapCenter = new Vector2 (mapWidth / mapDrawPositionX, Screen.height / mapDrawPositionX);
		
		else if (radarLocation == radarLocationValues.middleCenter)
			mapCenter = new Vector2 (Screen.width / mapDrawPositionX, Screen.height / mapDrawPositionX);
		
		else if (radarLocation == radarLocationValues.middleRight)
			mapCenter = new Vector2 (Screen.width - mapWidth / mapDrawPositionX, Screen.height / mapDrawPositionX);
		
		else if (radarLocation == radarLocationValues.bottomLeft)
			mapCenter = new Vector2 (mapWidth / mapDrawPositionX, Screen.height - mapHeight / mapDrawPositionX);
		
		else if (radarLocation == radarLocationValues.bottomCenter)
			mapCenter = new Vector2 (Screen.width / mapDrawPositionX, Screen.height - mapHeight / mapDrawPositionX);
		
		else if (radarLocation == radarLocationValues.bottomRight)
			mapCenter = new Vector2 (Screen.width - mapWidth / mapDrawPositionX, Screen.height - mapHeight / mapDrawPositionX);
		
		else if (radarLocation == radarLocationValues.custom)
			mapCenter = mapCenterCustom;
	}
}
