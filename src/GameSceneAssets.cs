/*
 * Holds the ball, opponent ball, keeper and shooter from one spawned prefab. Each Unpack method
 * frees the objects a game mode needs and then destroys the rest.
 */
using UnityEngine;

public class GameSceneAssets : MonoBehaviour {

public Ball ball;
public Ball ballOpponent;
public Keeper keeper;
public Shooter shooter;

	public void UnpackForPenalty(){
		// Each object that must survive is unparented first, because destroying this root also
		// destroys its children.
		ball.transform.parent = null;
		keeper.transform.parent = null;
		shooter.transform.parent = null;
		Destroy(ballOpponent.gameObject);
		Destroy(gameObject);
	}
	public void UnpackForChallenge(){
		ball.transform.parent = null;
		keeper.transform.parent = null;
		Destroy(ballOpponent.gameObject);
		Destroy(shooter.gameObject);
		Destroy(gameObject);
	}
	public void UnpackForChallengeMP(){
		ball.transform.parent = null;
		ballOpponent.transform.parent = null;
		keeper.transform.parent = null;

		Destroy(shooter.gameObject);
		Destroy(gameObject);
	}
}
