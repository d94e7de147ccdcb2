/*
 * Represents one card in a challenge carousel: it sets its own locked state, passes mouse input to
 * the shared ChallengeSwipe, and turns a short tap into picking the centred unlocked card or
 * sliding the carousel until this card is centred. The carousel position lives in ChallengeSwipe,
 * and this card reads and writes it directly.
 */
using UnityEngine;

public class ChallengeCard : MonoBehaviour
{
    public ChallengeSwipe control;

    public GameObject inside;
    public GameObject padlock;

    public LevelMode levelMode;

    public bool isLocked;

    private float touchDownTime;

    public void Init()
    {
        // Each full block of challengesInMode unlocked challenges opens one more mode. With 10 per
        // mode and 12 unlocked, for example, only BallsAndTimeMode stays locked.
        if (Global.unlockedChallenge < Global.challengesInMode)
        {
            if (levelMode == LevelMode.OnlyTimeMode || levelMode == LevelMode.BallsAndTimeMode)
                Lock();
            else
                Unlock();
        }
        else if (Global.unlockedChallenge < 2 * Global.challengesInMode)
        {
            if (levelMode == LevelMode.BallsAndTimeMode)
                Lock();
            else
                Unlock();
        }
        else
        {
            Unlock();
        }
    }

    public void SetAlpha(float alpha)
    {
        GetComponent<Renderer>().material.SetAlpha(alpha);
        inside.GetComponent<Renderer>().material.SetAlpha(alpha);
        padlock.GetComponent<Renderer>().material.SetAlpha(alpha);
    }

    public void Lock()
    {
        padlock.SetActive(true);
        isLocked = true;
    }

    public void Unlock()
    {
        padlock.SetActive(false);
        isLocked = false;
    }

    private void OnTouchDown()
    {
        // Cancels a slide still running on this card so the new press takes over.
        StopCoroutine("SetAtZero");
        control.OnTouchDown();

        touchDownTime = Time.time;
    }

    private void OnTouchUp()
    {
        control.OnTouchUp();

        // Dragging keeps the position between 0 and -(count-1), so -2.4 rounds to card 2, the one
        // nearest the centre.
        int index = Mathf.Abs(Mathf.RoundToInt(control.ActualPosition));

        if (Time.time - touchDownTime < .15f)
        {
            // x is exactly 0 only when this card is centred. Any other tap runs SetAtZero instead.
            if (transform.localPosition.x == 0 && !control.challengeCards[index].isLocked)
                control.control.GoToPick(index);
            else
                StartCoroutine("SetAtZero");
        }
    }

    private void OnTouchDrag()
    {
        control.OnTouchDrag();
    }

    private System.Collections.IEnumerator SetAtZero()
    {
        // Each pass moves the carousel 0.04 positions (1.6 units of x) toward centring this card,
        // waits about a frame, and restarts by name so OnTouchDown can stop it. Within 1 unit of
        // the centre it rounds to a whole position.
        if (transform.localPosition.x > 1)
        {
            control.ActualPosition -= 0.04f;
            yield return new WaitForSeconds(0.00001f);
            StartCoroutine("SetAtZero");
        }
        else if (transform.localPosition.x < -1)
        {
            control.ActualPosition += 0.04f;
            yield return new WaitForSeconds(0.00001f);
            StartCoroutine("SetAtZero");
        }
        else
        {
            control.ActualPosition = Mathf.RoundToInt(control.ActualPosition);
        }

        for (int i = 0; i < control.panes.Length; i++)
        {
            control.panes[i].localPosition = new Vector3(40 * (control.ActualPosition + i), 25, Mathf.Abs(30 * (control.ActualPosition + i)));
            control.challengeCards[i].SetAlpha(1f - Mathf.Abs(control.panes[i].localPosition.x / 400));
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
        OnTouchUp ();
    }
}
