/*
 * Panel whose Sure button switches the game to the Game scene.
 */
using UnityEngine;

public class TeachCtrl : SceneCtrl {

	public void Sure()
	{
        GameManager.instance.ChangeTo(GameManager.SceneName.Game);
	}
}
