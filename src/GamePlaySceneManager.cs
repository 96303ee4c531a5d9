using System.Collections.Generic;
using UnityEngine;

/*
 * Runs a game round: the board, the seated customers, the score and the coins.
 */
public class GamePlaySceneManager : MonoBehaviour
{
	public enum GPSMState { justActive }

	public GPSMState currentState;
	public GameObject chainBox;
	public int score;
	public int animScore;
	public List<string> customersLeftImages = new List<string>();

	public void init()
	{
	}

	public void endGame()
	{
	}

	public void leaveGameScene()
	{
		GameState.instance.goToScene(GameState.instance.mainScene);
	}

	public void showCharDetail(GameObject customer)
	{
	}

	public void coinsStartSpawn(int amount, GameObject customer)
	{
	}

	public void customerFull(int amount, GameObject customer)
	{
	}

	public void immediate_Spawn_After_Destroy(GameObject customer)
	{
	}
}
