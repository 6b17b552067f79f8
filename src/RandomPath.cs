using UnityEngine;

/// <summary>
/// Seeded random source that counts draws so a sequence can be resumed.
/// </summary>
public class RandomPath
{
	public int calls;
	
	System.Random m_sRandom;
	int m_randomSeed = -1;

	public RandomPath(int seed)
	{
		m_sRandom = new System.Random(seed);
		m_randomSeed = seed;
		// Restores the draw count from checkpoint data, but the generator itself is not advanced
		// here.
		if(CheckPointPU.data != null) calls = CheckPointPU.data.rCalls;
	}

	public RandomPath(RandomPath r)
	{
		calls = r.calls;
		m_randomSeed = r.m_randomSeed;
		// Restarts from the seed without replaying the draws, so it only matches r after
		// RunSeed(calls).
		m_sRandom = new System.Random(m_randomSeed);
	}

	//FI Random.value replacement because this random will allow seed.
	public float value
	{
		get
		{	
			calls ++;
			return (float)m_sRandom.NextDouble();
		}
	}

	//FI Random.Range replacement because this random will allow seed.
	public float Range(float a, float b)
	{
		calls ++;
		
		float max = b;
		float min = a;

		if(a > b)
		{
			max = a;
			min = b;
		}

		// The result lies between a and b in either order.
		return (float)m_sRandom.NextDouble() * (max - min) + min;
	}
	
	//FI Same as Range function but will take a Vector2 containing min and max values as parameter
	public float Range(Vector2 range)
	{
		return Range(range.x, range.y);
	}
	
	//FI Returns a boolean depending on the percent value passed as a parameter //--------------------------------------------
	public bool Gate(float value)
	{
		calls ++;
		// value is a probability from 0 to 1; 1 always passes, a negative value never does.
		return m_sRandom.NextDouble() <= value;
	}

	public void RunSeed(int c)
	{
		// Discards c draws without counting them, to realign with a saved count.
		for(int i = c; i > 0; i--)
		{
			m_sRandom.NextDouble();
		}
	}
}
