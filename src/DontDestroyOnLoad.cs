using UnityEngine;

/// <summary>Simple class to set a gameObject to don't destroy on load</summary>
public class DontDestroyOnLoad : MonoBehaviour {
	void Awake()
	{
		// Keeps this whole GameObject across scene loads.
		DontDestroyOnLoad(gameObject);
	}
}
