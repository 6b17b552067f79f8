using UnityEngine;
using System;
using System.Collections;

/// <summary>A Singleton class to handle common tasks of the app, for example: scenes management</summary>
public class CommonApp : MonoBehaviour
{
	/// <summary>name of all the existing scenes</summary>
	public enum Scenes
	{
		/// <summary>
		/// Other is -1 so the named scenes keep the build-style indices 0 to 3; only the names are
		/// used for loading.
		/// </summary>
		Other = -1,
		StartUp,
		MainMenu,
		MiniGame,
		EndGameMenu,
	}
	
	// once the instance has been destroyed, no new one will be created
	private static bool isQuitting = false;

	// unique instance, Singleton
	private static CommonApp _instance;
	public static CommonApp Instance
	{
		get
		{
			// Lazily creates a persistent host object on first access, except after shutdown, when
			// this returns null.
			if (_instance == null) 
				CreateInstance();
			return _instance;
		}
	}

	/// <summary>Will be called just after Awake method, we just need to store the single reference instance</summary>
	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			// A second copy in a scene destroys its whole GameObject so only the first instance
			// survives.
			DestroyObject(gameObject);
		} 
	}

	public Action<Scenes> onSceneLoaded;
	void OnLevelWasLoaded()
	{
		if(onSceneLoaded != null)
		{
			string level = Application.loadedLevelName;
			
			// Scene names must match the enum names exactly; Other and StartUp never raise
			// onSceneLoaded from here.
			if(level.Equals(Scenes.MainMenu.ToString()))
			{
				SceneLoaded(Scenes.MainMenu);
			}
			else if(level.Equals(Scenes.MiniGame.ToString()))
			{
				SceneLoaded(Scenes.MiniGame);
			}else if(level.Equals(Scenes.EndGameMenu.ToString()))
			{
				SceneLoaded(Scenes.EndGameMenu);
			}
		}
	}

	
	/// <summary>We will flag that this instance ir being destroyed, so anyone attempting to acces this instance will get a null</summary>
	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
			// Set only when the live instance dies, so later Instance reads during quit return
			// null instead of spawning a new object.
			isQuitting = true;
		}
	}

	/// <summary>Instantiate the only instance of this class on the scene</summary>
	private static void CreateInstance()
	{
		if (isQuitting) return;

		// Create the manager object
		var obj = new GameObject("CommonPersistentGameObject");
		_instance = obj.AddComponent<CommonApp>();

		// Make instance persistent
		DontDestroyOnLoad(obj);
	}
	
	//FI Define if the app is on debug mode. //--------------------------------------------
	public static bool isDebugEnabled
	{
		get
		{
			return Debug.isDebugBuild;
		}
	}

	/// <summary>
	/// Parents a prefab copy and restores the prefab's local transform, layer and tag, which
	/// reparenting would otherwise offset.
	/// </summary>
	public static GameObject CreateObject(GameObject parent, GameObject prefab)
	{
		GameObject go = Instantiate(prefab) as GameObject;
		Transform t = go.transform;
		Transform prefabT = prefab.transform;
		
		t.parent = parent.transform;
		t.localPosition = prefabT.localPosition;
		t.localScale = prefabT.localScale;
		t.localRotation = prefabT.localRotation;
		go.layer = prefab.layer;
		go.tag = prefab.tag;
		
		return go;
	}

	public static void SceneLoaded(Scenes scene)
	{
		if(Instance.onSceneLoaded != null)
		{
			Instance.onSceneLoaded(scene);
		}
	}

	public static void LoadScene(Scenes scene, bool async, bool additive = false)
	{
		if(async)
		{
			Instance.StartCoroutine(Instance.LoadSceneAsync(scene, additive));
		}else
		{
			// Additive loads raise SceneLoaded directly because OnLevelWasLoaded is not relied on
			// for them; single loads report through OnLevelWasLoaded.
			if(additive)
			{
				Application.LoadLevelAdditive(scene.ToString());
				SceneLoaded(scene);
			}else
			{
				Application.LoadLevel(scene.ToString());
			}
		}
	}

	// Loads the scene asynchronously
	private IEnumerator LoadSceneAsync(Scenes scene, bool additive = false)
	{
		if(additive)
			yield return Application.LoadLevelAdditiveAsync(scene.ToString());
		else
			yield return Application.LoadLevelAsync(scene.ToString());

		if(additive)
			SceneLoaded(scene);
	}
	
	/// <summary>Returns a method which we can call later to activate the preloaded scene</summary>
	/// <returns>The scene Async preloading.</returns>
	/// <param name="scene">Scene.</param>
	public static Action LoadSceneAsyncPreloading(Scenes scene, bool additive = false)
	{
		AsyncOperation op;

		if(additive)
			op = Application.LoadLevelAdditiveAsync(scene.ToString());
		else
			op = Application.LoadLevelAsync(scene.ToString());

		// Holds the loaded scene inactive until the returned action runs; calling it twice raises
		// SceneLoaded twice for additive scenes.
		op.allowSceneActivation = false;
		return () => {

			op.allowSceneActivation = true;

			if(additive)
				SceneLoaded(scene);

		};
	}
}
