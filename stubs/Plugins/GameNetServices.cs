// Stand-in for the game network's leaderboard and achievements: prints what would be reported.
using System;

public class GameNetServices {
	private static GameNetServices s_instance;

	private int m_slowPUs;

	public static GameNetServices Instance {
		get {
			if(s_instance == null)
				s_instance = new GameNetServices();
			return s_instance;
		}
	}

	public void RegisterScoreUpdate(){
		Console.WriteLine("Leaderboard: score " + DataManager.m_score);
	}

	public void RegisterSlowPU(){
		m_slowPUs++;
		Console.WriteLine("Slow pickups: " + m_slowPUs);
	}
}
