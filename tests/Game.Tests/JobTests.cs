// One test for each job of the game (../shared/jobs.md), through the scenes as the game joins them.
using UnityEngine;
using Xunit;

public class JobTests : GameTest
{
	[Fact]
	public void WorldSelectShowsUnlockedStarsLockedRequirementsAndTotal()
	{
		Load("WorldSelect");

		GameObject world1 = Find("World_1"), world2 = Find("World_2");
		Assert.Equal("0 / 60", Text(world1, 0));
		Assert.True(Shown(world1, "Unlocked"));
		Assert.Equal("World 1 & 35", Text(world2, 0));
		Assert.True(Shown(world2, "Locked"));
		Assert.Equal("World 4 & 185", Text(Find("World_5"), 0));
		Assert.Equal("0", Get<TextMesh>("TotalStars").text);
		Assert.Equal("1,0,0,0,0", PlayerPrefs.GetString("Worlds"));
	}
}
