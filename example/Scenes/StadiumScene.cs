using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// A stadium: the Initializator with the game-scene assets (ball, keeper, shooter), the goal's
	/// triggers, cameras, uniforms, sound, shadows and the UI prefabs of both modes. The ball's spot
	/// is the origin; the goal line is at z = 11, the posts at x = -3.66 and 3.66, the bar at 2.44.
	/// </summary>
	public static class StadiumScene
	{
		public const float GoalLine = 11f;

		public static void Build(int stadium)
		{
			BootScene.EnsureRater();
			GameObject root = Make.Obj("Stadium" + stadium, null);
			GameObject control = Make.Obj("GameControl", null);
			Initializator init = Make.Obj("Initializator", null).AddComponent<Initializator>();
			init.controlObject = control;
			init.levelObject = Make.Obj("Level", null, new Vector3(0, 0, GoalLine));
			init.resultsModelsAnchor = Make.Obj("ResultsAnchor", root.transform, new Vector3(0, 0, -3)).transform;
			init.resultsModelsPrefab = ResultsModels();
			init.gameSceneAssetsPrefab = GameSceneAssets();
			init.uiPenaltyPrefab = PenaltyUI.Build();
			ChallengeUI.Build(init);
			init.cams = Cameras(root.transform);
			init.ballMats = new Material[] { new Material("BallStandard"), new Material("BallChallenge") };
			init.audioControl = Make.Obj("AudioControl", root.transform).AddComponent<AudioControl>();
			init.stadiumEnvElement = Make.Obj("GoalNet", root.transform).AddComponent<StadiumEnvElement>();
			init.goalContact = Make.Obj("GoalContact", root.transform);
			ShadowController shadows = Make.Obj("Shadows", control.transform).AddComponent<ShadowController>();
			shadows.shadowedObjects = new List<Transform>();
			shadows.shadows = new List<Transform>();
			shadows.ballShadow = Make.Prefab("BallShadow").transform;
			shadows.playerShadow = Make.Prefab("PlayerShadow").transform;
			init.shadowController = shadows;
			init.fingerPrefab = Make.Prefab("TutorialFinger").transform;
			Make.Renderer(init.fingerPrefab.gameObject).sharedMaterial = Make.Picture("Finger");
			init.fadeForTutorialPrefab = Make.Prefab("TutorialFade");
			Make.Obj("Arrow", init.fadeForTutorialPrefab.transform);
			Goal(root.transform);
			Scenes.DebugOverlay();
		}

		static GameObject ResultsModels()
		{
			GameObject prefab = Make.Prefab("ResultsModels");
			ResultsModels models = prefab.AddComponent<ResultsModels>();
			models.player = Make.Obj("ResultsPlayer", prefab.transform).AddComponent<Animator>();
			return prefab;
		}

		/// <summary>
		/// The ball on its spot, the opponent's ball, the keeper on the goal line and the shooter.
		/// </summary>
		static GameObject GameSceneAssets()
		{
			GameObject prefab = Make.Prefab("GameSceneAssets");
			GameSceneAssets assets = prefab.AddComponent<GameSceneAssets>();
			assets.ball = Ball("Ball", prefab.transform);
			assets.ballOpponent = Ball("BallOpponent", prefab.transform);
			assets.ballOpponent.transform.localPosition = new Vector3(1, 0.11f, 0);

			GameObject keeper = Make.Obj("Keeper", prefab.transform, new Vector3(0, 0, GoalLine - 0.3f));
			Make.Renderer(keeper);
			KeeperClips(keeper);
			// The body, and the hands that the catch clips carry out: at rest they stay inside the body,
			// so a keeper who stays in the middle lets a shot 0.7 m off it go by.
			BoxCollider body = keeper.AddComponent<BoxCollider>();
			body.center = new Vector3(0, 0.95f, 0);
			body.size = new Vector3(0.8f, 1.9f, 0.5f);
			keeper.AddComponent<GameTrigger>().type = GameTrigger.Type.Keeper;
			GameObject hands = Make.Obj("KeeperHands", keeper.transform, new Vector3(0, HandsReach[0, 1], 0));
			hands.AddComponent<BoxCollider>().size = new Vector3(0.8f, 1.4f, 0.5f);
			hands.AddComponent<GameTrigger>().type = GameTrigger.Type.Keeper;
			assets.keeper = keeper.AddComponent<Keeper>();
			assets.keeper.hips = Make.Obj("KeeperHips", keeper.transform, new Vector3(0, 1, 0)).transform;

			GameObject shooter = Make.Obj("Shooter", prefab.transform, new Vector3(0.4f, 0, -1));
			Make.Renderer(shooter);
			Make.Animation(shooter, "idle", "strike_win");
			assets.shooter = shooter.AddComponent<Shooter>();
			assets.shooter.hips = Make.Obj("ShooterHips", shooter.transform, new Vector3(0, 1, 0)).transform;
			return prefab;
		}

		static readonly string[] KeeperClipNames = { "start_position", "right_high_catch", "left_high_catch", "right_long_catch",
			"left_long_catch", "central_high_catch", "central_low_catch", "central_catch" };

		/// <summary>
		/// The catch clips' placeholder art: where each carries the keeper's hands (x, y from his feet;
		/// his left is +x, as he faces the shooter), reached 0.2 s into the clip.
		/// </summary>
		static readonly float[,] HandsReach = { { 0, 1.2f }, { -1.6f, 1f }, { 1.6f, 1f }, { -2f, 0.5f }, { 2f, 0.5f }, { 0, 2f }, { 0, 0.3f }, { 0, 1f } };

		static void KeeperClips(GameObject keeper)
		{
			Animation animation = keeper.AddComponent<Animation>();
			for (int i = 0; i < KeeperClipNames.Length; i++)
			{
				AnimationClip clip = new AnimationClip();
				for (int axis = 0; axis < 2; axis++)
				{
					AnimationCurve curve = new AnimationCurve(new Keyframe(0, HandsReach[0, axis]), new Keyframe(0.2f, HandsReach[i, axis]));
					clip.SetCurve("KeeperHands", typeof(Transform), axis == 0 ? "localPosition.x" : "localPosition.y", curve);
				}
				animation.AddClip(clip, KeeperClipNames[i]);
			}
		}

		static Ball Ball(string name, Transform parent)
		{
			GameObject go = Make.Obj(name, parent, new Vector3(0, 0.11f, 0));
			Make.Renderer(go);
			go.AddComponent<SphereCollider>().radius = 0.11f;
			// The kick's impulse over 9 kg gives 24 to 34 m/s: the computer's highest shots go over
			// the bar, a firm swipe stays under it.
			go.AddComponent<Rigidbody>().mass = 9;
			return go.AddComponent<Ball>();
		}

		static GameSceneCameras Cameras(Transform root)
		{
			GameSceneCameras cams = new GameSceneCameras();
			cams.stadiumCam = Camera("StadiumCam", root);
			cams.shooterCam = Camera("ShooterCam", root);
			cams.keeperCam = Camera("KeeperCam", root);
			cams.coinFlipCam = Camera("CoinFlipCam", root);
			cams.matchResultsCam = Camera("MatchResultsCam", root);
			cams.challengeCam = Camera("ChallengeCam", root);
			cams.shooterCamAnim = Make.Animation(cams.shooterCam.gameObject, "ShooterCam@MoveIn", "ShooterCam@MoveAfterShot", "ShooterCam@GateCloseup");
			cams.stadiumCam.tag = "MainCamera";
			return cams;
		}

		static Camera Camera(string name, Transform root)
		{
			return Make.Obj(name, root).AddComponent<Camera>();
		}

		/// <summary>
		/// The goal's triggers: Goal inside the mouth (and below the grass, where a low shot would
		/// roll in), Gate for the posts and the bar, Miss around and behind.
		/// </summary>
		static void Goal(Transform root)
		{
			Trigger("GoalTrigger", root, GameTrigger.Type.Goal, true, new Vector3(0, -0.3f, GoalLine + 0.6f), new Vector3(7.2f, 5.4f, 1));
			Trigger("LeftPost", root, GameTrigger.Type.Gate, false, new Vector3(-3.72f, 1.25f, GoalLine), new Vector3(0.12f, 2.5f, 0.12f));
			Trigger("RightPost", root, GameTrigger.Type.Gate, false, new Vector3(3.72f, 1.25f, GoalLine), new Vector3(0.12f, 2.5f, 0.12f));
			Trigger("Crossbar", root, GameTrigger.Type.Gate, false, new Vector3(0, 2.5f, GoalLine), new Vector3(7.56f, 0.12f, 0.12f));
			Trigger("MissLeft", root, GameTrigger.Type.Miss, true, new Vector3(-13, 5, GoalLine + 1), new Vector3(18, 30, 4));
			Trigger("MissRight", root, GameTrigger.Type.Miss, true, new Vector3(13, 5, GoalLine + 1), new Vector3(18, 30, 4));
			Trigger("MissTop", root, GameTrigger.Type.Miss, true, new Vector3(0, 11.3f, GoalLine + 1), new Vector3(8, 17, 4));
			Trigger("MissBehind", root, GameTrigger.Type.Miss, true, new Vector3(0, 0, GoalLine + 4), new Vector3(60, 60, 2));
		}

		static void Trigger(string name, Transform root, GameTrigger.Type type, bool isTrigger, Vector3 center, Vector3 size)
		{
			GameObject go = Make.Obj(name, root, center);
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = isTrigger;
			go.AddComponent<GameTrigger>().type = type;
		}
	}
}
