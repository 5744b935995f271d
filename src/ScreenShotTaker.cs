/*
 * Persists across scene loads and, when KeyListener reports F12, saves a screenshot named from the
 * current hour, minute and second, scaled by ScreenshotSize.
 */
using UnityEngine;

public class ScreenShotTaker : MonoBehaviour {
	[Header("Use F12 to save screenshot in Assets folder")]
	public int ScreenshotSize = 2;
	public const KeyCode CaptureButton = KeyCode.F12;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void Start () {
	}

	void OnEnable()
	{
		KeyListener.OnKeyPressed += TakeScreenShot;
	}
	
	void OnDisable()
	{
		KeyListener.OnKeyPressed -= TakeScreenShot;
	}
	
	public void TakeScreenShot(KeyCode key)
	{
		if(key == CaptureButton)
		{
			print("Screenshot taken");
			// Two captures in the same second get the same name.
			Application.CaptureScreenshot( "Sccreenshot_" + System.DateTime.Now.Hour + "-" + System.DateTime.Now.Minute + "-" + System.DateTime.Now.Second + ".png", ScreenshotSize );
		}
	}

}
