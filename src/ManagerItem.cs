using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sets up a level: the saved level and score, the time, the board and a tile on each cell. list_item holds the
/// tiles left, kept in step with Matrix.Grid.
/// </summary>
public class ManagerItem : MonoBehaviour
{
	public List<Item> list_item = new List<Item> ();
	/// <summary>
	/// One sprite for each image id.
	/// </summary>
	public Sprite[] listSprite;
	/// <summary>
	/// Seconds for a level; the time label prints minutes with one leading 0, so it stays under ten minutes.
	/// </summary>
	public float timeLevel = 180f;

	void Awake ()
	{
		// The labels read these in their Start.
		ControlClick.level = PlayerPrefs.GetInt ("Level", 0);
		ControlClick.score = PlayerPrefs.GetFloat ("Score", 0);
		ControlClick.time = timeLevel;
		ControlClick.currentTime = timeLevel;
		ControlClick.isSoundWin = false;
		Matrix.ReRandomMT ();
		for (int i = 0; i < Matrix.row; i++)
			for (int j = 0; j < Matrix.col; j++)
				createItem (i, j);
	}

	void Update ()
	{
		// ControlClick.Start clears isReady; every Start has run before the first Update.
		ControlClick.isReady = true;
	}

	void createItem (int i, int j)
	{
		GameObject obj = new GameObject ("Item");
		obj.tag = "Item";
		obj.AddComponent<BoxCollider> ().size = new Vector3 (Config.itemWidth, Config.itemHeight, 1);
		obj.AddComponent<SpriteRenderer> ();
		Item item = obj.AddComponent<Item> ();
		item._j = j;
		setRow (item, i);
		setIdItem (item, Matrix.Grid [i, j]);
		list_item.Add (item);
	}

	void setRow (Item item, int i)
	{
		item._i = i;
		item.transform.position = new Vector3 (Config.xStart + item._j * Config.itemWidth, Config.yStart - i * Config.itemHeight, 0);
	}

	void setIdItem (Item item, int id)
	{
		item._idItem = id;
		Matrix.Grid [item._i, item._j] = id;
		item.GetComponent<SpriteRenderer> ().sprite = listSprite [id];
	}

	Item getItem (int i, int j)
	{
		foreach (Item item in list_item)
			if (item._i == i && item._j == j)
				return item;
		return null;
	}

	public void removeItem (int i, int j)
	{
		list_item.Remove (getItem (i, j));
	}

	/// <summary>
	/// Called after a pair leaves. The first level keeps its layout; from the next on, the tiles above each freed
	/// cell fall down its column.
	/// </summary>
	public void moveItem (int i1, int j1, int i2, int j2)
	{
		if (ControlClick.level == 0)
			return;
		dropColumn (j1);
		if (j2 != j1)
			dropColumn (j2);
	}

	void dropColumn (int j)
	{
		int bottom = Matrix.row - 1;
		for (int i = Matrix.row - 1; i >= 0; i--) {
			if (Matrix.Grid [i, j] == -1)
				continue;
			if (i != bottom) {
				Matrix.Grid [bottom, j] = Matrix.Grid [i, j];
				Matrix.Grid [i, j] = -1;
				setRow (getItem (i, j), bottom);
			}
			bottom--;
		}
	}

	/// <summary>
	/// Deals the images of the tiles left out again among their cells.
	/// </summary>
	public void swapItem ()
	{
		List<int> ids = new List<int> ();
		foreach (Item item in list_item)
			ids.Add (item._idItem);
		foreach (Item item in list_item) {
			int index = Matrix.getRandomIndex (0, ids.Count - 1);
			setIdItem (item, ids [index]);
			ids.RemoveAt (index);
		}
	}
}
