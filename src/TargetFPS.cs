/*
 * Applies FPS as the app's target frame rate once, on Awake.
 */
using UnityEngine;

public class TargetFPS : MonoBehaviour
{
	[Range(30, 60)]
	public int FPS = 60;

	void Awake()
	{
		Application.targetFrameRate = FPS;
	}
}
