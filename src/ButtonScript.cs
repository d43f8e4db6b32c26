using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The methods that the scene's buttons call: hint, pause, and next level or replay.
/// </summary>
public class ButtonScript : MonoBehaviour
{
	public void onClickHint ()
	{
		if (ControlClick.numHint > 0) {
			ControlClick.numHint--;
			ControlClick.isHint = true;
		}
	}

	public void onClickPause ()
	{
		ControlClick.isPause = !ControlClick.isPause;
	}

	/// <summary>
	/// Next level on UIVictory and replay on UITimeOut: the scene loads again and ManagerItem reads the saved
	/// level and score, the next one after a win.
	/// </summary>
	public void onClickReload ()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}
}
