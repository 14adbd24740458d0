using UnityEngine;
using System.Collections.Generic;

public enum AndroidButton { ShotStandart, ShotFast, ShotLob, ShotHard, Pause };

/// <summary>
/// The on-screen joystick and shot buttons. Other code reads them through the indexer and the
/// AxisHorizontal/AxisVertical properties.
/// </summary>
public class AndroidButtons : MonoBehaviour {
	
	public GUITexture MovementBackground;
	public GUITexture MovementCenter;
	public Texture TextureMovementNormal;
	public Texture TextureMovementHover;
	public GUITexture ShotStandart;
	public GUITexture ShotFast;
	public GUITexture ShotLob;
	public GUITexture ShotHard;
	public GUITexture Pause;
	
	
	
	//lasttouchindex - в основном для передвижения, нужен для определения палца (из нескольких).
	//канкретно тот палец теперь отвечает за оину виртуальную кнопку. Mмногопоточность.
	private int lasttouchindex;		
	//Двигают ли джойстик?
	private bool moving;
	
	//Нажалась ли кнопка
	private Dictionary<AndroidButton, bool> button = new Dictionary<AndroidButton, bool>();
	
	//Соответствет виртуалькной кнопке текстура для её положения
	private Dictionary<AndroidButton, GUITexture> buttonTexture = new Dictionary<AndroidButton, GUITexture>();
	
	//Последние координаты джойстика
	private Vector2 lastPos = Vector2.zero;
	
	//Координаты передвижения 
	private Vector2 axisinfo = Vector2.zero;

	
	void Start () {

		// Add throws on a duplicate key. Until Start has run, the indexer throws because no keys
		// exist yet.
		buttonTexture.Add(AndroidButton.ShotStandart, ShotStandart);
		buttonTexture.Add(AndroidButton.ShotFast, ShotFast);
		buttonTexture.Add(AndroidButton.ShotLob, ShotLob);
		buttonTexture.Add(AndroidButton.ShotHard, ShotHard);
		buttonTexture.Add(AndroidButton.Pause, Pause);

		foreach(AndroidButton ab in buttonTexture.Keys)
		{
			button.Add(ab, false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Flags are cleared every frame, so they only reflect this frame's touches.
		foreach(KeyValuePair<AndroidButton, GUITexture> kvp in buttonTexture) {
			//Обнуление 
			button[kvp.Key] = false;
		}
		
		//Обнуление - проверка ошибок чуть позже.
		foreach(Touch touch in Input.touches)
		{
			foreach(KeyValuePair<AndroidButton, GUITexture> kvp in buttonTexture) {
				
				if(kvp.Value.HitTest(touch.position)) {
					// All five buttons count as down-only, so a flag is true only in the frame a
					// touch begins on it.
					if(DownOnlyEvent(kvp.Key))
					{
						// A later touch over the same button overwrites the flag set by an earlier
						// one.
						button[kvp.Key] = touch.phase == TouchPhase.Began;
					} else {
						button[kvp.Key] = true;
					}
				}
				
			}
		}
		//Проверка axisInfo
		if(moving) {
			
			//была oin кнопка - осталась, не была - могла появиться.
			if(Input.touches[lasttouchindex].phase == TouchPhase.Ended || Input.touches[lasttouchindex].phase == TouchPhase.Canceled)
			{
				// When the tracked finger lifts or is cancelled, the knob snaps back to the background
				// centre and the axes read zero.
				moving = false;
				axisinfo = Vector2.zero;
				
				MovementCenter.texture = TextureMovementNormal;
				MovementCenter.transform.position = MovementBackground.transform.position;
				MovementCenter.transform.Translate(0, 0, +0.1f);
			} else {
				// The offset from where the touch began, as a fraction of the screen. For example,
				// 120 pixels on a 1200-pixel-wide screen gives 0.1.
				axisinfo = Input.touches[lasttouchindex].position - lastPos;
				axisinfo.x /= Screen.width;
				axisinfo.y /= Screen.height;
				
				// The knob is clamped to half the background's x scale, its radius.
				float distance = Mathf.Min(MovementBackground.transform.localScale.x*0.5f, axisinfo.magnitude); //раиус большого фона кнопки
				MovementCenter.transform.position = MovementBackground.transform.position + (Vector3)(axisinfo.normalized * distance);
				// Dividing by the radius gives an axis length from 0 to 1. For example, scale 0.2
				// with offset 0.05 gives 0.5.
				axisinfo = axisinfo.normalized * distance * 2f / MovementBackground.transform.localScale.x;
				// The small z offset keeps the knob drawn in front of the background.
				MovementCenter.transform.Translate(0, 0, +0.1f);
				
				// Shifts the index as touches before it end, are cancelled or begin, so it keeps
				// pointing at the same finger.
				for(int i=0; i<Input.touchCount; i++)
				 {
					Touch t = Input.touches[i];
					if((t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) && i<lasttouchindex) lasttouchindex--;
					if(t.phase == TouchPhase.Began && i<lasttouchindex) lasttouchindex++;
				}
			}
			
		} else {
			
			for(int i=0; i<Input.touchCount; i++)
			{
				Touch t = Input.touches[i];
				// Only a touch that begins on the background captures the joystick, and the first
				// such touch wins.
				if(t.phase == TouchPhase.Began && MovementBackground.HitTest(t.position))
				{
					lastPos = t.position;
					lasttouchindex = i;
					moving = true;
					MovementCenter.texture = TextureMovementHover;
					break;
				}
			}
		}
	}
	
	bool DownOnlyEvent(AndroidButton ab)
	{
		return(ab == AndroidButton.ShotFast || ab == AndroidButton.ShotHard || ab == AndroidButton.ShotLob || ab == AndroidButton.ShotStandart || ab == AndroidButton.Pause);
	}
	
	public bool this[AndroidButton ab]
  	{		
		get {return button[ab];}		
		private set {button[ab] = value;}
	}
	
	public float AxisHorizontal { get { return axisinfo.x; } }
	public float AxisVertical { get { return axisinfo.y; } }
	
}
