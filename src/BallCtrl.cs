using UnityEngine;

/// <summary>
/// The ball. Throwing and scoring are not here; while the ball is in play (control on and a hoop
/// side picked) the round's clock runs, which StartGame, Resurrection and GameFinish stop.
/// </summary>
public class BallCtrl : MonoBehaviour
{
	/// <summary>
	/// True while the player may throw; the countdown sets it.
	/// </summary>
	public static bool bo_control;

	void Update()
	{
		if (bo_control && !GameCtrl.bo_readtime && GameCtrl.instance.CurrentDirection != 0)
			GameCtrl.bo_readtime = true;
	}
}
