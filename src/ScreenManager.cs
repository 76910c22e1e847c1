/*
 * Holds scene-name constants and static helpers that place a transform bounded by a BoxCollider in
 * a screen corner, plus scene loading that remembers the previous scene. Each align method
 * converts a screen corner to world space through Camera.main. It then moves the object inward by
 * its half extents plus the dx and dy margins, keeping its own z.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{

	public const string GAME = "gamescene";
	public const string TITLE = "titleScreen";
	public const string TAVERN = "tavern";
	public const string CHAR_SELECT = "characterSelect";
	public const string GRAVE = "graveyard";
	/// <summary>
	/// Starts as the title scene; loadScene overwrites it before each load.
	/// </summary>
	private static string prevScene = ScreenManager.TITLE;
	public static string INTRO = "intro";
	public static string CREDITS = "credits";
	public static string OPTIONS = "options";

	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
	}

	public static void alignBottomRight (Transform t, float dx, float dy)
	{
		// The bottom-right pixel is (Screen.width, 0); adding extents.y puts the object's bottom
		// edge dy above the screen bottom.
		Vector3 corner = new Vector3 (Screen.width, 0, 0);
		Vector3 location = Camera.main.ScreenToWorldPoint (corner);
		Bounds bounds = t.GetComponent<BoxCollider> ().bounds;
		location.y += bounds.extents.y + dy;
		location.x -= bounds.extents.x + dx;
		location.z = t.position.z;
		t.position = location;
	}

	public static void alignBottomLeft (Transform t, float dx, float dy)
	{
		Vector3 corner = new Vector3 (0, 0, 0);
		Vector3 location = Camera.main.ScreenToWorldPoint (corner);
		Bounds bounds = t.GetComponent<BoxCollider> ().bounds;
		location.y += bounds.extents.y + dy;
		location.x += bounds.extents.x + dx;
		location.z = t.position.z;
		t.position = location;
	}

	public static void alignTopRight (Transform t, float dx, float dy)
	{
		Vector3 corner = new Vector3 (Screen.width, Screen.height, 0);
		Vector3 location = Camera.main.ScreenToWorldPoint (corner);
		Bounds bounds = t.GetComponent<BoxCollider> ().bounds;
		location.y -= bounds.extents.y + dy;
		location.x -= bounds.extents.x + dx;
		location.z = t.position.z;
		t.position = location;
	}

	public static void alignTopLeft (Transform t, float dx, float dy)
	{
		Vector3 corner = new Vector3 (0, Screen.height, 0);
		Vector3 location = Camera.main.ScreenToWorldPoint (corner);
		Bounds bounds = t.GetComponent<BoxCollider> ().bounds;
		location.y -= bounds.extents.y + dy;
		location.x += bounds.extents.x + dx;
		location.z = t.position.z;
		t.position = location;
	}
	
	public static void alignTopLeft (Transform t)
	{
		// Uses a default margin of 0.04 world units on both axes.
		alignTopLeft (t, 0.04f, 0.04f);
	}
	
	public static string getPrevScene() {
		return prevScene;
	}


	public static void loadScene (string name)
	{
		prevScene = Application.loadedLevelName;
		Application.LoadLevel (name);
	}

	/// <summary>
	/// Because loadScene records the current scene first, repeated calls alternate. After going
	/// from title to tavern, this loads title and sets prevScene to tavern.
	/// </summary>
	public static void loadPrevScene() {
		loadScene (prevScene);
	}
}
