/*
 * Plays the reveal of the end-of-match result panel. ShowResults turns the panel on, moves both
 * bars to outOfScreenX and flattens the underlay. It then queues iTween moves and scales: the bars
 * slide in from 0.5s to 1.0s, and the bottom bar drops while the underlay grows from 1.1s to 1.6s.
 * It also starts AppearCoroutine, which hides every label at once and shows them in turn from
 * 1.15s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SPResultPane : MonoBehaviour
{
    
    public TextMesh goalsPlayer;
   
    public GameObject nextChallenge,MPPlayAgain,playAgain;
    public Renderer result;
    public Material resultWinMat,resultLoseMat;
    
    public GameObject topBar;
    public GameObject underlay;
    public GameObject bottomBar;

    public float outOfScreenX;
    public float bottomBarY;
    public float underlayScaleY;

    // all the nodes under "ResultContainer"
    public GameObject[] labelsToFadeIn;

    public CoinsAward coinsAward;

    private bool isPlayAgainShowing;

    public void ShowResults(MatchInfo matchInfo, int score)
    {
        gameObject.SetActive( true );

        // init new pos
        Vector3 pos = topBar.transform.position;
        pos.x = outOfScreenX;
        // Both bars take the top bar's position with only x changed, so the bottom bar also takes
        // the top bar's y until the later tween moves it to bottomBarY.
        topBar.transform.position = bottomBar.transform.position = pos;

        // init scale
        Vector3 scale = underlay.transform.localScale;
        // Near-zero height, so the later ScaleTo appears to grow the underlay from nothing up to
        // underlayScaleY.
        scale.y = 0.001f;
        underlay.transform.localScale = scale;

        // animation
        iTween.MoveTo( topBar, iTween.Hash(
            "x",            0f,
            "time",         0.5f,
            "delay",        0.5f,
            "islocal",      true,
            "easetype",     iTween.EaseType.linear
        ) );

        iTween.MoveTo( bottomBar, iTween.Hash(
            "x",            0f,
            "time",         0.5f,
            "delay",        0.5f,
            "islocal",      true,
            "easetype",     iTween.EaseType.linear
        ) );

        // The 1.1s delay starts this tween after the slide-in above ends at 1.0s, so the bottom
        // bar moves sideways first and then vertically.
        iTween.MoveTo( bottomBar, iTween.Hash(
            "y",            bottomBarY,
            "delay",        1.1f,
            "time",         0.5f,
            "islocal",      true
        ) );
        
        // backgorund -> 0 -> underlay.transform.localScale.y
        iTween.ScaleTo( underlay, iTween.Hash(
            "y",            underlayScaleY,
            "delay",        1.1f,
            "time",         0.5f
        ) );


        // result labels
        StartCoroutine( "AppearCoroutine" );

        goalsPlayer.text = score.ToString();

        // win lose image
        result.gameObject.SetActive( false );

        //End turn state buttons
        MPPlayAgain.SetActive(false);
        playAgain.SetActive(true);
    }

    private IEnumerator AppearCoroutine()
    {
        // One random vector of length 0.01 is shared by every label, so they all shake the same
        // way.
        Vector3 amount = UnityEngine.Random.onUnitSphere * 0.01f;

        foreach( GameObject go in labelsToFadeIn ) go.renderer.enabled = false;

        // 1.15s lines up with the underlay, which starts growing at 1.1s.
        yield return new WaitForSeconds( 1.15f );

        foreach( GameObject go in labelsToFadeIn )
        {
            go.renderer.enabled = true;
            iTween.ShakeScale( go, amount, 0.5f );
            // A 0.01s gap between labels staggers their appearance.
            yield return new WaitForSeconds( 0.01f );
        }

        yield return null;
    }
}
