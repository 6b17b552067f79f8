using UnityEngine;

//FI Scale the immediate mode GUI independently of the resolution //--------------------------------------------
public class GUI2 : GUI
{
	/// <summary>Scales the GUI so the UI elements are in the same position independently of the screen resolution</summary>
	/// <param name="sizeHeight">the height of the screen to use as a reference. 500 is standard</param>
	public static void ScaleGUI(float sizeHeight = 500)
	{
		// Keeps the aspect ratio: width of the reference space at a sizeHeight-high virtual
		// screen.
		float width = Screen.width * sizeHeight / Screen.height;
		
		// With the same aspect, both scale factors equal Screen.height/sizeHeight, e.g. 1000/500 =
		// 2.
		Vector2 scale = new Vector2(Screen.width/width, Screen.height/sizeHeight);
		Matrix4x4 matrix = Matrix4x4.identity;
		matrix.SetTRS(Vector3.zero, Quaternion.identity, new Vector3(scale.x, scale.y, 1));
		GUI.matrix = matrix;
	}

	/// <summary>if we scaled the GUI, we need to reset it's matrix to the original when we don't need it anymore</summary>
	public static void ResetGUI()
	{
		GUI.matrix = Matrix4x4.identity;
	}
}
