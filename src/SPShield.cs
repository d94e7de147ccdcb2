/*
 * Acts as a scoring target that reacts when a collider hits it. The first ball hit while the
 * target is active adds reward to the controller's score, doubled when a child named "Booster"
 * exists. That hit marks the target as spent with a new material. Later ball hits subtract the
 * same amount. In OnlyTimeMode, RestartMat reactivates the target 3s after the hit. Every scoring
 * hit spawns a floating number through ShowText, and RemoveText destroys it once it has faded.
 */
using UnityEngine;

public class SPShield : MonoBehaviour
{
    public GameControllerChallenge control;
    
    public AudioSource shieldHit;
    public GameObject shieldPrefab;
    public Material shieldMat;
    public Transform points;
    public Renderer mr;
    public int reward;
    public Material pointsMat,opponentPointsMat;
    public Transform[] path;

    private Vector3 startPosition;
    private Material startMaterial;
	private bool boosterActive = false;
    private bool isActive;
    public int positionInList = -1;

    void Start()
    {
        isActive = true;
        startMaterial = mr.material;
        // Popups are placed at this local position after being parented to this shield, so they
        // start where the path starts.
        startPosition = path[0].localPosition;
		boosterActive = false;

        shieldHit.volume = Options.soundVolume;
    }

    void Update()
    {
        // Checked every frame, so adding or removing a "Booster" child changes the reward from the
        // next hit onward.
        if (this.transform.Find("Booster"))
        {
            boosterActive = true;
        }
        else
        {
            boosterActive = false;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (isActive)
        {
            // Spins on any collision while active, not only balls, and before isActive is cleared,
            // so the hit that deactivates the shield still spins it.
            iTween.RotateBy(shieldPrefab, iTween.Hash("amount", new Vector3(0f, -2f, 0f), "isLocal", true, "time", 3f, "easetype", iTween.EaseType.easeOutBack));
        }

        if (collision.collider.name == "Ball")
        {
            if (!isActive)
            {
                // A ball hitting a spent shield costs points, for example reward 10 with booster
                // gives -20.
                control.IncreaseScore((boosterActive ? (-2) * reward : -reward));
                ShowText((boosterActive ? (-2) * reward : -reward), false);
            }
            else
            {
                isActive = false;

                control.IncreaseScore((boosterActive ? 2 * reward : reward));
                shieldHit.Play();

                ShowText((boosterActive ? 2 * reward : reward), false);
                // The new material copy shows the shield as spent until RestartMat puts back the
                // start material.
                mr.material = (Material)Instantiate(shieldMat);

                // Restart Mat
                if (control.levelController.currentLevelMode == LevelMode.OnlyTimeMode)
                {
                    // In other modes the shield stays spent for the rest of the match.
                    this.Invoke("RestartMat", 3f);
                }
            }

        }

    }

    void ShowText(int amount, bool opponent)
    {
        Transform newPoint = (Transform)Instantiate(points);

        // Only positive values get a "+", so 5 shows "+5" while -5 already carries its minus sign
        // and 0 shows "0".
        if (amount > 0)
            newPoint.GetComponent<TextMesh>().text = "+" + amount.ToString();
        else
            newPoint.GetComponent<TextMesh>().text = "" + amount.ToString();

        // Every call in this file passes false, so pointsMat is used.
        if (opponent)
            newPoint.renderer.material = opponentPointsMat;
        else
            newPoint.renderer.material = pointsMat;

        // Parenting comes before setting localPosition so that startPosition is read in this
        // shield's space.
        newPoint.parent = transform;

        newPoint.localPosition = startPosition;

        iTween.FadeTo(newPoint.gameObject, iTween.Hash(
            "alpha",    1f,
            "time",     0.5f,
            "easetype", iTween.EaseType.linear
        ) );

        iTween.MoveTo(newPoint.gameObject, iTween.Hash(
            "path",         path,
            "movetopath",   false,
            "time",         2f,
            "easetype",     iTween.EaseType.easeInSine
        ) );

        iTween.ScaleAdd(newPoint.gameObject, iTween.Hash(
            "amount",       new Vector3( 0.1f, 0.1f, 0.1f ),
            "time",         2f,
            "easetype",     iTween.EaseType.linear  )
        );

        // Starts at 1s and lasts 1s, ending together with the 2s move; RemoveText then runs on
        // this shield and receives the popup.
        iTween.FadeTo(newPoint.gameObject, iTween.Hash(
            "alpha",                0f,
            "time",                 1f,
            "easetype",             iTween.EaseType.linear,
            "delay",                1f,
            "oncompletetarget",     gameObject,
            "oncompleteparams",     newPoint.gameObject,
            "oncomplete",           "RemoveText"
        ) );
    }

    void RemoveText(GameObject popup)
    {
        Destroy(popup);
    }


    public void RestartMat()
    {
        isActive = true;
        // The copy made at the hit is freed as the start material comes back.
        Destroy(mr.material);
        mr.material = startMaterial;
    }
}
