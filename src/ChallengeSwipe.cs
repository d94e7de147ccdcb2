/*
 * Holds the carousel position that all challenge cards share and lays the cards out from it: card
 * i sits at x = 40·(position+i), at depth |30·(position+i)|, with alpha 1−|x|/400, so the centred
 * card is nearest and opaque. Dragging turns pointer movement into position changes, and a release
 * after more than 0.15 s eases to the nearest whole position. Init builds panes and must run
 * first.
 */
using UnityEngine;

public class ChallengeSwipe : MonoBehaviour
{

    public ChallengePane control;
    public ChallengeCard[] challengeCards;
    public Transform[] panes;

    /// <summary>
    /// 0 centres card 0, and -k centres card k.
    /// </summary>
    private float actualPosition;
    public float ActualPosition { get { return actualPosition; } set { actualPosition = value; } }

    private float startPosition;
    private float touchDownTime;

    public void Init()
    {
        actualPosition = 0;

        panes = new Transform[challengeCards.Length];

        for (int i = 0; i < panes.Length; i++)
        {
            panes[i] = challengeCards[i].transform;
            panes[i].localPosition = new Vector3(40 * i, 25, Mathf.Abs(30 * i));
            panes[i].localScale = Vector3.one * 70;

            // Equals 1−|40·i|/400, the same alpha the drag and snap code use.
            challengeCards[i].SetAlpha(1 - i / 10f);
        }
    }

    public void OnTouchDown()
    {
        StopCoroutine("SetAtNearest");
        touchDownTime = Time.time;

        // The negated viewport x is stored, so adding the current x in OnTouchDrag gives the
        // movement since the last event.
        startPosition = -Camera.main.ScreenToViewportPoint(Input.mousePosition).x * panes.Length;
    }

    public void OnTouchDrag()
    {
        // A full screen width moves by the card count. With 5 cards, going from viewport x 0.5 to
        // 0.6 adds 0.5 positions.
        actualPosition += startPosition + Camera.main.ScreenToViewportPoint(Input.mousePosition).x * panes.Length;

        if (actualPosition > 0)
            actualPosition = 0;
        else if (actualPosition < -(panes.Length - 1))
            actualPosition = -(panes.Length - 1);

        // Resets the baseline so each drag event applies only its own movement.
        startPosition = -Camera.main.ScreenToViewportPoint(Input.mousePosition).x * panes.Length;

        for (int i = 0; i < panes.Length; i++)
        {
            panes[i].localPosition = new Vector3(40 * (actualPosition + i), 25, Mathf.Abs(30 * (actualPosition + i)));
            challengeCards[i].SetAlpha(1f - Mathf.Abs(panes[i].localPosition.x / 400f));
        }
    }

    public void OnTouchUp()
    {
        // Shorter presses count as taps, which ChallengeCard handles.
        if (Time.time - touchDownTime > .15f)
            StartCoroutine("SetAtNearest");
    }

    public System.Collections.IEnumerator SetAtNearest()
    {
        // Steps of 0.004, about one per frame, until the position is within 0.01 of a whole
        // number. An offset of 0.3 takes about 75 steps.
        if (actualPosition - Mathf.RoundToInt(actualPosition) > 0.01)
        {
            actualPosition -= 0.004f;
            yield return new WaitForSeconds(0.00001f);
            StartCoroutine("SetAtNearest");
        }
        else if (actualPosition - Mathf.RoundToInt(actualPosition) < -0.01)
        {
            actualPosition += 0.004f;
            yield return new WaitForSeconds(0.00001f);
            StartCoroutine("SetAtNearest");
        }
        else
        {
            actualPosition = Mathf.RoundToInt(actualPosition);
        }

        for (int i = 0; i < panes.Length; i++)
        {
            panes[i].localPosition = new Vector3(40 * (actualPosition + i), 25, Mathf.Abs(30 * (actualPosition + i)));
            challengeCards[i].SetAlpha(1f - Mathf.Abs(panes[i].localPosition.x / 400f));
        }
    }

    private void OnMouseDown()
    {
        OnTouchDown();
    }

    private void OnMouseDrag()
    {
        OnTouchDrag();
    }

    private void OnMouseUp()
    {
        OnTouchUp();
    }
}
