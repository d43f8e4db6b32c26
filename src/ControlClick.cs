/*
 * Runs one timed matching round: each frame it counts down the timer, handles win and time-out,
 * and raycasts mouse clicks onto items. Two clicks select a pair, and CheckEat clears it when both
 * cells hold the same id and checkCondition finds a path through empty cells of Matrix.Grid. The
 * shapes are tried in order: straight line, one bend, detour, bend plus detour, then two bends.
 * The path points go to addLine, which draws up to three segments that Update erases about 0.1 s
 * later. Round state lives in public static fields, and search and searchHint reuse the same path
 * tests to find a pair for the hint borders.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControlClick : MonoBehaviour
{

	/// <summary>
	/// First and second selections; onClick fills _item1 then _item2, and CheckEat nulls both after
	/// every pair attempt.
	/// </summary>
	public Item _item1 = null;
	public Item _item2 = null;
	/// <summary>
	/// Static round state read and written by other scripts; Start resets only isReady, isPause,
	/// isWin, isEnd and isReplay, so the rest keep their values when Start runs again.
	/// </summary>
	public static int level = 0;
	public static float score = 0;
	public static int numHint = 5;
	/// <summary>
	/// time is the round length and currentTime the seconds left; fillAmount is always recomputed
	/// as their ratio.
	/// </summary>
	public static float time = 0;
	public static float currentTime = 0;
	public static bool isReady = false;
	public static bool isPause = false;
	public static bool isWin = false;
	public static bool isEnd = false;
	public static bool isNextLevel = false;
	public static bool isHint = false;
	public static float fillAmount = 1f;
	public static bool isOnClickItem = true;
	public static bool isUpdateScore = false;
	public static bool isUpdateStage = false;
    public static bool isReplay = false;
	public Material lineMat;
	private ManagerItem _manager;
	private bool isDraw = false;
	private int _x1 = 0;
	private int _x2 = 0;
	private int _y1 = 0;
	private int _y2 = 0;
	private Vector3[] vertex;
	private Vector2[] uv_mesh;
	public GameObject lineRd1;
	public GameObject lineRd2;
	public GameObject lineRd3;
	public GameObject border1;
	public GameObject border2;
	private LineRenderer lrd1;
	private LineRenderer lrd2;
	private LineRenderer lrd3;
	public GameObject UIVictory;
	public GameObject UITimeOut;
	/// <summary>
	/// Seconds since the last addLine; Update erases the drawn path once this passes 0.1.
	/// </summary>
	private float timeAddLine = 0;
	public GameObject soundClick;
	public GameObject soundFusion;
	public GameObject soundWin;
	public GameObject soundLose;
	public GameObject soundSwap;
	public GameObject soundWrong;
	private AudioSource click;
	private AudioSource fusion;
	private AudioSource wrong;
	public static bool isSoundWin = false;
	void Start ()
	{
		_manager = Camera.main.GetComponent<ManagerItem> ();
		lrd1 = lineRd1.GetComponent<LineRenderer> ();
		lrd2 = lineRd2.GetComponent<LineRenderer> ();
		lrd3 = lineRd3.GetComponent<LineRenderer> ();
		isReady = false;
		isPause = false;
		isWin = false;
		isEnd = false;
        isReplay = false;
		click = soundClick.GetComponent<AudioSource>();
		fusion = soundFusion.GetComponent<AudioSource>();
		wrong = soundWrong.GetComponent<AudioSource>();
	}

	void Update ()
	{
		// Nothing runs, not even line erasing, until another script sets isReady.
		if (!isReady)
			return;
		// Erasing sits before the pause check so a drawn path still disappears while paused.
		timeAddLine += Time.deltaTime;
		if (timeAddLine > .1f)
			RemoveLine ();
		if (isPause)
			return;
		// Win sequence: remaining time drains at 100 times real speed and each frame adds 20
		// points, so with 3 s left at 60 fps the timer empties in two frames for +40.
		if (isWin) {
			if (currentTime > 0) {
				currentTime -= Time.deltaTime*100;
				score += 20;
				isUpdateScore = true;
				fillAmount = currentTime / time;
					
			} else {
					// The isSoundWin guard makes this block run once: it stores the next level and
					// the score in PlayerPrefs, plays the win sound and shows every child of
					// UIVictory.
					if(!isSoundWin){
                    isUpdateStage = true;
						isSoundWin = true;
						PlayerPrefs.SetInt("Level",level+1);
						PlayerPrefs.SetFloat("Score",score);
						soundWin.GetComponent<AudioSource>().Play();
                    
						foreach (Transform child in UIVictory.transform) {
							child.gameObject.SetActive (true);
						}
					}
			}
			return;
		}
		if (isEnd)
			return;
		// Normal countdown in real seconds; once below zero the round ends and every child of
		// UITimeOut is shown.
		currentTime -= Time.deltaTime;
		fillAmount = currentTime / time;
		if (currentTime < 0) {
			isEnd = true;
			soundLose.GetComponent<AudioSource>().Play();
			foreach (Transform child in UITimeOut.transform) {
				child.gameObject.SetActive (true);
			}
		}
		// While isHint stays set, the hint search runs again every frame and repositions the
		// borders.
		if (isHint)
			activeSearhHint ();
		
		// A click counts only when the ray hits, within 100 units, a collider tagged Item; its
		// Item component goes to onClick.
		if (Input.GetButtonDown ("Fire1")) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			if (Physics.Raycast (ray, out hit, 100)) {
				if (hit.collider.tag == "Item") {
					onClick (hit.collider.gameObject.GetComponent<Item> ());
				}
			}
		}
	}

	/// <summary>
	/// The first click marks _item1 by shrinking and tilting it; the second marks _item2 and
	/// evaluates the pair at once. Clicking the same item twice reaches CheckEat with equal cells
	/// and is rejected there.
	/// </summary>
	public void onClick (Item _item)
	{
		click.Play ();
		if (_item1 == null) {
			_item1 = _item;
			_item1.setScale (.8f);
			_item1.setRotation (30f);
		} else {
			_item2 = _item;
			_item2.setScale (.8f);
			_item2.setRotation (30f);
			CheckEat ();
		}
	}
	/// <summary>
	/// Needs matching ids and different cells; a failed id test and a failed path search both go
	/// through releaseItem, which costs 5 seconds.
	/// </summary>
	public void CheckEat ()
	{
		if (_item1._idItem == _item2._idItem && (_item1._i != _item2._i || _item1._j != _item2._j)) {
			List<Vector2> list = new List<Vector2> ();
			if (checkCondition (_item1._i, _item1._j, _item2._i, _item2._j, list)) {
				// Only paths under five points clear the pair. Setting both cells to -1 lets later
				// path tests treat them as empty.
				if (list.Count < 5) {
					_manager.removeItem (_item1._i, _item1._j);
					_manager.removeItem (_item2._i, _item2._j);
					Matrix.Grid [_item1._i, _item1._j] = -1;
					Matrix.Grid [_item2._i, _item2._j] = -1;
					_x1 = _item1._i;
					_x2 = _item2._i;
					_y1 = _item1._j;
					_y2 = _item2._j;
					addLine (list);
					fusion.Play();
					_item1.removeItem ();
					_item2.removeItem ();
					score += 100;
					isUpdateScore = true;
					// The round is won when the manager's item list is empty after the removal.
					if (_manager.list_item.Count == 0) {
						isWin = true;
					}
				}
				_manager.moveItem (_item1._i, _item1._j, _item2._i, _item2._j);
				// A cleared pair also ends an active hint and parks its borders.
				if (isHint) {
					removeBorder ();
					isHint = false;
				}
			} else {
				releaseItem ();
			}
			// Selection is reset after every found path, ready for the next onClick.
			_item1 = null;
			_item2 = null;	
		} else {
			releaseItem ();
		}
	}
	/// <summary>
	/// Deselects both items with the wrong sound and a 5 second penalty; the penalty can push
	/// currentTime below zero, which ends the round at the next countdown step.
	/// </summary>
	public void releaseItem ()
	{
		wrong.Play ();
		currentTime -= 5;

		if (_item1 != null) {
			_item1.setScale (1f);
			_item1.setRotation(0f);
		}
		if (_item2 != null) {
			_item2.setScale (1f);
			_item2.setRotation(0f);
		}
		_item1 = null;
		_item2 = null;

	}

	/// <summary>
	/// Brute-force scan: each non-empty cell is compared with every other cell of the same id, and
	/// the first pair checkCondition connects is appended as (row, col) positions. The list passed
	/// in is the one returned, and it gains nothing when no pair exists. Cost grows with the square
	/// of the cell count.
	/// </summary>
	public static List<Vector2> search (List<Vector2> return_point)
	{
		for (int i1 = 0; i1 < Matrix.row; i1++)
			for (int j1 = 0; j1 < Matrix.col; j1++) {
				int id = Matrix.Grid [i1, j1];
				if (id == -1)
					continue;
				for (int i2 = 0; i2 < Matrix.row; i2++)
					for (int j2 = 0; j2 < Matrix.col; j2++) {
						if (id == Matrix.Grid [i2, j2]) {
							if (i1 != i2 || j1 != j2) {
								List<Vector2> check = new List<Vector2> ();
								if (checkCondition (i1, j1, i2, j2, check)) {
									return_point.Add (new Vector2 (i1, j1));
									return_point.Add (new Vector2 (i2, j2));
									return return_point;
								}
							}
						}
					}
			}
		return return_point;
	}

	/// <summary>
	/// Returns true only when search found a pair; setPosBorder then moves the borders only if
	/// isHint is set.
	/// </summary>
	public bool searchHint ()
	{
		List<Vector2> return_point = new List<Vector2> ();

		search (return_point);		
		if (return_point.Count == 2) {			
			Vector2 v1 = return_point [0];
			Vector2 v2 = return_point [1];
			setPosBorder (v1.x, v1.y, v2.x, v2.y);
			return true;
		}
		return false;
	}
	public void activeSearhHint ()
	{
		// Calls swapItem, with a swap sound, until a connectable pair exists; the item-count test
		// ends the loop on an empty board, where search can never succeed.
		while (!searchHint ()&& _manager.list_item.Count != 0) {
			soundSwap.GetComponent<AudioSource>().Play();
			_manager.swapItem ();
		}
		isOnClickItem = true;
		
	}

	/// <summary>
	/// x is the row and y the column: the column sets world x and the row sets world y, the same
	/// mapping addLine uses.
	/// </summary>
	public void setPosBorder (float x1, float y1, float x2, float y2)
	{
		if (isHint) {
			border1.transform.position = new Vector3 (Config.xStart + y1 * Config.itemWidth, Config.yStart - x1 * Config.itemHeight, 0);
			border2.transform.position = new Vector3 (Config.xStart + y2 * Config.itemWidth, Config.yStart - x2 * Config.itemHeight, 0);
		}
	}
	public void removeBorder ()
	{
		// Parks both borders at (0, -10, 0) rather than disabling them.
		border1.transform.position = new Vector3 (0, -10, 0);
		border2.transform.position = new Vector3 (0, -10, 0);
	}

	/// <summary>
	/// Tries the shapes from fewest bends up and returns at the first match, leaving its points in
	/// line_point. The list is cleared before each shape because a failed test can leave partial
	/// points behind. Both cells must be occupied; an empty cell fails at once.
	/// </summary>
	public static bool checkCondition (int i1, int j1, int i2, int j2, List<Vector2> line_point)
	{
		if (Matrix.Grid [i1, j1] == -1 || Matrix.Grid [i2, j2] == -1)
			return false;
		line_point.Clear ();
		// checkLine adds no points, so the two endpoints are added here, giving a two-point path.
		if (checkLine (i1, j1, i2, j2, line_point)) {
			addIJToListPoint (i1, j1, line_point);
			addIJToListPoint (i2, j2, line_point);
			return true;
		}
		line_point.Clear ();
		if (checkL (i1, j1, i2, j2, line_point))
			return true;
		line_point.Clear ();
		if (checkU (i1, j1, i2, j2, true, line_point))
			return true;
		line_point.Clear ();
		// The bend-plus-detour shape is accepted only under five points, the same limit CheckEat
		// applies.
		if (checkUL (i1, j1, i2, j2, line_point) && line_point.Count < 5) {
			return true;
		}
		line_point.Clear ();
		if (checkZ (i1, j1, i2, j2, line_point))
			return true;
		return false;
	}

	/// <summary>
	/// Works only for cells sharing a row or column, tests just the cells strictly between them,
	/// never the endpoints, and adds nothing to line_point. For (2,1) and (2,4) it tests columns 2
	/// and 3; adjacent cells skip the loop and return true.
	/// </summary>
	public static bool checkLine (int i1, int j1, int i2, int j2, List<Vector2> line_point)
	{
		if (i1 == i2) {
			int jmin = -1;
			int jmax = -1;
			if (j1 < j2) {
				jmin = j1 + 1;
				jmax = j2;
			}
			if (j1 > j2) {
				jmin = j2 + 1;
				jmax = j1;
			}
			for (int j = jmin; j < jmax; j++)
				if (Matrix.Grid [i1, j] != -1)
					return false;
			return true;
		} else if (j1 == j2) {
			int imin = -1;
			int imax = -1;
			if (i1 < i2) {
				imin = i1 + 1;
				imax = i2;
			}
			if (i1 > i2) {
				imin = i2 + 1;
				imax = i1;
			}
			for (int i = imin; i < imax; i++)
				if (Matrix.Grid [i, j1] != -1)
					return false;
			return true;
		} else
			return false;
	}

	/// <summary>
	/// Tests the two corner cells that share a row with one endpoint and a column with the other; a
	/// corner must be empty and both legs clear. For (3,1) and (1,4) the corners are (1,1) and
	/// (3,4). The corner is listed first, then the endpoints, which addLine relies on.
	/// </summary>
	public static bool checkL (int i1, int j1, int i2, int j2, List<Vector2> line_point)
	{
		Vector2 v1 = new Vector2 ();
		Vector2 v2 = new Vector2 ();
		if (i1 > i2 && j1 < j2) {
			v1.x = i2;
			v1.y = j1;
			v2.x = i1;
			v2.y = j2;
		} else if (i1 < i2 && j1 < j2) {
			v1.x = i1;
			v1.y = j2;
			v2.x = i2;
			v2.y = j1;
		} else if (i1 > i2 && j1 > j2) {
			v1.x = i2;
			v1.y = j1;
			v2.x = i1;
			v2.y = j2;
		} else if (i1 < i2 && j1 > j2) {
			v1.x = i2;
			v1.y = j1;
			v2.x = i1;
			v2.y = j2;	
		}
		if (Matrix.Grid [(int)v1.x, (int)v1.y] == -1) {
			if (checkLine (i1, j1, (int)v1.x, (int)v1.y, line_point)
				&& checkLine ((int)v1.x, (int)v1.y, i2, j2, line_point)) {
			
				addIJToListPoint ((int)v1.x, (int)v1.y, line_point);
				addIJToListPoint (i1, j1, line_point);
				addIJToListPoint (i2, j2, line_point);
				return true;
			}
		}
		
		if (Matrix.Grid [(int)v2.x, (int)v2.y] == -1) {
			if (checkLine (i1, j1, (int)v2.x, (int)v2.y, line_point)
				&& checkLine ((int)v2.x, (int)v2.y, i2, j2, line_point)) {
				addIJToListPoint ((int)v2.x, (int)v2.y, line_point);
				addIJToListPoint (i1, j1, line_point);
				addIJToListPoint (i2, j2, line_point);
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Finds a detour for cells sharing a row or column: a parallel line reached by stepping
	/// outward from both cells through empty cells. Two cells on the same outer edge connect at
	/// once through points just outside the grid. With checkU true the points are the outer point
	/// of each cell, then both endpoints; with false only the two outer points, which checkUL
	/// completes.
	/// </summary>
	public static bool checkU (int i1, int j1, int i2, int j2, bool checkU, List<Vector2> line_point)
	{
		if (checkU) {
			if (i1 == i2 && i1 == 0) {
				addIJToListPoint (i1 - 1, j1, line_point);
				addIJToListPoint (i2 - 1, j2, line_point);
				addIJToListPoint (i1, j1, line_point);
				addIJToListPoint (i2, j2, line_point);
				return true;
			}
			if (i1 == i2 && i1 == Matrix.row - 1) {
				addIJToListPoint (i1 + 1, j1, line_point);
				addIJToListPoint (i2 + 1, j2, line_point);
				addIJToListPoint (i1, j1, line_point);
				addIJToListPoint (i2, j2, line_point);
				return true;
			}
			if (j1 == j2 && j1 == 0) {
				addIJToListPoint (i1, j1 - 1, line_point);
				addIJToListPoint (i2, j2 - 1, line_point);
				addIJToListPoint (i1, j1, line_point);
				addIJToListPoint (i2, j2, line_point);
				return true;
			}
			if (j1 == j2 && j1 == Matrix.col - 1) {
				addIJToListPoint (i1, j1 + 1, line_point);
				addIJToListPoint (i2, j2 + 1, line_point);
				addIJToListPoint (i1, j1, line_point);
				addIJToListPoint (i2, j2, line_point);
				return true;
			}
		} else {
			if (i1 == i2 && i1 == 0) {
				addIJToListPoint (i1 - 1, j1, line_point);
				addIJToListPoint (i2 - 1, j2, line_point);
				return true;
			}
			if (i1 == i2 && i1 == Matrix.row - 1) {
				addIJToListPoint (i1 + 1, j1, line_point);
				addIJToListPoint (i2 + 1, j2, line_point);
				return true;
			}
			if (j1 == j2 && j1 == 0) {
				addIJToListPoint (i1, j1 - 1, line_point);
				addIJToListPoint (i2, j2 - 1, line_point);
				return true;
			}
			if (j1 == j2 && j1 == Matrix.col - 1) {
				addIJToListPoint (i1, j1 + 1, line_point);
				addIJToListPoint (i2, j2 + 1, line_point);
				return true;
			}
		}
		if (i1 == i2) {
			// Steps outward while both cells in the scanned line are empty and stops at the first
			// occupied one; on the edge line the index moves past the border, so the route runs
			// outside the board at -1 or Matrix.row.
			for (int i = i1-1; i > -1; i--) {
				if (Matrix.Grid [i, j1] == -1 && Matrix.Grid [i, j2] == -1) {
					if (checkLine (i, j1, i, j2, line_point) || i==0) {
						if(i==0) i--;
						addIJToListPoint (i, j1, line_point);
						addIJToListPoint (i, j2, line_point);
						if (checkU) {
							addIJToListPoint (i1, j1, line_point);
							addIJToListPoint (i2, j2, line_point);
						}
						return true;
					}
				} else
					break;
			}
			for (int i = i1+1; i < Matrix.row; i++) {
				if (Matrix.Grid [i, j1] == -1 && Matrix.Grid [i, j2] == -1) {
					if (checkLine (i, j1, i, j2, line_point) || i==Matrix.row-1) {
						if(i==Matrix.row-1) i++;
						addIJToListPoint (i, j1, line_point);
						addIJToListPoint (i, j2, line_point);
						if (checkU) {
							addIJToListPoint (i1, j1, line_point);
							addIJToListPoint (i2, j2, line_point);
						}
						return true;
					}
				} else
					break;
			}
		} else if (j1 == j2) {
			// The same scan along columns, left of j1 and then right, leaving the board at -1 or
			// Matrix.col.
			for (int j = j1 - 1; j > -1; j--) {
				if (Matrix.Grid [i1, j] == -1 && Matrix.Grid [i2, j] == -1) {
					if (checkLine (i1, j, i2, j, line_point) || j==0) {
						if(j==0) j--;
						addIJToListPoint (i1, j, line_point);
						addIJToListPoint (i2, j, line_point);
						if (checkU) {
							addIJToListPoint (i1, j1, line_point);
							addIJToListPoint (i2, j2, line_point);
						}
						return true;
					}
				} else
					break;
			}
			for (int j = j1 + 1; j < Matrix.col; j++) {
				if (Matrix.Grid [i1, j] == -1 && Matrix.Grid [i2, j] == -1) {
					if (checkLine (i1, j, i2, j, line_point) || j==Matrix.col-1) {
						if(j==Matrix.col-1) j++;
						addIJToListPoint (i1, j, line_point);
						addIJToListPoint (i2, j, line_point);
						if (checkU) {
							addIJToListPoint (i1, j1, line_point);
							addIJToListPoint (i2, j2, line_point);
						}
						return true;
					}
				} else
					break;
			}
		}
		return false;
	}

	/// <summary>
	/// Joins a straight leg to an empty corner with a detour from that corner to the other
	/// endpoint, trying each corner both ways round. Corners are picked as in checkL, and checkU
	/// with false leaves only the two outer points, so adding the endpoints gives four points. The
	/// endpoint on the straight leg is added third, so addLine draws it through the corner to the
	/// first outer point.
	/// </summary>
	public static bool checkUL (int i1, int j1, int i2, int j2, List<Vector2> line_point)
	{
		Vector2 v1 = new Vector2 ();
		Vector2 v2 = new Vector2 ();
		if (i1 > i2 && j1 < j2) {
			v1.x = i2;
			v1.y = j1;
			v2.x = i1;
			v2.y = j2;
		} else if (i1 < i2 && j1 < j2) {
			v1.x = i1;
			v1.y = j2;
			v2.x = i2;
			v2.y = j1;
		} else if (i1 < i2 && j1 > j2) {
			v1.x = i2;
			v1.y = j1;
			v2.x = i1;
			v2.y = j2;	
		} else if (i1 > i2 && j1 > j2) {
			v1.x = i2;
			v1.y = j1;
			v2.x = i1;
			v2.y = j2;	
		}
		bool check = false;
		if (Matrix.Grid [(int)v1.x, (int)v1.y] == -1) {
			check = checkU ((int)v1.x, (int)v1.y, i2, j2, false, line_point);
			if (check) {
                check = checkLine(i1, j1, (int)v1.x, (int)v1.y, line_point);
                if (check)
                {
                    addIJToListPoint(i1, j1, line_point);
                    addIJToListPoint(i2, j2, line_point);
                    return true;
                }

			}
			// Drops the outer points of a detour whose straight leg failed.
			line_point.Clear ();
			check = checkU (i1, j1, (int)v1.x, (int)v1.y, false, line_point);
			if (check) {
                check = checkLine(i2, j2, (int)v1.x, (int)v1.y, line_point);
                if (check)
                {
                    addIJToListPoint(i1, j1, line_point);
                    addIJToListPoint(i2, j2, line_point);
                    return true;
                }
			}
		}
		if (Matrix.Grid [(int)v2.x, (int)v2.y] == -1) {
			line_point.Clear ();
			check = checkU ((int)v2.x, (int)v2.y, i2, j2, false, line_point);
			if (check) {
                check = checkLine(i1, j1, (int)v2.x, (int)v2.y, line_point);
                if (check)
                {
                    addIJToListPoint(i1, j1, line_point);
                    addIJToListPoint(i2, j2, line_point);
                    return true;
                }
			}
			line_point.Clear ();
			check = checkU ((int)v2.x, (int)v2.y, i1, j1, false, line_point);
			if (check) {
                check = checkLine(i2, j2, (int)v2.x, (int)v2.y, line_point);
                if (check)
                {
                    addIJToListPoint(i2, j2, line_point);
                    addIJToListPoint(i1, j1, line_point);
                    return true;
                }
			}
		}
		return false;
	}
	
	/// <summary>
	/// Finds a two-bend path through a crossing line between the cells: it steps from one cell
	/// toward the other along its own column or row while cells stay empty, and at each step needs
	/// the matching cell on the other side empty with both remaining legs clear. The points are the
	/// two bend cells, then item1 and item2.
	/// </summary>
	public static bool checkZ (int i1, int j1, int i2, int j2, List<Vector2> line_point)
	{
		if (i1 < i2) {
			for (int i = i1 + 1; i < i2; i++) {
				if (Matrix.Grid [i, j1] == -1) {
					// The loop test covers (i, j1), this test covers (i, j2), and the two
					// checkLine calls cover the cells between, since checkLine skips endpoints.
					if (Matrix.Grid [i, j2] == -1 && checkLine (i, j2, i2, j2, line_point) && checkLine (i, j2, i, j1, line_point)) {
						addIJToListPoint (i, j1, line_point);
						addIJToListPoint (i, j2, line_point);
						addIJToListPoint (i1, j1, line_point);
						addIJToListPoint (i2, j2, line_point);
						return true;
					}

				} else
					break;
			}
		}			

		if (i1 > i2) {
			for (int i = i2 + 1; i < i1; i++) {
				if (Matrix.Grid [i, j2] == -1) {
					if (Matrix.Grid [i, j1] == -1 && checkLine (i, j1, i1, j1, line_point) && checkLine (i, j2, i, j1, line_point)) {
						addIJToListPoint (i, j1, line_point);
						addIJToListPoint (i, j2, line_point);
						addIJToListPoint (i1, j1, line_point);
						addIJToListPoint (i2, j2, line_point);
						return true;
					}
				} else
					break;
			}
		}
		
		// The column-wise forms mirror the row-wise ones, using a crossing column j.
		if (j1 < j2) {
			for (int j = j1 + 1; j < j2; j++) {
				if (Matrix.Grid [i1, j] == -1) {
					if (Matrix.Grid [i2, j] == -1 && checkLine (i2, j, i2, j2, line_point) && checkLine (i1, j, i2, j, line_point)) {
						addIJToListPoint (i1, j, line_point);
						addIJToListPoint (i2, j, line_point);
						addIJToListPoint (i1, j1, line_point);
						addIJToListPoint (i2, j2, line_point);
						return true;
					}
					
				} else
					break;
			}
		}      
		
		if (j1 > j2) {
			for (int j = j2 + 1; j < j1; j++) {
				if (Matrix.Grid [i2, j] == -1) {
					if (Matrix.Grid [i1, j] == -1 && checkLine (i1, j, i1, j1, line_point) && checkLine (i1, j, i2, j, line_point)) {
						addIJToListPoint (i1, j, line_point);
						addIJToListPoint (i2, j, line_point);
						addIJToListPoint (i1, j1, line_point);
						addIJToListPoint (i2, j2, line_point);
						return true;
					}
					
				} else
					break;
			}
		}
		return false;
	}

	/// <summary>
	/// Skips a point already listed, so an endpoint shared between steps appears once; insertion
	/// order is the path order addLine reads.
	/// </summary>
	public static void addIJToListPoint (int i, int j, List<Vector2> line_point)
	{
		Vector2 v = new Vector2 (i, j);
		if (!line_point.Contains (v))
			line_point.Add (v); 
	}

	/// <summary>
	/// Maps (row, col) to world space as x = Config.xStart + col * itemWidth and y = Config.yStart - row *
	/// itemHeight. For example, with xStart -7.5 and a width of 1, column 3 maps to -4.5.
	/// </summary>
	public void addLine (List<Vector2> line_point)
	{
		// Restarting the timer keeps Update from erasing the new path for about 0.1 s.
		timeAddLine = 0;
		if (line_point.Count == 2) {
			float x1, x2, y1, y2;
			// The y variables hold world x from the column and the x variables world y from the
			// row; z is -1 for every point.
			y1 = Config.xStart + line_point [0].y * Config.itemWidth;		
			y2 = Config.xStart + line_point [1].y * Config.itemWidth;
			x1 = Config.yStart - line_point [0].x * Config.itemHeight;
			x2 = Config.yStart - line_point [1].x * Config.itemHeight;						
			lrd1.SetPosition (0, new Vector3 (y1, x1, -1));
			lrd1.SetPosition (1, new Vector3 (y2, x2, -1));
		} else if (line_point.Count == 3) {
			float x1, x2, x3, y1, y2, y3;
			y1 = Config.xStart + line_point [0].y * Config.itemWidth;		
			y2 = Config.xStart + line_point [1].y * Config.itemWidth;
			y3 = Config.xStart + line_point [2].y * Config.itemWidth;
			x1 = Config.yStart - line_point [0].x * Config.itemHeight;
			x2 = Config.yStart - line_point [1].x * Config.itemHeight;
			x3 = Config.yStart - line_point [2].x * Config.itemHeight;				
			lrd1.SetPosition (0, new Vector3 (y1, x1, -1));
			lrd1.SetPosition (1, new Vector3 (y3, x3, -1));
			lrd2.SetPosition (0, new Vector3 (y2, x2, -1));
			lrd2.SetPosition (1, new Vector3 (y1, x1, -1));
		} else if (line_point.Count == 4) {
			float x1, x2, x3, x4, y1, y2, y3, y4;
			y1 = Config.xStart + line_point [0].y * Config.itemWidth;		
			y2 = Config.xStart + line_point [1].y * Config.itemWidth;
			y3 = Config.xStart + line_point [2].y * Config.itemWidth;
			y4 = Config.xStart + line_point [3].y * Config.itemWidth;
			x1 = Config.yStart - line_point [0].x * Config.itemHeight;
			x2 = Config.yStart - line_point [1].x * Config.itemHeight;
			x3 = Config.yStart - line_point [2].x * Config.itemHeight;
			x4 = Config.yStart - line_point [3].x * Config.itemHeight;						
			lrd1.SetPosition (0, new Vector3 (y3, x3, -1));
			lrd1.SetPosition (1, new Vector3 (y1, x1, -1));
			lrd2.SetPosition (0, new Vector3 (y1, x1, -1));
			lrd2.SetPosition (1, new Vector3 (y2, x2, -1));
			lrd3.SetPosition (0, new Vector3 (y2, x2, -1));
			lrd3.SetPosition (1, new Vector3 (y4, x4, -1));
		}
	}

	/// <summary>
	/// Collapses all three segments to zero length at the origin instead of disabling them; Update
	/// calls this every frame once 0.1 s has passed.
	/// </summary>
	public void RemoveLine ()
	{
		lrd1.SetPosition (0, Vector3.zero);
		lrd1.SetPosition (1, Vector3.zero);
		lrd2.SetPosition (0, Vector3.zero);	
		lrd2.SetPosition (1, Vector3.zero);
		lrd3.SetPosition (0, Vector3.zero);
		lrd3.SetPosition (1, Vector3.zero);
	}



}
