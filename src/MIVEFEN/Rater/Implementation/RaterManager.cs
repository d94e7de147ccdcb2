/*
 * Drives a rate-this-app prompt in a Unity scene. It feeds static session counters into the shared
 * rater base, shows and hides the rater and thanks windows, and turns on a scene collider named
 * Curtain while the prompt is up. Start must run first: it loads and registers everything through
 * Init, then makes this object the singleton Instance. Game code calls IncreaseCounterAndShowRater
 * after a game, and UI buttons call RateHigh, RateLow or RateLater, which route through RateAction
 * to the base actions. SessionInfo holds the counters, which live only in memory except for the
 * launch count read from PlayerPrefs.
 */
using MIVEFEN.Rater.Controller;
using MIVEFEN.Rater.Standard;
using UnityEngine;

namespace MIVEFEN.Rater.Implementation
{
    public class RaterManager : StandardRaterBase<RaterManager>
    {
        public GameObject raterWindow;
        public GameObject thanksWindow;
        public bool DebugRater;
        private Vector3 scale;
        /// <summary>
        /// Only one trigger exists. IncreaseCounterAndShowRater always uses index 0, and the debug
        /// panel draws one button per entry.
        /// </summary>
        private string[] triggers = new string[]
        {
            "show_apprater_1",
        };
        /// <summary>
        /// Virtual 800x500 layout for the debug panel, which OnGUI scales to the real screen.
        /// </summary>
        private float originalWidth = 800f;
        private float originalHeight = 500f;
        
		/// <summary>
		/// Looks up the object named Curtain on every access, so it yields null when that object is
		/// missing or has no BoxCollider, and enableCurtain then does nothing.
		/// </summary>
		private BoxCollider curtainCollider {
			get {
				var curtainObject = GameObject.Find("Curtain");
				return curtainObject == null ? null : curtainObject.GetComponent<BoxCollider>();
			}
		}

		private void enableCurtain(bool enable = true)
		{
			if (curtainCollider != null)
			{
				curtainCollider.enabled = enable;
			}
		}
        
        /// <summary>
        /// OverrideInstance runs after Init so that Instance points at this scene object; without
        /// it, the first Instance access would build a separate StandardRater object.
        /// </summary>
        void Start()
        {
            DontDestroyOnLoad(this.gameObject);
            Init();
            OverrideInstance (this);
        }
        
        public override void Init()
        {
            Init (SessionGetter, GameCounterGetter, GameBalanceGetter, WonInARow, CanShowRaterWindow, ShowRaterWindow);
            // Analytics events from the base reach GoogleAnalyticsV4 through ReportToAnalytics.
            SetAnalyticsAction (ReportToAnalytics);
        }
        private static int SessionGetter()
        {
            return SessionInfo.Session;
        }
        
        private static int GameCounterGetter()
        {
            return SessionInfo.GameCounter;
        }
        
        private static int GameBalanceGetter()
        {
            return SessionInfo.GameBalance;
        }
        
        private static int WonInARow()
        {
            return SessionInfo.WonInARow;
        }
        
        /// <summary>
        /// Registered as the readiness check, it reports not ready while the rater window is
        /// already active, so an open window is not shown again.
        /// </summary>
        private bool CanShowRaterWindow()
        {
            return Instance != null && !Instance.raterWindow.activeSelf;
            
        }
        
        /// <summary>
        /// The curtain turned on here is turned off only by RateLater or HideThanksWindow.
        /// </summary>
        private void ShowRaterWindow()
        {
            raterWindow.SetActive(true);
			enableCurtain(true);
        }
        
        private void ReportToAnalytics(string category, string action)
        {
			// The label is fixed to "none" and the value to 0; only category and action come from
			// the base.
			GoogleAnalyticsV4.instance.LogEvent (category, action, "none", 0);

        }
        
        /// <summary>
        /// Counts a finished game, then asks the base about trigger 0. The returned flag is taken
        /// before Show runs, so it tells whether the checks passed at that moment; Show's own
        /// return value is dropped.
        /// </summary>
        public bool IncreaseCounterAndShowRater()
        {
            SessionInfo.GameCounter++;
            var result = CanShow(triggers[0]);
            Show (triggers[0]);
            return result;
        }
        
        public void Hide()
        {
            raterWindow.SetActive(false);
        }
        
        public void ShowThanksWindow()
        {
            thanksWindow.SetActive(true);
        }
        
        public void HideThanksWindow()
        {
            thanksWindow.SetActive(false);
			enableCurtain(false);
        }
        
        public void RateHigh()
        {
            RateAction ((int)RaterResult.High);
        }
        
        public void RateLow()
        {
            RateAction ((int)RaterResult.Low);
        }
        
        public void RateLater()
        {
            RateAction ((int)RaterResult.Later);
        }
        
        /// <summary>
        /// Values other than Later, Low and High fall to default and only hide the window. Later
        /// clears the curtain at once, while Low and High leave it on behind the thanks window
        /// until HideThanksWindow. Hide runs last in every case.
        /// </summary>
        public void RateAction(int rating)
        {
            switch (rating)
            {
                case (int)RaterResult.Later:
                    Instance.NoAction();
					enableCurtain(false);
                    break;
                case (int)RaterResult.Low:
                    Instance.LowAction();
                    Instance.ShowThanksWindow();
                    break;
                case (int)RaterResult.High:
                    Instance.HighAction();
                    Instance.ShowThanksWindow();
                    break;
                default:
                    break;
            }
            Instance.Hide();
        }
        
        void OnGUI()
        {
            if (DebugRater)
            {
                // On a 1600x1000 screen, for example, scale is (2, 2, 1), so the panel fills the
                // screen as it would at 800x500.
                scale.x = Screen.width/originalWidth;
                scale.y = Screen.height/originalHeight;
                scale.z = 1;
                // The previous matrix is restored at the end so that other GUI drawing is not
                // scaled.
                var svMat = GUI.matrix;
                GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
                
                // if we need to clear rater PlayerPrefs
                if (GUILayout.Button ("Reset")) {
                    SessionInfo.GameCounter = SessionInfo.WonInARow = 0;
                    // DeleteAll clears every PlayerPrefs key, including the launch count and the
                    // base's rated and skip keys.
                    PlayerPrefs.DeleteAll ();
                    PlayerPrefs.Save ();
                }
                
                GUILayout.BeginHorizontal();
                // Session comes from PlayerPrefs and is read-only here; the Add button beside it
                // increases GameCounter.
                GUILayout.Box("session: " + SessionInfo.Session);
                if (GUILayout.Button ("Add")) {
                    SessionInfo.GameCounter ++;
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                GUILayout.Box("gameCounter: " + SessionInfo.GameCounter); 
                if (GUILayout.Button ("Add game win")) {
                    SessionInfo.GameCounter ++;
                    SessionInfo.GameBalance ++;
                    SessionInfo.WonInARow ++;
                }
                if (GUILayout.Button ("Add game lose")) {
                    SessionInfo.GameCounter ++;
                    SessionInfo.GameBalance --;
                    SessionInfo.WonInARow = 0;
                }
                GUILayout.EndHorizontal();
                GUILayout.Box("gameBalance: " + SessionInfo.GameBalance);
                GUILayout.Box("wonInARow: " + SessionInfo.WonInARow);
                
                GUILayout.Space(30);
                
                foreach (var trigger in triggers) {
                    if (GUILayout.Button ("rater trigger: " + trigger)) {
                        Instance.Show(trigger);
                    }
                    // Shows the raw controller check result for each trigger, next to its button.
                    GUILayout.Box ("trigger " + trigger + ": " + Instance.GetDebugResultForTrigger(trigger));
                }
                
                GUILayout.Space(30);
                GUILayout.Box(Instance.GetDebugString());
                
                GUI.matrix = svMat;
            }
        }
    }
    
    /// <summary>
    /// Session is the stored launch count, defaulting to 0. The other counters live only in static
    /// fields and start at 0 on every run. GameWon and GameLost leave GameCounter alone, and
    /// GameBalance goes below zero after more losses than wins.
    /// </summary>
    public static class SessionInfo
    {
        public static int Session {
            get { return PlayerPrefs.GetInt("numberLaunch", 0); }
        }
        public static int GameCounter = 0;
        public static int GameBalance = 0;
        public static int WonInARow = 0;
        
        public static void GameWon() 
        {
            GameBalance++;
            WonInARow++;
        }
        public static void GameLost()
        {
            GameBalance--;
            WonInARow = 0;
        }
    }
}
