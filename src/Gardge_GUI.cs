/*
 * Shows a garage screen with eight clickable swatches: four body colours on the left and four
 * wheel colours on the right. A click applies a material from colors to all body or wheel objects
 * and saves the index in PlayerPrefs. Start restores the saved choice, and OnGUI draws the
 * swatches, the buttons, the selection markers and the scene-change buttons.
 */
using UnityEngine;
using System;

[Serializable]
public class Gardge_GUI : MonoBehaviour {


	public GUIStyle leftStyle;
	public GUIStyle rigthStyle;
	public GUIStyle race;
	public GUIStyle back;
	public Texture redStyle;
	public Texture blueStyle;
	public Texture yellowStyle;
	public Texture whiteStyle;
	/// <summary>
	/// Indices 0–3 are body swatches and 4–7 are wheel swatches. Each index also selects the
	/// material in colors and is the value saved in PlayerPrefs.
	/// </summary>
	private Rect[] rects;
	public Texture blackWheel;
	public Texture blueWheel;

	public GameObject[] body;
	public GameObject[] wheel;
	private int selectedBodyIndex=0;
	private int selectedWheelIndex=4;

	public Texture selectTexture;
	public Texture selectWheelTexture;
	public Material[] colors;

	public float x;
	public float y;
	public GUIStyle emptyStyle;
	public Texture yellowWheel;
	public Texture redWheel;

	/// <summary>
	/// Screen size is read once in Start, so the OnGUI layout does not follow later resizes.
	/// </summary>
	private float SW;
	private float SH;
	public void Start () {
		SW=Screen.width;
		SH=Screen.height;
		rects = new Rect[8];
		// Width and height both use Screen.width, so every swatch is square.
		rects[0]= new Rect(Screen.width*0.01f,Screen.height*0.16f,Screen.width*0.1f,Screen.width*0.1f);
		rects[1] = new Rect(Screen.width*0.12f,Screen.height*0.08f,Screen.width*0.1f,Screen.width*0.1f);
		rects[2] = new Rect(Screen.width*0.25f,Screen.height*0.03f,Screen.width*0.1f,Screen.width*0.1f);
		rects[3] = new Rect(Screen.width*0.38f,Screen.height*0,Screen.width*0.1f,Screen.width*0.1f);

		rects[4] = new Rect(Screen.width*0.88f,Screen.height*0.16f,Screen.width*0.1f,Screen.width*0.1f);
		rects[5] = new Rect(Screen.width*0.76f,Screen.height*0.08f,Screen.width*0.1f,Screen.width*0.1f);
		rects[6] = new Rect(Screen.width*0.64f,Screen.height*0.03f,Screen.width*0.1f,Screen.width*0.1f);
		rects[7] = new Rect(Screen.width*0.52f,Screen.height*0,Screen.width*0.1f,Screen.width*0.1f);

		// Restores the saved materials. colors needs at least eight entries, because wheel indices
		// run up to 7.
		for(var i=0;i<body.Length;i++)
			body[i].GetComponent<Renderer>().material = colors[PlayerPrefs.GetInt("selectedBody", 0)];

		for(var j=0;j<wheel.Length;j++)
			wheel[j].GetComponent<Renderer>().material = colors[PlayerPrefs.GetInt("selectedWheel", 4)];

	}

	public void setTexture()
	{
		GUI.DrawTexture(rects[0], redStyle);
		GUI.DrawTexture(rects[1], blueStyle);
		GUI.DrawTexture(rects[2], yellowStyle);
		GUI.DrawTexture(rects[3], whiteStyle);
		GUI.DrawTexture(rects[4], redWheel);
		GUI.DrawTexture(rects[5], blueWheel);
		GUI.DrawTexture(rects[6], yellowWheel);
		GUI.DrawTexture(rects[7], blackWheel);
	}
	public void setCarShape(int carIndex) {
		for(var i=0;i<body.Length;i++)
			body[i].GetComponent<Renderer>().material = colors[carIndex];

		PlayerPrefs.SetInt("selectedBody",carIndex);

	}
	public void setWheelShape(int wheelIndex) {
		for(var i=0;i<wheel.Length;i++)
			wheel[i].GetComponent<Renderer>().material = colors[wheelIndex];

		PlayerPrefs.SetInt("selectedWheel",wheelIndex);
	}
	/// <summary>
	/// Invisible buttons with emptyStyle sit over the swatch textures drawn by setTexture. The
	/// rects[4] branch does the same work as setWheelShape(4), written inline.
	/// </summary>
	public void setClick()
	{
		if(GUI.Button(rects[0],"",emptyStyle))
		{
			selectedBodyIndex=0;
			setCarShape(selectedBodyIndex);
		}
		if(GUI.Button(rects[1],"",emptyStyle))
		{
			selectedBodyIndex=1;
			setCarShape(selectedBodyIndex);
		}
		if(GUI.Button(rects[2],"",emptyStyle))
		{
			selectedBodyIndex=2;
			setCarShape(selectedBodyIndex);
		}
		if(GUI.Button(rects[3],"",emptyStyle))
		{
			selectedBodyIndex=3;
			setCarShape(selectedBodyIndex);
		}

		if(GUI.Button(rects[4],"",emptyStyle))
		{
			selectedWheelIndex=4;
			for(var i=0;i<wheel.Length;i++)
				wheel[i].GetComponent<Renderer>().material = colors[selectedWheelIndex];

			PlayerPrefs.SetInt("selectedWheel",selectedWheelIndex);

		}
		if(GUI.Button(rects[5],"",emptyStyle))
		{
			selectedWheelIndex=5;
			setWheelShape(selectedWheelIndex);
		}
		if(GUI.Button(rects[6],"",emptyStyle))
		{
			selectedWheelIndex=6;
			setWheelShape(selectedWheelIndex);
		}
		if(GUI.Button(rects[7],"",emptyStyle))
		{
			selectedWheelIndex=7;
			setWheelShape(selectedWheelIndex);
		}
	}
	public void OnGUI () {
		// Font size is 4% of the screen width; for example, 1280 pixels gives 51.
		leftStyle.fontSize=(int)(SW*0.04f);
		rigthStyle.fontSize=(int)(SW*0.04f);

		setTexture();
		setClick();
		GUI.Button(new Rect(0,SH*0.02f,SW*0.5f,SH*0.1f),"Car PAINT",leftStyle);
		GUI.Button(new Rect(SW*0.5f,SH*0.02f,SW*0.5f,SH*0.1f),"Car Wheel",rigthStyle);


		// Both markers read PlayerPrefs on every pass, so a click moves the highlight right away.
		// The saved index also picks the rect.
		GUI.DrawTexture(rects[ PlayerPrefs.GetInt("selectedBody", 0)], selectTexture);
		GUI.DrawTexture(rects[PlayerPrefs.GetInt("selectedWheel", 4)], selectWheelTexture);

		// Loads the PlayGame level, then calls AdManager.showAdMobAd.
		if(GUI.Button(new Rect(SW*0.7f,SH*0.4f+SH*0.3f,SW*0.24f,SH*0.12f),"",race))
		{
			Application.LoadLevel("PlayGame");
			AdManager.showAdMobAd();
		}
		if(GUI.Button(new Rect(SW*0.07f,SH*0.4f+SH*0.3f,SW*0.24f,SH*0.12f),"",back))
			Application.LoadLevel("Menu");
	}
}
