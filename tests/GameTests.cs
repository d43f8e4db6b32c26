/*
 * Drives the game through GameScene and checks its rules. PathRules fills Matrix.Grid by hand and
 * calls checkCondition directly. The other tests save a level and a score to PlayerPrefs, open the
 * scene, and then click cells, wait and press buttons, reading Matrix.Grid, ControlClick's static
 * fields and the labels. Pair finds a joinable pair for them. All of this is static state shared
 * between tests, so test parallelization is switched off.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Neither -1 nor 7, so a blocked cell is not empty and matches no end.
	/// </summary>
	const int blocked = 99;

	/// <summary>
	/// A board of blocked cells, with the given cells empty and tile 7 on the two ends.
	/// </summary>
	static List<Vector2> Path (int i1, int j1, int i2, int j2, params (int, int)[] empty)
	{
		Matrix.Grid = new int[Matrix.row, Matrix.col];
		for (int i = 0; i < Matrix.row; i++)
			for (int j = 0; j < Matrix.col; j++)
				Matrix.Grid [i, j] = blocked;
		foreach ((int i, int j) in empty)
			Matrix.Grid [i, j] = -1;
		// Set after the empty cells, so the ends hold 7 even if they are listed as empty.
		Matrix.Grid [i1, j1] = Matrix.Grid [i2, j2] = 7;
		List<Vector2> line = new List<Vector2> ();
		// Returns the points of the path, or null when the tiles can't be joined.
		return ControlClick.checkCondition (i1, j1, i2, j2, line) ? line : null;
	}

	static (int, int)[] Cells (int row, int from, int to) => Enumerable.Range (from, to - from + 1).Select (j => (row, j)).ToArray ();

	[Fact]
	public void PathRules ()
	{
		// Straight along row 2: just the two ends.
		Assert.Equal (2, Path (2, 3, 2, 7, Cells (2, 4, 6)).Count);
		// One turn at (1,6): right along row 1, then down column 6.
		Assert.Equal (new[] { new Vector2 (1, 6), new Vector2 (1, 2), new Vector2 (4, 6) }, Path (1, 2, 4, 6, Cells (1, 3, 6).Append ((2, 6)).Append ((3, 6)).ToArray ()));
		// Along the outer edge: row 1 is blocked between the tiles, the path runs on row -1.
		Assert.Contains (new Vector2 (-1, 7), Path (1, 3, 1, 7, (0, 3), (0, 7)));
		// Two turns through row 2, above both tiles; the two corners come first, then the ends.
		Assert.Equal (new[] { new Vector2 (2, 3), new Vector2 (2, 7), new Vector2 (3, 3), new Vector2 (3, 7) }, Path (3, 3, 3, 7, Cells (2, 3, 7)));
		// Two turns: down to row 2, right to column 6, then down to row 4.
		Assert.Equal (new[] { new Vector2 (2, 2), new Vector2 (2, 6), new Vector2 (1, 2), new Vector2 (4, 6) }, Path (1, 2, 4, 6, Cells (2, 2, 6).Append ((3, 6)).ToArray ()));
		// With no empty cell, the tiles can't be joined.
		Assert.Null (Path (1, 2, 4, 6));
		// Three turns: up, right, down, left.
		Assert.Null (Path (2, 2, 3, 6, Cells (1, 2, 7).Append ((2, 7)).Append ((3, 7)).ToArray ()));
	}

	static void Open (int level)
	{
		// Saved before the scene opens, since ManagerItem's Awake reads Level and Score.
		PlayerPrefs.SetInt ("Level", level);
		PlayerPrefs.SetFloat ("Score", 0);
		GameScene.Open ();
	}

	/// <summary>
	/// The first joinable pair that passes the filter.
	/// </summary>
	static (int, int, int, int) Pair (System.Func<int, int, int, int, bool> filter)
	{
		for (int i1 = 0; i1 < Matrix.row; i1++)
			for (int j1 = 0; j1 < Matrix.col; j1++)
				for (int i2 = 0; i2 < Matrix.row; i2++)
					for (int j2 = 0; j2 < Matrix.col; j2++)
						if ((i1, j1) != (i2, j2) && Matrix.Grid [i1, j1] == Matrix.Grid [i2, j2] && filter (i1, j1, i2, j2)
							&& ControlClick.checkCondition (i1, j1, i2, j2, new List<Vector2> ()))
							return (i1, j1, i2, j2);
		return (-1, -1, -1, -1);
	}

	static void Click ((int, int, int, int) pair)
	{
		GameScene.Click (pair.Item1, pair.Item2);
		GameScene.Click (pair.Item3, pair.Item4);
	}

	[Fact]
	public void NewBoard ()
	{
		Open (0);
		int[] cells = Matrix.Grid.Cast<int> ().ToArray ();
		// 84 cells, holding 21 images with 4 tiles each.
		Assert.Equal (84, cells.Length);
		Assert.All (Enumerable.Range (0, 21), id => Assert.Equal (4, cells.Count (c => c == id)));
		Assert.Equal (84, GameScene.manager.list_item.Count);
		Assert.Equal (2, ControlClick.search (new List<Vector2> ()).Count);
		// The test board of level 0 holds countLevel[0] tiles; every other cell is empty.
		Matrix.TestRandomMT ();
		Assert.Equal (8, Matrix.Grid.Cast<int> ().Count (c => c != -1));
	}

	[Fact]
	public void JoinablePairLeaves ()
	{
		Open (0);
		(int i1, int j1, int i2, int j2) = Pair ((i1, j1, i2, j2) => true);
		Click ((i1, j1, i2, j2));
		Assert.Equal (-1, Matrix.Grid [i1, j1]);
		Assert.Equal (-1, Matrix.Grid [i2, j2]);
		Assert.Equal (82, GameScene.manager.list_item.Count);
		// One pair, starting from a score of 0, gives 100.
		Assert.Equal ("100", GameScene.labels [2].text);
	}

	[Fact]
	public void WrongPairCostsFiveSeconds ()
	{
		Open (0);
		float before = ControlClick.currentTime;
		Item first = GameScene.manager.list_item.First (item => item._idItem != Matrix.Grid [0, 0]);
		GameScene.Click (0, 0);
		GameScene.Click (first._i, first._j);
		// Five seconds lost, plus one frame of clock for each of the two clicks.
		Assert.Equal (before - 5 - 2 * GameScene.frame, ControlClick.currentTime, 3);
		Assert.Null (GameScene.control._item1);
		// list_item[0] is the tile at (0,0), created first; its scale is back to 1.
		Assert.Equal (1f, GameScene.manager.list_item [0].transform.localScale.x);
	}

	[Fact]
	public void TimeOutThenReplay ()
	{
		Open (2);
		// 10794 frames, still short of the 180 seconds.
		GameScene.Wait (179.9f);
		Assert.False (GameScene.Shown (GameScene.control.UITimeOut));
		GameScene.Wait (0.2f);
		Assert.True (GameScene.Shown (GameScene.control.UITimeOut));
		GameScene.Run (new[] { "replay" });
		Assert.False (GameScene.Shown (GameScene.control.UITimeOut));
		Assert.Equal ("Stage 2", GameScene.labels [1].text);
		Assert.Equal (84, GameScene.manager.list_item.Count);
		// Replay starts the clock again from the full time.
		Assert.True (ControlClick.currentTime > 179.9f);
	}

	[Fact]
	public void WonLevelThenNext ()
	{
		Open (0);
		while (GameScene.manager.list_item.Count > 0) {
			(int, int, int, int) pair = Pair ((i1, j1, i2, j2) => true);
			// No joinable pair is left, so the images are dealt again.
			if (pair.Item1 == -1)
				GameScene.manager.swapItem ();
			else
				Click (pair);
		}
		// 42 pairs at 100 each.
		Assert.Equal (4200f, ControlClick.score);
		// After three more seconds, the score has gained over 2000, and the next level and the
		// score are saved.
		GameScene.Wait (3);
		Assert.True (ControlClick.score > 4200 + 2000);
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
		Assert.Equal (ControlClick.score, PlayerPrefs.GetFloat ("Score"));
		Assert.True (GameScene.Shown (GameScene.control.UIVictory));
		GameScene.Run (new[] { "next" });
		Assert.Equal ("Stage 1", GameScene.labels [1].text);
		Assert.Equal (84, GameScene.manager.list_item.Count);
		// The new scene reads the saved score back.
		Assert.Equal (ControlClick.score.ToString (), GameScene.labels [2].text);
		Assert.False (GameScene.Shown (GameScene.control.UIVictory));
	}

	/// <summary>
	/// Truncates the border's row and column to cell indexes.
	/// </summary>
	static (int, int) Marked (GameObject border) => ((int)GameScene.Row (border.transform.position), (int)GameScene.Column (border.transform.position));

	[Fact]
	public void HintMarksJoinablePair ()
	{
		Open (0);
		// With no hint left, pressing hint changes nothing and no border is placed.
		ControlClick.numHint = 0;
		GameScene.Run (new[] { "hint" });
		Assert.False (ControlClick.isHint);
		Assert.Equal (-10, GameScene.control.border1.transform.position.y);
		ControlClick.numHint = 1;
		GameScene.Run (new[] { "hint" });
		Assert.Equal ("0", GameScene.labels [3].text);
		(int i1, int j1) = Marked (GameScene.control.border1);
		(int i2, int j2) = Marked (GameScene.control.border2);
		Assert.Equal (Matrix.Grid [i1, j1], Matrix.Grid [i2, j2]);
		Assert.True (ControlClick.checkCondition (i1, j1, i2, j2, new List<Vector2> ()));
		// Joining the marked pair removes the marks and ends the hint.
		Click ((i1, j1, i2, j2));
		Assert.Equal (-10, GameScene.control.border1.transform.position.y);
		Assert.False (ControlClick.isHint);
	}

	[Fact]
	public void PauseStopsClockAndClicks ()
	{
		Open (0);
		GameScene.Run (new[] { "pause" });
		float time = ControlClick.currentTime;
		// While paused, the click selects nothing and the clock stands still.
		GameScene.Click (0, 0);
		GameScene.Wait (1);
		Assert.Equal (time, ControlClick.currentTime);
		Assert.Null (GameScene.control._item1);
		GameScene.Run (new[] { "pause" });
		// After unpausing, one click frame moves the clock and picks a tile.
		GameScene.Click (0, 0);
		Assert.True (ControlClick.currentTime < time);
		Assert.NotNull (GameScene.control._item1);
	}

	[Fact]
	public void TilesFallFromLevelOne ()
	{
		Open (1);
		(int i1, int j1, int i2, int j2) = Pair ((i1, j1, i2, j2) => i1 > 0 && i2 > 0 && j1 != j2);
		int above1 = Matrix.Grid [i1 - 1, j1], above2 = Matrix.Grid [i2 - 1, j2];
		Click ((i1, j1, i2, j2));
		// The tile above falls into the freed cell, and the top cell of the column empties.
		Assert.Equal ((above1, -1), (Matrix.Grid [i1, j1], Matrix.Grid [0, j1]));
		Assert.Equal ((above2, -1), (Matrix.Grid [i2, j2], Matrix.Grid [0, j2]));
		// Every tile left agrees with Matrix.Grid and sits on its row's y.
		Assert.All (GameScene.manager.list_item, item => {
			Assert.Equal (Matrix.Grid [item._i, item._j], item._idItem);
			Assert.Equal (Config.yStart - item._i * Config.itemHeight, item.transform.position.y);
		});
	}

	[Fact]
	public void SwapKeepsImages ()
	{
		Open (0);
		int[] before = Matrix.Grid.Cast<int> ().ToArray ();
		GameScene.manager.swapItem ();
		int[] after = Matrix.Grid.Cast<int> ().ToArray ();
		Assert.NotEqual (before, after);
		// The same images, only in other cells.
		Assert.Equal (before.OrderBy (id => id), after.OrderBy (id => id));
		Assert.All (GameScene.manager.list_item, item => {
			Assert.Equal (Matrix.Grid [item._i, item._j], item._idItem);
			Assert.Same (GameScene.manager.listSprite [item._idItem], item.GetComponent<SpriteRenderer> ().sprite);
		});
	}
}
