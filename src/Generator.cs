using UnityEngine;

/// <summary>
/// Draws the size and place of each new room from a seeded source, so a checkpoint can replay the
/// level.
/// </summary>
public class Generator {
	[System.Serializable]
	public class Settings {
		public int		playerSpeed			= 20;
		/// <summary>Chance that a room is square, else oblong.</summary>
		public float	roomChance			= 0.9f;
		/// <summary>Min and max side of a room.</summary>
		public Vector2	roomSize			= new Vector2(30, 40);
		/// <summary>Min and max of the crossing where two rooms overlap.</summary>
		public Vector2	crossX				= new Vector2(6, 14);
		public float	slowPUDropChance	= 0.1f;
		public int		scorePUCount;
		public bool		changeDirection;

		public Settings(){
		}

		public Settings(Settings s){
			playerSpeed			= s.playerSpeed;
			roomChance			= s.roomChance;
			roomSize			= s.roomSize;
			crossX				= s.crossX;
			slowPUDropChance	= s.slowPUDropChance;
			scorePUCount		= s.scorePUCount;
			changeDirection		= s.changeDirection;
		}
	}

	public	RandomPath	sRandom;
	// The caller's own settings, so its changes reach the rooms still to come.
	private	Settings	m_settings;

	public Generator(int seed, Settings settings){
		m_settings = settings;
		sRandom = new RandomPath(seed);
	}

	public Vector2 GetSize(){
		float side = sRandom.Range(m_settings.roomSize);
		if(sRandom.Gate(m_settings.roomChance))
			return new Vector2(side, side);
		return new Vector2(side, sRandom.Range(m_settings.roomSize));
	}

	/// <summary>
	/// Centre of the next room, up-left (or up-right) of last, their corners overlapping by a
	/// crossing of ox by oy.
	/// </summary>
	public Vector3 GetPosition(Vector2 size, Transform last){
		Vector3 lastSize = last.localScale;
		float ox = sRandom.Range(m_settings.crossX);
		float oy = sRandom.Range(m_settings.crossX);
		float x = (lastSize.x + size.x) / 2f - ox;
		if(!(m_settings.changeDirection && sRandom.Gate(0.5f)))
			x = -x;
		return last.position + new Vector3(x, (lastSize.y + size.y) / 2f - oy, 0);
	}
}
