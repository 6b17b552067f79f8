/*
 * Builds the playfield as a chain of cell rooms. Start seeds a Generator, either fresh or from
 * CheckPointPU.data, and creates the first cells. After that, each Cell.OnCycle event removes the
 * oldest cell if it is off screen and adds a new one next to the last cell. Each added cell's room
 * ID feeds SettingsUpdate, which raises the difficulty in the shared settings used by later cells
 * and by the player's speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level : MonoBehaviour{
	/// <summary>
	/// Static so that CheckPoint can copy it; it stays -1 until Start assigns a seed.
	/// </summary>
	public	static 			int						randomSeed = -1;
	private	const				int						START_SPEED	= 5;
	public					Generator 				levelGenerator;
	public 					Generator.Settings		settings;
	public					GameObject				cellPrefab;
	private					GameObject				m_levelObject;
	private					GameObject				m_player;
	private					PlayerControl			m_playerC;
	private					List <GameObject>		m_cellList = new List<GameObject>();

	private void Awake(){
		m_player = GameObject.FindWithTag("Player");
		if(m_player != null){
			m_playerC = m_player.GetComponent<PlayerControl>();
		}
	}

	void Start(){
		m_cellList.Clear();
		//Create level object
		m_levelObject = new GameObject("Level");
		m_levelObject.transform.position = Vector3.zero;
		// Takes a new seed from the tick count; GenerateSavedLevel replaces it with the saved
		// seed.
		randomSeed = System.Environment.TickCount;

        if (CheckPointPU.data != null)
		{
			GenerateSavedLevel();
		}
		else
		{
			GenerateLevel();
		}

		Time.timeScale = 1f;

	}

	void OnEnable(){
		Cell.OnCycle += RemoveOldCell;
	}

	void OnDisable(){
		Cell.OnCycle -= RemoveOldCell;
		Cell.ResetIndex();
		Score.bestScoreShown=false;
	}

	//Eliminates old cell and generata a new cell
	void RemoveOldCell(){
		if( m_levelObject != null && m_levelObject.activeSelf){
			// Only the oldest cell is checked and at most one is removed per event. If that cell
			// is still visible, the list grows by one.
			if(!m_cellList[0].renderer.isVisible){
				Destroy(m_cellList[0]);
				m_cellList.RemoveAt(0);
			}
			GenerateNewCell();
		}
	}

	private void GenerateSavedLevel()
    {
		randomSeed = CheckPointPU.data.cPrandomSeed;
        settings = CheckPointPU.data.cellSetting;
		levelGenerator = new Generator(randomSeed, settings);
		// Must run after the Generator is built and before any GenerateNewCell call, so that later
		// draws follow the saved call count rCalls.
		levelGenerator.sRandom.RunSeed(CheckPointPU.data.rCalls);
        DataManager.m_score = CheckPointPU.data.m_score;
        m_player.transform.position = CheckPointPU.data.cPposition;
        m_player.transform.rotation = CheckPointPU.data.cProtation;
        if (m_playerC != null)
        {
            // Ramps up from START_SPEED (5) to the saved speed, not from the player's current
            // speed.
            StartCoroutine(m_playerC.SetSpeed(settings.playerSpeed,START_SPEED));
        }
        // Rebuilds the checkpoint cell first, with its saved size, position and room ID, so the
        // new cells attach after it.
        AddCell( CheckPointPU.data.cellSize , CheckPointPU.data.cellPosition, CheckPointPU.data.cPlevel);
        for (int i = 0; i < 10; i++) {
            GenerateNewCell();
        }
        // Marks cells as visited in list order, stopping at the first cell whose position equals
        // cPcell; at most the first ten of the eleven cells are checked.
        for (int i = 0; i < 10; i++) {
            if (CheckPointPU.data.cPcell == m_cellList[i].transform.position)
                break;
            Cell c = m_cellList[i].GetComponent<Cell>();
            c.visited = true;
         
        }
    }

	private void GenerateLevel(){
        DataManager.m_score = 0;
        levelGenerator = new Generator(randomSeed, settings);
        // Starts the chain with a 50x50 room at the origin and a 30x30 room at (-30, 30), then
        // adds ten generated cells.
        AddCell(new Vector2(50, 50), Vector3.zero, 0);
        AddCell(new Vector2(30, 30), new Vector3(-30, 30), 0);
        for (int i = 0; i < 10; i++)
        {
            GenerateNewCell();
        }
	}

	private void GenerateNewCell(){
		Vector2 	size 		= levelGenerator.GetSize();
		// Each new cell is placed relative to the last cell in the list, so the list must not be
		// empty here.
		Vector3 	position	= levelGenerator.GetPosition(size,m_cellList[m_cellList.Count-1].transform);
		AddCell(size,position);


	}

	private void AddCell(Vector2 size, Vector3 position, int lvl = 0){
		//Create room from the cell object
		m_cellList.Add (Instantiate(cellPrefab) as GameObject);
		m_cellList[m_cellList.Count-1].transform.parent 	 = m_levelObject.transform;
		m_cellList[m_cellList.Count-1].transform.position 	 = position;
		m_cellList[m_cellList.Count-1].transform.localScale = new Vector3(size.x,size.y,1);
		//Reister the new cell at the generator, it will handle all the cell creation
		Cell cell = m_cellList[m_cellList.Count-1].GetComponent<Cell>();
		// The cell is given its level, the generator's current random call count and the shared
		// settings.
		cell.RegisterCell(lvl, levelGenerator.sRandom.calls, settings);

		// Reads roomID only after RegisterCell, because that is where the cell receives it.
		SettingsUpdate(cell.roomID);
	}

	private void SettingsUpdate(int lvl){
		// Room 0 is skipped because 0 would pass every modulo test below.
		if(lvl < 1)
			return;
		if(settings.playerSpeed < 40){
			// Every third room adds one to the speed while it is below 40. For example, room 30 at
			// speed 39 raises it to 40, blended by the player over two seconds.
			if(lvl%3 == 0){
				settings.playerSpeed ++;
				if(m_playerC != null){
					StartCoroutine(m_playerC.SetSpeed(settings.playerSpeed));
				}
			}
		}

		if(lvl % 5 == 0)
			settings.scorePUCount = 0;

		if(lvl % 20 == 0)
			settings.changeDirection = true;

		// roomChance drops by 0.02 every fifth room while it is above 0.7. slowPUDropChance rises
		// by 0.1 every 25th room while it is at most 0.7, so 0.7 can become 0.8.
		SetSettingsProperty(ref settings.roomChance,(settings.roomChance>0.7f), -0.02f,lvl,5);
		SetSettingsProperty(ref settings.slowPUDropChance,(settings.slowPUDropChance <=0.7f), 0.1f,lvl,25);

		SetSettingsProperty(ref settings.roomSize.x	,(settings.roomSize.x < 45f), 1,lvl,10);
		SetSettingsProperty(ref settings.roomSize.y	,(settings.roomSize.y < 55f), 1,lvl,10);

		SetSettingsProperty(ref settings.crossX.x,(settings.crossX.x > 3), -1,lvl,15);
		SetSettingsProperty(ref settings.crossX.y,(settings.crossX.y > 10), -1,lvl,15);
		
	}

	/// <summary>
	/// Adds value only when gate is true and lvl is a multiple of onLevel; for example, lvl 10 with
	/// onLevel 5 adds it, and lvl 12 does not.
	/// </summary>
	private void SetSettingsProperty(ref float property, bool gate, float value, int lvl, int onLevel){
		if(gate && lvl%onLevel == 0)
			property += value;
	}
}
