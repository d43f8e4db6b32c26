using UnityEngine;

/// <summary>
/// One tile: its image _idItem and its cell, row _i and column _j.
/// </summary>
public class Item : MonoBehaviour
{
	public int _idItem;
	public int _i;
	public int _j;

	public void setScale (float scale)
	{
		transform.localScale = new Vector3 (scale, scale, 1);
	}

	public void setRotation (float angle)
	{
		transform.eulerAngles = new Vector3 (0, 0, angle);
	}

	public void removeItem ()
	{
		Destroy (gameObject);
	}
}
