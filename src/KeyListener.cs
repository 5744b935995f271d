using System;
using UnityEngine;

/// <summary>
/// Raises OnKeyPressed for each key that went down this frame.
/// </summary>
public class KeyListener : MonoBehaviour
{
	public static event Action<KeyCode> OnKeyPressed;

	static readonly KeyCode[] keys = (KeyCode[])Enum.GetValues(typeof(KeyCode));

	void Update()
	{
		foreach (KeyCode key in keys)
		{
			if (Input.GetKeyDown(key) && OnKeyPressed != null)
				OnKeyPressed(key);
		}
	}
}
