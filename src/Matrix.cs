/*
 * Builds the tile board as a static grid of image ids that other scripts read through Matrix.Grid.
 * RandomMT fills every cell in pairs, taking ids from a pool of maxImage values that is refilled
 * once empty, and addIJ puts each id into a random cell not yet filled. ReRandomMT repeats that
 * fill until ControlClick.search returns exactly two points. TestRandomMT fills only a level-sized
 * number of cells and leaves the rest at -1. All state is static, so row, col, maxImage, level and
 * countLevel must hold the wanted values before a fill runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Matrix : MonoBehaviour
{
    /// <summary>
    /// Indexed [row, column]; each cell holds an image id from 0 to maxImage - 1, or -1 for a cell
    /// that TestRandomMT left empty.
    /// </summary>
    public static int[,] Grid;
    public static int row = 6;
    public static int col = 14;
    public static int maxImage = 21;
    public static int level;
    /// <summary>
    /// Cell counts per level, read by TestRandomMT; only index 0 gets a value (8, set in Start), so
    /// other levels stay 0 and place no pairs.
    /// </summary>
    public static int[] countLevel = new int[50];

    void Start()
    {
        countLevel[0] = 8;
    }

    void Update()
    {
    }
    public static void ReRandomMT()
    {
        Grid = new int[row, col];
        // Any result count other than two, zero included, discards the board and fills a new one.
        while (true)
        {
            RandomMT();
            // A fresh list on each pass, so points from a rejected board don't carry over into the
            // next count.
            List<Vector2> list_result = new List<Vector2>();
            ControlClick.search(list_result);
            if (list_result.Count == 2)
            {
                break;
            }
        }
    }
    public static void RandomMT()
    {
        Grid = new int[row, col];
        List<int> maxItem = new List<int>();
        InitMaxItem(maxItem);

        // Every cell position; addIJ removes each position it fills, so no cell is written twice.
        List<Vector2> list_point = new List<Vector2>();

        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < col; j++)
            {
                list_point.Add(new Vector2(i, j));
            }
        }

        // Example: 6 x 14 = 84 cells gives 42 pairs, and with 21 ids the pool empties twice, so
        // each id lands in exactly 4 cells.
        int num = row * col / 2;
        for (int i = 0; i < num; i++)
        {
            int random_maxItem_number = getRandomIndex(0, maxItem.Count - 1);
            int random_maxItem_tmp = maxItem[random_maxItem_number];

            // Taking ids out of the pool means no id is used again until every id has been used
            // once in the current cycle.
            maxItem.Remove(maxItem[random_maxItem_number]);

            addIJ(random_maxItem_tmp, list_point);
            addIJ(random_maxItem_tmp, list_point);

            // Refilling the pool after it empties lets more pairs be placed than there are ids.
            if (maxItem.Count == 0)
            {
                InitMaxItem(maxItem);
            }
        }
    }

    public static void TestRandomMT()
    {
        Grid = new int[row, col];
        List<int> maxItem = new List<int>();
        InitMaxItem(maxItem);

        List<Vector2> list_point = new List<Vector2>();

        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < col; j++)
            {
                list_point.Add(new Vector2(i, j));
                // -1 marks a cell that is left empty; RandomMT doesn't need this because it writes
                // every cell.
                Grid[i, j] = -1;
            }
        }

        // Fills only countLevel[level] cells; the rest stay empty (-1).
        int num = countLevel[level] / 2;
        // Odd counts round down, so a count of 7 gives 3 pairs and 6 filled cells.
        for (int i = 0; i < num; i++)
        {
            int random_maxItem_number = getRandomIndex(0, maxItem.Count - 1);
            int random_maxItem_tmp = maxItem[random_maxItem_number];

            maxItem.Remove(maxItem[random_maxItem_number]);

            addIJ(random_maxItem_tmp, list_point);
            addIJ(random_maxItem_tmp, list_point);

            if (maxItem.Count == 0)
            {
                InitMaxItem(maxItem);
            }
        }
    }

    /// <summary>
    /// Appends ids 0 to maxImage - 1 without clearing the list first, so callers pass an empty
    /// list.
    /// </summary>
    public static void InitMaxItem(List<int> maxItem)
    {
        for (int i = 0; i < Matrix.maxImage; i++)
        {
            maxItem.Add(i);
        }
    }

    /// <summary>
    /// Returns an offset in [0, max - min] and never adds min; callers pass min 0. Random.Range can
    /// return 1.0, and Mathf.Min clamps that case: for 0..20, 1.0 * 21 = 21 becomes 20. If max is
    /// below min, it returns -1.
    /// </summary>
    public static int getRandomIndex(int min, int max)
    {
        return Mathf.Min((int)((Random.Range(0.000f, 1.000f) * (max - min + 1))), max - min);
    }


    /// <summary>
    /// Writes the id into one random free cell and then drops that position. Positions are unique,
    /// so Remove takes out exactly the chosen entry.
    /// </summary>
    public static void addIJ(int random_maxItem_tmp, List<Vector2> list_point)
    {
        int index = getRandomIndex(0, list_point.Count - 1);
        Vector2 vector2 = list_point[index];

        Grid[(int)vector2.x, (int)vector2.y] = random_maxItem_tmp;

        list_point.Remove(list_point[index]);
    }

    /// <summary>
    /// Logs the grid row by row using fixed indices for a 6 x 14 board; the indices don't follow
    /// row and col.
    /// </summary>
    public static void showMT()
    {
        Debug.Log("---------------------------");
        Debug.Log("------------MT-------------");
        Debug.Log(Matrix.Grid[0, 0] + " " + Matrix.Grid[0, 1] + " " + Matrix.Grid[0, 2] + " " + Matrix.Grid[0, 3] + " " + Matrix.Grid[0, 4] + " " + Matrix.Grid[0, 5] + " " + Matrix.Grid[0, 6] + " " + Matrix.Grid[0, 7] + " " + Matrix.Grid[0, 8] + " " + Matrix.Grid[0, 9] + " " + Matrix.Grid[0, 10] + " " + Matrix.Grid[0, 11] + " " + Matrix.Grid[0, 12] + " " + Matrix.Grid[0, 13]);
        Debug.Log(Matrix.Grid[1, 0] + " " + Matrix.Grid[1, 1] + " " + Matrix.Grid[1, 2] + " " + Matrix.Grid[1, 3] + " " + Matrix.Grid[1, 4] + " " + Matrix.Grid[1, 5] + " " + Matrix.Grid[1, 6] + " " + Matrix.Grid[1, 7] + " " + Matrix.Grid[1, 8] + " " + Matrix.Grid[1, 9] + " " + Matrix.Grid[1, 10] + " " + Matrix.Grid[1, 11] + " " + Matrix.Grid[1, 12] + " " + Matrix.Grid[1, 13]);
        Debug.Log(Matrix.Grid[2, 0] + " " + Matrix.Grid[2, 1] + " " + Matrix.Grid[2, 2] + " " + Matrix.Grid[2, 3] + " " + Matrix.Grid[2, 4] + " " + Matrix.Grid[2, 5] + " " + Matrix.Grid[2, 6] + " " + Matrix.Grid[2, 7] + " " + Matrix.Grid[2, 8] + " " + Matrix.Grid[2, 9] + " " + Matrix.Grid[2, 10] + " " + Matrix.Grid[2, 11] + " " + Matrix.Grid[2, 12] + " " + Matrix.Grid[2, 13]);
        Debug.Log(Matrix.Grid[3, 0] + " " + Matrix.Grid[3, 1] + " " + Matrix.Grid[3, 2] + " " + Matrix.Grid[3, 3] + " " + Matrix.Grid[3, 4] + " " + Matrix.Grid[3, 5] + " " + Matrix.Grid[3, 6] + " " + Matrix.Grid[3, 7] + " " + Matrix.Grid[3, 8] + " " + Matrix.Grid[3, 9] + " " + Matrix.Grid[3, 10] + " " + Matrix.Grid[3, 11] + " " + Matrix.Grid[3, 12] + " " + Matrix.Grid[3, 13]);
        Debug.Log(Matrix.Grid[4, 0] + " " + Matrix.Grid[4, 1] + " " + Matrix.Grid[4, 2] + " " + Matrix.Grid[4, 3] + " " + Matrix.Grid[4, 4] + " " + Matrix.Grid[4, 5] + " " + Matrix.Grid[4, 6] + " " + Matrix.Grid[4, 7] + " " + Matrix.Grid[4, 8] + " " + Matrix.Grid[4, 9] + " " + Matrix.Grid[4, 10] + " " + Matrix.Grid[4, 11] + " " + Matrix.Grid[4, 12] + " " + Matrix.Grid[4, 13]);
        Debug.Log(Matrix.Grid[5, 0] + " " + Matrix.Grid[5, 1] + " " + Matrix.Grid[5, 2] + " " + Matrix.Grid[5, 3] + " " + Matrix.Grid[5, 4] + " " + Matrix.Grid[5, 5] + " " + Matrix.Grid[5, 6] + " " + Matrix.Grid[5, 7] + " " + Matrix.Grid[5, 8] + " " + Matrix.Grid[5, 9] + " " + Matrix.Grid[5, 10] + " " + Matrix.Grid[5, 11] + " " + Matrix.Grid[5, 12] + " " + Matrix.Grid[5, 13]);
        Debug.Log("---------------------------");
    }
}
