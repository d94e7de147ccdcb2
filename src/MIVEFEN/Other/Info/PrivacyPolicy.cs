/*
 * One-time privacy policy screen. A nonzero PlayerPrefs marker closes it at once. Otherwise Show
 * checks connectivity, downloads the text with a progress bar, splits it into paragraphs and
 * instantiates one Text object per paragraph. Update then keeps a sliding window of active
 * paragraphs, swapping one in and one out when the content is scrolled past either edge. Close
 * raises onClosed, stores the marker and destroys the object, so it is not shown again.
 */
using MIVEFEN.MoPub.Implementation;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN.MoPubLib;

namespace MIVEFEN.Other.Info
{
    public class PrivacyPolicy : MonoBehaviour
    {
        [Space(30), Header("Version 1.2.1"), Header("Privacy policy plugin By Northwind Studio")]
        public bool persistent;

        /// <summary>
        /// Set at the end of ParseData. Until then Update only watches for Escape.
        /// </summary>
        private bool doneGenerating;

        /// <summary>
        /// Both events are raised only with true.
        /// </summary>
        public static event System.Action<bool> onClosed;
        public static event System.Action<bool> onShow;

        #region Variables
        private string textErrorConnection = "No internet connection.";
        private string textErrorUnexpected = "Unexpected error occurred.";
        private string url = "http://marketing.northwind.example/privacy_policy.txt";

        private string playerPrefsMarker = "smigielko";

        public Text initialTextObject;
        public Text errorTextObject;

        public Button startButton;

        public Scrollbar progressBar;

        public RectTransform contentRect;
        public StoppableScroll stoppableScroll;
        public GameObject paragraphPrefab;

        public Scrollbar scroll;

        private float sumHeight;

        public Vector2 scrollRectSize;
        public Vector2 scrollrectPosition;

        public float tempValue;

        private RectTransform[] paragraphsObjs;
        public float[] sizes;
        public int currentMin, currentMax;
        #endregion

        private void Awake()
        {
            if (persistent)
            {
                DontDestroyOnLoad(gameObject);
            }
            // Runs Close, which raises onClosed and destroys this object before it can be shown.
            if (CheckPrefs())
            {
                Close();
                return;
            }
        }

        public void Close()
        {
            if (onClosed != null)
                onClosed.Invoke(true);
            SetPrefs();
            Destroy(gameObject);
        }

        public void Show()
        {
            // Raised before the marker check, so listeners may get onShow and then onClosed
            // immediately.
            if (onShow != null)
                onShow.Invoke(true);
            if (CheckPrefs())
            {
                Close();
                return;
            }

            startButton.gameObject.SetActive(false);

            StartCoroutine(CheckConnection((bool connection) =>
            {
                if (connection)
                {
                    DownloadData();
                }
                else
                {
                    errorTextObject.gameObject.SetActive(true);
                    initialTextObject.gameObject.SetActive(false);
                    errorTextObject.text = textErrorConnection;
                }
            }));
        }

        private bool CheckPrefs()
        {
            // GetInt returns 0 for a missing key, so a first run reads as not yet shown.
            if (PlayerPrefs.GetInt(playerPrefsMarker) != 0)
                return true;

            return false;
        }

        private void SetPrefs()
        {
            PlayerPrefs.SetInt(playerPrefsMarker, 1);
            // Writes the marker to storage right away instead of waiting for a normal quit.
            PlayerPrefs.Save();
        }
        #region Check internet connection
        private IEnumerator CheckConnection(System.Action<bool> callback)
        {
            WWW www = new WWW("http://google.com");

            yield return www;

            // Any request error counts as no connection.
            if (www.error != null)
            {
                callback.Invoke(false);
            }
            else
            {
                callback.Invoke(true);
            }
        }
        #endregion
        #region Download data
        private void DownloadData()
        {
            // Only the error flag is used, not the error text.
            StartCoroutine(Download((string data, bool error) =>
            {
                if (!error)
                {
                    ParseData(data);
                    scroll.gameObject.SetActive(true);
                }
                else
                {
                    errorTextObject.gameObject.SetActive(true);
                    initialTextObject.gameObject.SetActive(false);
                    errorTextObject.text = textErrorUnexpected;
                }
            }));
        }

        private IEnumerator Download(System.Action<string, bool> callback)
        {
            WWW www = new WWW(url);

            progressBar.gameObject.SetActive(true);
            startButton.gameObject.SetActive(false);
            initialTextObject.gameObject.SetActive(false);

            // Updates the progress bar once per frame until the request finishes.
            while (!www.isDone)
            {
                progressBar.size = Mathf.Clamp01(www.progress);
                yield return null;
            }

            progressBar.gameObject.SetActive(false);

            if (!string.IsNullOrEmpty(www.error))
            {
                callback.Invoke(www.error, true);
            }
            else
            {
                callback.Invoke(www.text, false);
            }
        }
        #endregion
        #region Parse data
        private void ParseData(string dataToParse)
        {
            // Paragraphs are split on blank lines with CRLF endings. Text that uses only LF stays
            // as one paragraph.
            string[] paragraphs = dataToParse.Split(new string[] { "\r\n\r\n" }, System.StringSplitOptions.None);

            paragraphsObjs = new RectTransform[paragraphs.Length];
            sizes = new float[paragraphs.Length];
            contentRect.gameObject.SetActive(true);
            for (int i = 0; i < paragraphs.Length; i++)
            {
                GameObject paragraphCopy = Instantiate(paragraphPrefab) as GameObject;
                Text paragraph = paragraphCopy.GetComponent<Text>();

                paragraph.text = paragraphs[i];
                paragraphCopy.transform.SetParent(contentRect, false);
                // Forces layout so the paragraph's height is current before sizeDelta is read.
                Canvas.ForceUpdateCanvases();
                paragraphsObjs[i] = paragraphCopy.GetComponent<RectTransform>();
                if (paragraphsObjs[i] == null)
                {
                }
                sizes[i] = paragraphCopy.GetComponent<RectTransform>().sizeDelta.y;
                sumHeight += sizes[i];
                // Only paragraphs 0–3 start active. The rest are turned on by Update as the user
                // scrolls.
                if (i > 3)
                {
                    paragraphCopy.SetActive(false);
                }
            }

            Canvas.ForceUpdateCanvases();

            Vector2 contentPos = contentRect.anchoredPosition;

            // Moves the content down by half its height, which matches the ±half-height edges
            // Update tests against.
            contentPos.y -= contentRect.sizeDelta.y / 2;

            contentRect.anchoredPosition = contentPos;

            doneGenerating = true;
        }
        #endregion
        #region Check scroll position
        private void Update()
        {
            if (!doneGenerating)
            {
                if (Input.GetKey(KeyCode.Escape))
                {
                    Close();
                }
                return;
            }

            scrollRectSize = contentRect.sizeDelta;
            scrollrectPosition = contentRect.anchoredPosition;
            tempValue = -(scrollRectSize.y / 2);

            // At the far edge, with paragraphs still left, the next one is shown and the oldest is
            // hidden.
            if (scrollrectPosition.y >= scrollRectSize.y / 2 && currentMax < paragraphsObjs.Length - 1)
            {
                currentMax++;
                paragraphsObjs[currentMax].transform.gameObject.SetActive(true);
                paragraphsObjs[currentMin].transform.gameObject.SetActive(false);

                Canvas.ForceUpdateCanvases();

                Vector2 contentPos = contentRect.anchoredPosition;

                // currentMax already names the new paragraph, while currentMin still names the
                // hidden one; it is only incremented afterwards. The shift is half of each height
                // plus 20, which keeps the visible text in place.
                contentPos.y -= (sizes[currentMax] / 2 + (20 + sizes[currentMin] / 2));

                currentMin++;

                contentRect.anchoredPosition = contentPos;
                // Stops the drag in progress so momentum does not run on across the jump.
                stoppableScroll.StopDrag();
            }
            // FloorToInt compares whole units for the opposite edge.
            if (Mathf.FloorToInt(scrollrectPosition.y) <= Mathf.FloorToInt(-(scrollRectSize.y / 2)) && currentMin > 0)
            {
                currentMin--;
                paragraphsObjs[currentMax].transform.gameObject.SetActive(false);
                paragraphsObjs[currentMin].transform.gameObject.SetActive(true);

                Canvas.ForceUpdateCanvases();

                Vector2 contentPos = contentRect.anchoredPosition;

                // currentMin already names the restored paragraph, and currentMax still names the
                // hidden one until it is decremented, so this shift mirrors the forward one.
                contentPos.y += (sizes[currentMax] / 2 + (20 + sizes[currentMin] / 2));

                currentMax--;

                contentRect.anchoredPosition = contentPos;

                stoppableScroll.StopDrag();
            }
        }
        #endregion
    }
}
