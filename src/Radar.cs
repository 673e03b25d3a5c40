/*
 * Draws a radar centred on the Player-tagged object, plus a weapon panel, with a rotated blip for
 * each Enemy or Enemy2-tagged object in range. setMapLocation turns the size percentages and
 * anchors into pixel sizes and centres, so it reruns whenever a size changes. M toggles a larger
 * tactical view with its camera, C forces the normal view, and keys 1 and 2 play voice cues.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class Radar : MonoBehaviour
{
	public Radar()
	{
		mapScale = 0.01f;
		mapSizePercent = 20;
		mapSizePercent2 = 20;
		BlipScale = 20;
		enemyTag = "Enemy";
		radarLocation = radarLocationValues.bottomLeft;
		WeaponSelecLocation = WSLocationValues.bottomRight;
		radarBG2 = radarBG;
	}

	public virtual void Awake()
	{
		setMapLocation();
	}

	public virtual void Start()
	{
		setMapLocation();
		if (GameObject.FindWithTag("Player"))
		{
			// If there is no Player-tagged object at Start, centerObject stays unset and OnGUI
			// draws nothing.
			centerObject = GameObject.FindWithTag("Player").transform;
		}
	}

	public virtual void Update()
	{
		// This uses GetKey, so holding C reapplies the normal view every frame. BlipScale becomes
		// 15 here, not the constructor's 20.
		if (Input.GetKey("c"))
		{
			radarBG2 = radarBG;
			checkTacticalOn = false;
			mapSizePercent = 20;
			BlipScale = 15;
			TacticalCamera.enabled = false;
			setMapLocation();
		}
		if (Input.GetKeyDown("m"))
		{
			// Each branch of the M toggle resets the sizes and calls setMapLocation, since
			// mapWidth is recomputed only there.
			if (!checkTacticalOn)
			{
				radarBG2 = radarBGTactical;
				checkTacticalOn = true;
				mapSizePercent = 40;
				BlipScale = 30;
				TacticalCamera.enabled = true;
				setMapLocation();
			}
			else
			{
				radarBG2 = radarBG;
				checkTacticalOn = false;
				mapSizePercent = 20;
				BlipScale = 15;
				TacticalCamera.enabled = false;
				setMapLocation();
			}
		}
		// Each cue plays once per key press.
		if (Input.GetKeyDown("1"))
		{
			VoiceRockets.Play();
		}
		if (Input.GetKeyDown("2"))
		{
			VoiceBombs.Play();
		}
	}

	public virtual void OnGUI()
	{
		if (centerObject)
		{
			GUI.DrawTexture(new Rect(mapCenter.x - mapWidth / 2, mapCenter.y - mapHeight / 2, mapWidth, mapHeight), radarBG2);
			GUI.DrawTexture(new Rect(mapCenter2.x - mapWidth2 / 2, mapCenter2.y - mapHeight2 / 2, mapWidth2, mapHeight2), WeaponSelec);
			DrawBlipsForEnemies();
		}
	}

	public virtual void drawBlip(object go, object aTexture)
	{
		Vector3 position = centerObject.position;
		Vector3 enemyPosition = ((GameObject)go).transform.position;
		float distance = Vector3.Distance(position, enemyPosition);
		float offsetX = position.x - enemyPosition.x;
		float offsetZ = position.z - enemyPosition.z;
		// 57.29578 converts radians to degrees. Take a player at the origin with yaw 0. An enemy
		// at (0,0,100) gives offsets (0,-100), an atan2 of 180° and a bearing of -90°. An enemy at
		// (100,0,0) gives an atan2 of -90° and a bearing of -360°. Subtracting the player's yaw
		// turns the radar with the player.
		float bearing = Mathf.Atan2(offsetX, offsetZ) * 57.29578f - 270 - centerObject.eulerAngles.y;
		// Converted back to radians. blipX is the horizontal screen offset and blipY the vertical
		// one, both in world units until scaled.
		float blipX = distance * Mathf.Cos(bearing * (float)Math.PI / 180f);
		float blipY = distance * Mathf.Sin(bearing * (float)Math.PI / 180f);
		// With mapScale 0.01, the enemy ahead plots at (0,-1) px, above the centre because GUI y
		// grows downward. The enemy to the right plots at (1,0).
		blipX *= mapScale;
		blipY *= mapScale;
		// With mapWidth 200 and mapScale 0.01, only enemies within 10000 units show. distance is
		// full 3D, so a height difference also pushes blips outward.
		if (!(distance > mapWidth * 0.5f / mapScale))
		{
			// The blip's top-left corner, not its centre, sits on the plotted point.
			float blipLeft = mapCenter.x + blipX;
			float blipTop = mapCenter.y + blipY;
			float enemyYaw = ((GameObject)go).transform.eulerAngles.y - 180;
			// RotateAroundPivot changes GUI.matrix for all later drawing. The matching call after
			// the draw undoes it, so other blips stay unrotated.
			GUIUtility.RotateAroundPivot(enemyYaw - centerObject.eulerAngles.y, new Vector2(blipLeft, blipTop));
			GUI.DrawTexture(new Rect(blipLeft, blipTop, BlipScale, BlipScale), (Texture)aTexture);
			GUIUtility.RotateAroundPivot(-(enemyYaw - centerObject.eulerAngles.y), new Vector2(blipLeft, blipTop));
		}
	}

	public virtual void DrawBlipsForEnemies()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject[] enemies2 = GameObject.FindGameObjectsWithTag("Enemy2");
		for (int i = 0; i < enemies.Length; i++)
		{
			Texture texture = blip;
			// When checkAIscript is on, every tagged object needs an EnemyAI component, and its
			// isChasing selects the chasing texture.
			if (checkAIscript)
			{
				EnemyAI enemyAI = (EnemyAI)enemies[i].GetComponent("EnemyAI");
				if (enemyAI.isChasing)
				{
					texture = blipChasing;
				}
			}
			drawBlip(enemies[i], texture);
		}
		for (int j = 0; j < enemies2.Length; j++)
		{
			Texture texture2 = blip2;
			if (checkAIscript)
			{
				EnemyAI enemyAI2 = (EnemyAI)enemies2[j].GetComponent("EnemyAI");
				if (enemyAI2.isChasing)
				{
					texture2 = blipChasing2;
				}
			}
			drawBlip(enemies2[j], texture2);
		}
	}

	public virtual void setMapLocation()
	{
		// At 1000×600 with bottomLeft and 20 percent, mapWidth is 200 and the centre is (100,500),
		// so the background is drawn at (0,400,200,200).
		mapWidth = Screen.width * mapSizePercent / 100f;
		// Both panels are square and sized from the screen width only.
		mapHeight = mapWidth;
		mapWidth2 = Screen.width * mapSizePercent2 / 100f;
		mapHeight2 = mapWidth2;
		if (radarLocation == radarLocationValues.topLeft)
		{
			mapCenter = new Vector2(mapWidth / 2, mapHeight / 2);
		}
		else if (radarLocation == radarLocationValues.topCenter)
		{
			mapCenter = new Vector2(Screen.width / 2, mapHeight / 2);
		}
		else if (radarLocation == radarLocationValues.topRight)
		{
			mapCenter = new Vector2(Screen.width - mapWidth / 2, mapHeight / 2);
		}
		else if (radarLocation == radarLocationValues.middleLeft)
		{
			mapCenter = new Vector2(mapWidth / 2, Screen.height / 2);
		}
		else if (radarLocation == radarLocationValues.middleCenter)
		{
			mapCenter = new Vector2(Screen.width / 2, Screen.height / 2);
		}
		else if (radarLocation == radarLocationValues.middleRight)
		{
			mapCenter = new Vector2(Screen.width - mapWidth / 2, Screen.height / 2);
		}
		else if (radarLocation == radarLocationValues.bottomLeft)
		{
			mapCenter = new Vector2(mapWidth / 2, Screen.height - mapHeight / 2);
		}
		else if (radarLocation == radarLocationValues.bottomCenter)
		{
			mapCenter = new Vector2(Screen.width / 2, Screen.height - mapHeight / 2);
		}
		else if (radarLocation == radarLocationValues.bottomRight)
		{
			mapCenter = new Vector2(Screen.width - mapWidth / 2, Screen.height - mapHeight / 2);
		}
		else if (radarLocation == radarLocationValues.custom)
		{
			// custom takes the Inspector centre as it is, in GUI pixels.
			mapCenter = mapCenterCustom;
		}
		// The weapon panel uses the same anchors with its own size.
		if (WeaponSelecLocation == WSLocationValues.topLeft)
		{
			mapCenter2 = new Vector2(mapWidth2 / 2, mapHeight2 / 2);
		}
		else if (WeaponSelecLocation == WSLocationValues.topCenter)
		{
			mapCenter2 = new Vector2(Screen.width / 2, mapHeight2 / 2);
		}
		else if (WeaponSelecLocation == WSLocationValues.topRight)
		{
			mapCenter2 = new Vector2(Screen.width - mapWidth2 / 2, mapHeight2 / 2);
		}
		else if (WeaponSelecLocation == WSLocationValues.middleLeft)
		{
			mapCenter2 = new Vector2(mapWidth2 / 2, Screen.height / 2);
		}
		else if (WeaponSelecLocation == WSLocationValues.middleCenter)
		{
			mapCenter2 = new Vector2(Screen.width / 2, Screen.height / 2);
		}
		else if (WeaponSelecLocation == WSLocationValues.middleRight)
		{
			mapCenter2 = new Vector2(Screen.width - mapWidth2 / 2, Screen.height / 2);
		}
		else if (WeaponSelecLocation == WSLocationValues.bottomLeft)
		{
			mapCenter2 = new Vector2(mapWidth2 / 2, Screen.height - mapHeight2 / 2);
		}
		else if (WeaponSelecLocation == WSLocationValues.bottomCenter)
		{
			mapCenter2 = new Vector2(Screen.width / 2, Screen.height - mapHeight2 / 2);
		}
		else if (WeaponSelecLocation == WSLocationValues.bottomRight)
		{
			mapCenter2 = new Vector2(Screen.width - mapWidth2 / 2, Screen.height - mapHeight2 / 2);
		}
		else if (WeaponSelecLocation == WSLocationValues.custom)
		{
			mapCenter2 = mapCenterCustom2;
		}
	}

	public Texture blip;

	public Texture blip2;

	public Texture blipChasing;

	public Texture blipChasing2;

	public Texture radarBG;

	public Camera TacticalCamera;

	public Texture radarBGTactical;

	public Texture2D WeaponSelec;

	public Texture WeaponSelecRockets;

	public Texture WeaponSelecMissile;

	public Texture WeaponSelecBombs;

	public Transform centerObject;

	/// <summary>
	/// This is pixels per world unit, so 0.01 means 100 world units per pixel.
	/// </summary>
	public float mapScale;

	public AudioSource VoiceMissile;

	public AudioSource VoiceRockets;

	public AudioSource VoiceBombs;

	public int mapSizePercent;

	public int mapSizePercent2;

	/// <summary>
	/// The side length of a blip, in pixels.
	/// </summary>
	public int BlipScale;

	public bool checkAIscript;

	public bool checkTacticalOn;

	public string enemyTag;

	public radarLocationValues radarLocation;

	public WSLocationValues WeaponSelecLocation;

	private float mapWidth;

	private float mapHeight;

	private float mapWidth2;

	private float mapHeight2;

	private Vector2 mapCenter;

	private Vector2 mapCenter2;

	public Vector2 mapCenterCustom;

	public Vector2 mapCenterCustom2;

	/// <summary>
	/// The background actually drawn; M and C swap it between radarBG and radarBGTactical.
	/// </summary>
	public Texture radarBG2;
}
