/*
 * Holds the version number as one public compile-time string constant.
 */
using UnityEngine;

public class AMMSettings  {
	public const string VERSION_NUMBER = "1.5";
}
