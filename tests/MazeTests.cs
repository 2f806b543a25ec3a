/*
 * Builds mazes for saved levels and checks them: the size, that a flood fill from cell (1, 1)
 * reaches the exit gap, the opening above the start and every crystal, and where the floor and the
 * finish area sit. It also checks which wall material each level gets and from which level spikes
 * appear.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MazeTests {
	[Theory]
	[InlineData(1, 12, 12)]
	[InlineData(10, 22, 20)]
	public void LevelGetsAMazeWithAPathCrystalsFloorAndFinishArea(int level, int width, int height) {
		// The saved Level is zero-based, so test level 1 is stored as 0.
		Play.Start(("Level", level - 1));
		Assert.Equal((width, height), (Creator.width, Creator.height));

		// Open cells reached from (1, 1): the start opening, the exit gap and the three crystals among them.
		var reached = new HashSet<(int, int)> { (1, 1) };
		var open = new Queue<(int i, int j)>(reached);
		while (open.Count > 0) {
			var (i, j) = open.Dequeue();
			foreach (var (a, b) in new[] { (i + 1, j), (i - 1, j), (i, j + 1), (i, j - 1) }) {
				// The bounds include width and height because the maze array runs from 0 to width
				// and from 0 to height. A value of 1 blocks the fill. Add returns false for a cell
				// already reached, so each cell is queued once.
				if (a >= 0 && b >= 0 && a <= width && b <= height && Creator.maze[a, b] != 1 && reached.Add((a, b))) {
					open.Enqueue((a, b));
				}
			}
		}
		Assert.Contains((width - 1, height), reached);
		// Turns a world position back into a cell by subtracting 1200 and 900 and dividing by 3.
		// This truncates, while Play.OnFreeCell rounds.
		var crystals = Engine.objects.Where(o => o.name == "cristal(Clone)").Select(o => ((int)(o.transform.position.x - 1200) / 3, (int)(o.transform.position.z - 900) / 3)).ToList();
		Assert.Equal(3, crystals.Distinct().Count());
		Assert.All(crystals, c => Assert.Contains(c, reached));
		Assert.Contains((1, 0), reached);

		Transform floor = GameObject.Find("pol").transform;
		// For level 1 (12 by 12), the floor centre is (1218, 918) and its scale is 39.
		Assert.Equal((1200 + width * 1.5f, 900 + height * 1.5f, (width + 1) * 3f), (floor.position.x, floor.position.z, floor.localScale.x));
		Assert.Equal(((width - 1) * 3 + 1200f, height * 3 + 906.2f), (GameObject.Find("finarea").transform.position.x, GameObject.Find("finarea").transform.position.z));
	}

	[Fact]
	public void WallMaterialFollowsTheLevel() {
		var expected = new Dictionary<int, string> { [3] = "stenav1", [4] = "stenav2", [10] = "stenav3", [14] = "stenav4", [15] = "stenav1", [31] = "stenav2", [34] = "stenav3" };
		foreach (var (level, material) in expected) {
			Play.Start(("Level", level - 1));
			Assert.Equal(material, GameObject.Find("stena").renderer.material.name);
		}
	}

	[Fact]
	public void SpikesComeFromLevelFour() {
		// Saved 2 is level three and saved 35 is level thirty-six.
		Play.Start(("Level", 2));
		Assert.DoesNotContain(Engine.objects, o => o.name == "shupu(Clone)");
		Play.Start(("Level", 35));
		Assert.Contains(Engine.objects, o => o.name == "shupu(Clone)");
	}
}
