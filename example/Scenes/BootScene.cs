/*
 * Builds the first scene. It makes a Loader holding a privacy policy popup that starts inactive,
 * the rater window unless one already exists, a notifications manager, two rewarded-video buttons
 * that share one reward popup, and the debug overlay when --debug is set. Everything is made
 * through Make, so once Build returns, Make.Scene fills the fields it left unset.
 */
using MIVEFEN.Other.Info;
using MIVEFEN.Rater.Implementation;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The first scene: the loader with the privacy policy popup, the rater, the reminders and the
	/// rewarded-video buttons, which stay for the whole run.
	/// </summary>
	public static class BootScene
	{
		public static void Build()
		{
			Loader loader = Make.Obj("Loader", null).AddComponent<Loader>();
			loader.privacyPolicyPopup = Policy();
			EnsureRater();
			Make.Obj("NotificationsManager", null).AddComponent<NotificationsManager>();
			VideoButtons();
			Scenes.DebugOverlay();
		}

		static GameObject Policy()
		{
			// The popup is made inactive, so none of its texts or buttons show or take taps until
			// it is activated.
			GameObject popup = Make.Inactive("PrivacyPolicy", null);
			PrivacyPolicy policy = popup.AddComponent<PrivacyPolicy>();
			policy.initialTextObject = Make.UIText("PolicyIntro", popup.transform, "We respect your privacy. Tap Start to read our privacy policy, or Close to go on.");
			policy.errorTextObject = Make.UIText("PolicyError", popup.transform, "");
			// The error text and the progress and scroll bars below start hidden, so the popup
			// first shows only the intro and its two buttons.
			policy.errorTextObject.gameObject.SetActive(false);
			policy.startButton = Make.Button("PolicyStart", popup.transform, policy, "Show");
			Make.Button("PolicyClose", popup.transform, policy, "Close");
			policy.progressBar = Make.UI("PolicyProgress", popup.transform).AddComponent<UnityEngine.UI.Scrollbar>();
			policy.progressBar.gameObject.SetActive(false);
			policy.scroll = Make.UI("PolicyScrollbar", popup.transform).AddComponent<UnityEngine.UI.Scrollbar>();
			policy.scroll.gameObject.SetActive(false);
			GameObject view = Make.UI("PolicyView", popup.transform);
			policy.stoppableScroll = view.AddComponent<StoppableScroll>();
			// Make.UI creates the object with a RectTransform, so this cast holds.
			policy.contentRect = (RectTransform)Make.UI("PolicyContent", view.transform).transform;
			policy.contentRect.gameObject.SetActive(false);
			policy.stoppableScroll.content = policy.contentRect;
			// The window of paragraphs the code keeps showing at first: 0 to 3.
			policy.currentMin = 0;
			policy.currentMax = 3;
			// The paragraph prefab has no parent and is handed to Engine.Prefab before its Text is
			// added. It ends up with a Text component and nothing else.
			GameObject paragraph = Make.UI("Paragraph", null);
			Engine.Prefab(paragraph);
			paragraph.AddComponent<UnityEngine.UI.Text>();
			policy.paragraphPrefab = paragraph;
			return popup;
		}

		/// <summary>
		/// The rater lives from the first scene on; a scene played on its own makes it too.
		/// </summary>
		public static void EnsureRater()
		{
			// Boot, Menu and Loader all call this. The check keeps a second rater from appearing
			// when one is already in the scene.
			if (Object.FindObjectOfType<RaterManager>() != null)
			{
				return;
			}
			GameObject root = Make.Obj("RaterManager", null);
			RaterManager rater = root.AddComponent<RaterManager>();
			// DebugRater follows --debug, and it is false if Start has not set Options.
			rater.DebugRater = Runner.Options != null && Runner.Options.debug;
			// Both windows start inactive under the rater's root. Their buttons call the rater's
			// methods by name.
			rater.raterWindow = Make.Inactive("RaterWindow", root.transform);
			Make.Text("RaterQuestion", rater.raterWindow.transform, "Do you enjoy the game?");
			Make.Button("RateHigh", rater.raterWindow.transform, rater, "RateHigh");
			Make.Button("RateLow", rater.raterWindow.transform, rater, "RateLow");
			Make.Button("RateLater", rater.raterWindow.transform, rater, "RateLater");
			rater.thanksWindow = Make.Inactive("ThanksWindow", root.transform);
			Make.Text("ThanksText", rater.thanksWindow.transform, "Thank you for your rating!");
			Make.Button("ThanksClose", rater.thanksWindow.transform, rater, "HideThanksWindow");
		}

		/// <summary>
		/// The rewarded-video buttons of the menu and the shop; InstantVideo keeps their parent.
		/// </summary>
		static void VideoButtons()
		{
			GameObject buttons = Make.Obj("VideoButtons", null);
			InstantVideo video = Make.Tappable("VideoButton", buttons.transform).AddComponent<InstantVideo>();
			video.yMoveOffset = 150;
			// The generic Button sits on the same object as InstantVideo, and its control is the
			// video script, so a tap on VideoButton calls PlayVideo.
			Make.Add<Button>(video.gameObject).control = video;
			video.GetComponent<Button>().methodToCall = "PlayVideo";
			video.rewardPopup = Make.Inactive("RewardPopup", buttons.transform);
			Make.Text("RewardText", video.rewardPopup.transform, "You got 50 coins!");
			Make.Obj("Shine", video.transform).AddComponent<ShineAdColony>();
			InstantVideoTop top = Make.Tappable("ShopVideoButton", buttons.transform).AddComponent<InstantVideoTop>();
			top.yMoveOffset = 150;
			Make.Add<Button>(top.gameObject).control = top;
			top.GetComponent<Button>().methodToCall = "PlayVideo";
			// The shop button reuses the first button's popup object instead of making its own.
			top.rewardPopup = video.rewardPopup;
		}
	}
}
