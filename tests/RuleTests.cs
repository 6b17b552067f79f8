/*
 * Tests three pieces directly: a level's difficulty settings after one world step, RandomPath's
 * count of draws and how a copy catches up, and TinyXmlReader's walk through tags. Only the
 * settings test needs a running game through Game.Play; the other two build their objects on their
 * own.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests {
	[Fact]
	public void RoomsGetHarderInStepsUntilTheirLimits(){
		Level level = Game.Play();
		// Speed starts one under 40 and room chance just above 0.69. After one World.Step they
		// read exactly 40 and 0.69, and the other settings hold the values asserted below.
		level.settings.playerSpeed = 39;
		level.settings.roomChance = 0.71f;
		World.Step();
		Assert.Equal(40, level.settings.playerSpeed);
		Assert.Equal(0.69f, level.settings.roomChance, 4);
		Assert.Equal(new Vector2(31, 41), level.settings.roomSize);
		Assert.Equal(new Vector2(6, 14), level.settings.crossX);
		Assert.Equal(0.1f, level.settings.slowPUDropChance);
		Assert.Equal(1, level.settings.scorePUCount);
	}

	[Fact]
	public void RandomPathCountsDrawsAndACopyRealignsAfterRunSeed(){
		// Clears any checkpoint data left from an earlier test, as Game.Load does.
		CheckPointPU.data = null;
		RandomPath random = new RandomPath(7);
		Assert.InRange(random.Range(5, 1), 1, 5);
		Assert.InRange(random.Range(new Vector2(1, 5)), 1, 5);
		Assert.True(random.Gate(1));
		Assert.False(random.Gate(-1));
		// Four calls, two Range and two Gate, give 4, so Gate counts as a draw whether it passes
		// or fails.
		Assert.Equal(4, random.calls);
		RandomPath copy = new RandomPath(random);
		// The copy replays its 4 counted draws from the seed and must end on the same value as the
		// original.
		copy.RunSeed(copy.calls);
		Assert.Equal(random.value, copy.value);
	}

	[Fact]
	public void XmlReaderReadsTagsAndContentAndStopsAtTheEndingTag(){
		TinyXmlReader reader = new TinyXmlReader("<Texts><Yes lang=\"en\"> Yes </Yes><No>No</No></Texts><After/>");
		Assert.True(reader.Read());
		Assert.Equal("Texts", reader.tagName);
		Assert.True(reader.Read("Texts"));
		Assert.Equal("Yes", reader.tagName);
		// The spaces around " Yes " are trimmed from the content.
		Assert.Equal("Yes", reader.content);
		Assert.True(reader.Read("Texts"));
		Assert.False(reader.isOpeningTag);
		Assert.True(reader.Read("Texts"));
		Assert.Equal("No", reader.content);
		Assert.True(reader.Read("Texts"));
		// Read("Texts") stops at </Texts> and returns false, so <After/> is never reached.
		Assert.False(reader.Read("Texts"));
	}
}
