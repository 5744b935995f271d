/*
 * Converts points between screen and world space through the camera named in cameraName, or the
 * main camera when none has that name, and derives the world-space edges and size of the screen
 * from those conversions. Each call scans every camera again.
 */
using UnityEngine;

public static class PNGetScreen {
	// Put your camera's name here:
    private static string cameraName = "GUI Camera";

    public static Vector3 ScreenToWorldPoint (Vector3 point) {
        Camera resultCamera = Camera.main;
        // If several cameras share the name, the last one in allCameras wins, because the loop
        // keeps overwriting.
        for(int i = 0; i < Camera.allCamerasCount; i++) {
            if(Camera.allCameras[i].name == cameraName) {
                resultCamera = Camera.allCameras[i];
            }
        }
        return resultCamera.ScreenToWorldPoint(point);
    }

    /// <summary>
    /// The Vector3 result is narrowed to a Vector2, so its z is dropped.
    /// </summary>
    public static Vector2 WorldToScreenPoint (Vector3 point) {
        Camera resultCamera = Camera.main;
        for(int i = 0; i < Camera.allCamerasCount; i++) {
            if(Camera.allCameras[i].name == cameraName) {
                resultCamera = Camera.allCameras[i];
            }
        }
        return resultCamera.WorldToScreenPoint(point);
    }

	static public float left
	{
		get
		{
			return ScreenToWorldPoint(new Vector3(0.0f, 0.0f, 0)).x;
		}
	}
	static public float right
	{
		get
		{
			// Unity's screen origin is the bottom-left corner, so right and top both convert the
			// top-right corner.
			return ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).x;
		}
	}
	static public float bottom
	{
		get
		{
			return ScreenToWorldPoint(new Vector3(0.0f, 0.0f, 0)).y;
		}
	}
    static public float top
    {
        get
        {
            return ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).y;
        }
    }
    static public float width
    {
        get
        {
            // For example, a left of -5 and a right of 5 give a width of 10.
            return right - left;
        }
    }
    static public float height
    {
        get
        {
            return top - bottom;
        }
    }
}
