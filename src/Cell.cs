using UnityEngine;

/// <summary>
/// A room of the path: places its pickups when registered and cycles the path when the player
/// first enters it.
/// </summary>
public class Cell : MonoBehaviour {
	public static event System.Action OnCycle;
	private static int s_index;

	public int roomID;
	public int rCalls;
	public bool visited;
	public Generator.Settings cellSetting;

	public GameObject scorePU;
	public GameObject scoreEvasivePU;
	public GameObject checkPointPU;
	public GameObject timeSlowPU;

	public static void ResetIndex(){
		s_index = 0;
	}

	public void RegisterCell(int lvl, int calls, Generator.Settings settings){
		// Copied first, so a checkpoint replays this room from the settings it was made with.
		cellSetting = new Generator.Settings(settings);
		if(lvl > 0){
			roomID = lvl;
			s_index = lvl + 1;
		}else{
			roomID = s_index++;
		}
		rCalls = calls;

		settings.scorePUCount++;
		AddPickup(settings.scorePUCount == 5 ? scoreEvasivePU : scorePU, transform.position);
		if(roomID > 0 && roomID % 10 == 0)
			AddPickup(checkPointPU, transform.position);

		RandomPath random = GameManager.Instance.GetComponent<Level>().levelGenerator.sRandom;
		if(random.Gate(settings.slowPUDropChance))
			AddPickup(timeSlowPU, transform.TransformPoint(new Vector3(random.Range(-0.5f, 0.5f), random.Range(-0.5f, 0.5f), 0)));
	}

	/// <summary>
	/// Parented after it is placed, so the pickup keeps its world scale whatever the room size.
	/// </summary>
	private void AddPickup(GameObject prefab, Vector3 position){
		GameObject pickup = Instantiate(prefab, position, Quaternion.identity) as GameObject;
		pickup.transform.parent = transform;
	}

	private void OnTriggerEnter2D(Collider2D other){
		if(other.CompareTag("Player") && !visited){
			visited = true;
			if(OnCycle != null)
				OnCycle();
		}
	}
}
