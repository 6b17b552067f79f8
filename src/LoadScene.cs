using UnityEngine;
using System.Collections;

/// <summary>
/// Ease way to load a scene.
/// </summary>
public class LoadScene : MonoBehaviour 
{
	/// <summary>activate it to load it when it's created, don't wait until Start function</summary>
	public bool loadOnAwake = false;

	/// <summary>whether we want to load it async or not. It's safer if we don't need to wait until it's loaded</summary>
	public bool loadAsync = false;

	/// <summary>Make this scene additive to the previous one.</summary>
	public bool loadAdditive = false;
	
	/// <summary>If greater than 0, the scene will be loaded after these seconds</summary>
	public float loadAfter = 0;

	/// <summary>Scene to transition to.</summary>
	public CommonApp.Scenes sceneToLoad = CommonApp.Scenes.StartUp;

	/// <summary>
	/// Loading in Awake starts the transition before any Start in the scene runs.
	/// </summary>
	void Awake()
	{
		if(loadOnAwake)
			LoadTheScene();
	}
		
	// Use this for initialization
	void Start () 
	{
		if(!loadOnAwake)
		{
			// A zero or negative delay loads at once.
			if(loadAfter > 0)
				StartCoroutine(LoadSceneLater());
			else
				LoadTheScene();
		}
	}
	
    /// <summary>
	/// It'll load a scene based on configuration
	/// </summary>
	void LoadTheScene()
	{
		CommonApp.LoadScene(sceneToLoad, loadAsync, loadAdditive);	
	}

	IEnumerator LoadSceneLater()
	{
		yield return new WaitForSeconds(loadAfter);
		LoadTheScene();
	}
}
