/*
 * Builds the match scene once on load. It picks the match settings, spawns the results models and
 * the scene assets prefab, and attaches one game controller chosen by the mode. Each mode method
 * wires the UI, players, cameras, audio and shadows into that controller and calls its init. It
 * then unpacks the assets and discards the scene objects that mode does not use. Finally the
 * bootstrap object and the results anchor are destroyed and unused assets are unloaded.
 */
using UnityEngine;

public class Initializator : MonoBehaviour
{
	#region Variables
	
	/// <summary>
	/// The control object.
	/// </summary>
	public GameObject controlObject;

	/// <summary>
	/// The level object.
	/// </summary>
	public GameObject levelObject;

	/// <summary>
	/// The results models prefab.
	/// </summary>
	public GameObject resultsModelsPrefab;

	public GameObject gameSceneAssetsPrefab;

	public GameObject uiChallengePrefab;

	public GameObject uiPenaltyPrefab;

	public Transform resultsModelsAnchor;
	public Transform shield;
	public Transform box;
	public Transform can;
	public GameSceneCameras cams;
	public Uniforms uniforms;
	public Material[] ballMats;
	public AudioControl audioControl;
	public VariableEnvElement stadiumEnvElement;
	public GameObject goalContact;
	public ShadowController shadowController;
	public Transform booster;
	
	public Transform fingerPrefab;
	public GameObject fadeForTutorialPrefab;

	MatchInfo matchInfo;

	GameObject resultsObject;
	GameObject gameSceneObject;
	GameSceneAssets gameSceneScript;
	#endregion
	
	#region Unity Lifecycle
	
	private void Awake ()
	{
		// Falls back to a debug match when Global holds no match info, so the scene can start on
		// its own.
		matchInfo = (Global.matchInfo != null) ? Global.matchInfo : MatchInfo.DebugMatch();

		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Setup must come before CleanUp, which destroys the results anchor whose position,
		// rotation and parent the setup reads.
		SetupGameController();
		CleanUp();
	}
	
	#endregion
	
	#region Functions
	private void SetupGameController()
    {

		// The results models spawn at the anchor's pose and are later moved under the anchor's
		// parent, so they outlive the anchor.
		resultsObject = Instantiate(resultsModelsPrefab, resultsModelsAnchor.position, resultsModelsAnchor.rotation) as GameObject;
		gameSceneObject = Instantiate(gameSceneAssetsPrefab) as GameObject;
		gameSceneScript = gameSceneObject.GetComponent<GameSceneAssets>();

		switch (matchInfo.gameMode)
		{
			case MatchInfo.GameMode.ChallengeSP:
				ChallengeSP();
				break;
			
			case MatchInfo.GameMode.PenaltySP:
				PenaltySP();
				break;

			case MatchInfo.GameMode.Training:
				Training();
				break;
			
			case MatchInfo.GameMode.Tutorial:
				Tutorial();
				break;
			
			// Any other mode is played as a single-player penalty match.
			default:
				PenaltySP();
				break;
		}
	}

	void ChallengeSP() {
		// The controller is added at runtime onto the existing control object, and the later
		// references in this method point to this new component.
		GameControllerChallenge controlScript = controlObject.AddComponent<GameControllerChallenge>();

		GameObject UIGameObject = Instantiate(uiChallengePrefab) as GameObject;
		UIGameObject.transform.position = Vector3.zero;
		SPUIControl UIScript = UIGameObject.GetComponent<SPUIControl>();

		// The level controller gets the box, shield and can templates plus the controller, and it
		// is shared with the UI and the booster.
		LevelController levelControlScript = levelObject.AddComponent<LevelController>();
		levelControlScript.box = box;
		levelControlScript.shield = shield;
		levelControlScript.can = can;
		levelControlScript.control = controlScript;

		UIScript.control = controlScript;
		UIScript.levelController = levelControlScript;

		UIScript.swipeControl.control = controlScript;
		UIScript.popup.control = controlScript;
		UIScript.powerupPopup.control = controlScript;

		
		controlScript.ball = gameSceneScript.ball;
		controlScript.keeper = gameSceneScript.keeper;
		controlScript.levelController = levelControlScript;

		controlScript.cams = cams;
		controlScript.resultsModels = resultsObject.GetComponent<ResultsModels>();
		controlScript.resultsMaterial = uniforms.resultsMat;
		controlScript.ballMats = ballMats;
		
		controlScript.audioControl = audioControl;

		controlScript.ui = UIScript;
		// A fresh booster is cloned, named Booster, and then linked both ways with the level
		// controller.
		Transform boosterNew = Instantiate(booster) as Transform;
		boosterNew.name = "Booster";
		SPBooster boosterC = boosterNew.GetComponent<SPBooster>();
		boosterC.levelController = levelControlScript.transform;
		levelControlScript.booster = boosterC;

		// The ball gets a small shadow and the keeper's hips a large one. No shooter shadow is
		// added, since this mode destroys the shooter.
		shadowController.AddShadow(gameSceneScript.ball.transform, false);
		shadowController.AddShadow(gameSceneScript.keeper.hips, true);
		controlScript.InitMatch(matchInfo);
		// UnpackForChallenge keeps the ball and keeper and destroys the opponent ball, the shooter
		// and the prefab root.
		gameSceneScript.UnpackForChallenge();
		resultsObject.transform.parent = resultsModelsAnchor.parent;
		// This mode keeps the level object and drops the goal contact, while the penalty-style
		// modes do the reverse.
		Destroy(goalContact);
	}

	void PenaltySP() {
		GameControllerPenalty controlScript = controlObject.AddComponent<GameControllerPenalty>();

		GameObject UIGameObject = Instantiate(uiPenaltyPrefab) as GameObject;
		UIGameObject.transform.position = Vector3.zero;
		UIControl UIScript = UIGameObject.GetComponent<UIControl>();
		UIScript.control = controlScript;
		UIScript.swipeControl.control = controlScript;
		
		controlScript.ball = gameSceneScript.ball;
		controlScript.keeper = gameSceneScript.keeper;
		controlScript.shooter = gameSceneScript.shooter;
		
		controlScript.cams = cams;

		// Penalty-style controllers also receive the uniforms and the environment element that
		// changes between the keeper and shooter views.
		controlScript.uniforms = uniforms;
		controlScript.resultsModels = resultsObject.GetComponent<ResultsModels>();
		controlScript.resultsMaterial = uniforms.resultsMat;

		controlScript.envElement = stadiumEnvElement;

		controlScript.audioControl = audioControl;
		
		controlScript.ui = UIScript;

		shadowController.AddShadow(gameSceneScript.ball.transform, false);
		shadowController.AddShadow(gameSceneScript.keeper.hips, true);
		shadowController.AddShadow(gameSceneScript.shooter.hips, true);
		

		controlScript.Init(matchInfo);
		// UnpackForPenalty keeps the ball, keeper and shooter and destroys the opponent ball and
		// the prefab root.
		gameSceneScript.UnpackForPenalty();

		resultsObject.transform.parent = resultsModelsAnchor.parent;
		// Penalty-style modes use no obstacle level, so the level object is removed.
		Destroy(levelObject);
	}

	void Training() {
		GameControllerTraining controlScript = controlObject.AddComponent<GameControllerTraining>();

		GameObject UIGameObject = Instantiate(uiPenaltyPrefab) as GameObject;
		UIControl UIScript = UIGameObject.GetComponent<UIControl>();
		UIScript.control = controlScript;
		UIScript.swipeControl.control = controlScript;
		
		controlScript.ball = gameSceneScript.ball;
		controlScript.keeper = gameSceneScript.keeper;
		controlScript.shooter = gameSceneScript.shooter;
		
		controlScript.cams = cams;

		controlScript.uniforms = uniforms;
		controlScript.resultsModels = resultsObject.GetComponent<ResultsModels>();
		controlScript.resultsMaterial = uniforms.resultsMat;

		controlScript.envElement = stadiumEnvElement;

		controlScript.audioControl = audioControl;
		
		controlScript.ui = UIScript;

		shadowController.AddShadow(gameSceneScript.ball.transform, false);
		shadowController.AddShadow(gameSceneScript.keeper.hips, true);
		shadowController.AddShadow(gameSceneScript.shooter.hips, true);
		controlScript.Init(matchInfo);
		gameSceneScript.UnpackForPenalty();

		resultsObject.transform.parent = resultsModelsAnchor.parent;
		Destroy(levelObject);
	}

	void Tutorial() {
		GameControllerTutorial controlScript = controlObject.AddComponent<GameControllerTutorial>();

		GameObject UIGameObject = Instantiate(uiPenaltyPrefab) as GameObject;
		UIControl UIScript = UIGameObject.GetComponent<UIControl>();
		UIScript.control = controlScript;
		UIScript.swipeControl.control = controlScript;
		
		controlScript.ball = gameSceneScript.ball;
		controlScript.keeper = gameSceneScript.keeper;
		controlScript.shooter = gameSceneScript.shooter;
		
		controlScript.cams = cams;

		controlScript.uniforms = uniforms;
		controlScript.resultsModels = resultsObject.GetComponent<ResultsModels>();
		controlScript.resultsMaterial = uniforms.resultsMat;

		controlScript.envElement = stadiumEnvElement;

		controlScript.audioControl = audioControl;
		
		// Tutorial alone receives the finger pointer and fade prefabs.
		controlScript.fingerPrefab = fingerPrefab;
		controlScript.fadePrefab = fadeForTutorialPrefab;

		controlScript.ui = UIScript;

		shadowController.AddShadow(gameSceneScript.ball.transform, false);
		shadowController.AddShadow(gameSceneScript.keeper.hips, true);
		shadowController.AddShadow(gameSceneScript.shooter.hips, true);
		controlScript.Init(matchInfo);
		gameSceneScript.UnpackForPenalty();

		resultsObject.transform.parent = resultsModelsAnchor.parent;
		Destroy(levelObject);
	}

	void CleanUp() {
		// Reset Banner
		MIVEFEN.MoPub.Implementation.AdManager200.DestroyBanner();

		// Free the memory of the old scene
		Destroy(resultsModelsAnchor.gameObject);
		// Destroy takes effect at the end of the frame, so Awake finishes first, and this
		// bootstrap object is removed after its single use.
		Destroy(gameObject);
		// Unloads assets that are no longer referenced, such as leftovers from the previous scene.
		Resources.UnloadUnusedAssets();
	}
	#endregion
}
