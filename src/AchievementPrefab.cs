/*
 * Shows one achievement row, or a pop-up notification that grows into view, stays four seconds,
 * shrinks and destroys itself. The static AchievementsController.isUnlocking flag lets one
 * notification play at a time: StartInScene plays at once when the flag is clear, otherwise it
 * polls each second until the flag clears.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Achievement notification that destroys itself after it is shown
/// </summary>
public class AchievementPrefab : MonoBehaviour
{
	public TextMesh achievementName;
	public TextMesh description;
	public MeshRenderer background;
	public bool isUnlocked;
	public GameObject closeButton;

	public void StartInScene()
	{
		if(!AchievementsController.isUnlocking)
			StartCoroutine("ShowNotification");
		else
			WaitInQueue();
	}

	void WaitInQueue()
	{
		if(AchievementsController.isUnlocking)
			Invoke("WaitInQueue", 1.0f);
		else
			StartCoroutine("ShowNotification");
	}

	IEnumerator ShowNotification()
	{
		AchievementsController.isUnlocking = true;
		// The Menu scene uses a large scale on the Default layer; other scenes use a small scale
		// on the UI layer, and every child gets the same layer.
		if(Application.loadedLevelName == "Menu")
		{
			transform.position = new Vector3(-24, 62, 360);
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(80.0f,10.0f,1),"time",0.5f, "easetype",iTween.EaseType.linear));
			gameObject.layer = LayerMask.NameToLayer("Default");
			foreach(Transform tf in transform)
				tf.gameObject.layer = LayerMask.NameToLayer("Default");
		}
		else
		{
			transform.position = new Vector3(0, 0.75f, 4.0f);
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(2.0f,0.25f,0.1f),"time",0.5f, "easetype",iTween.EaseType.linear));
			gameObject.layer = LayerMask.NameToLayer("UI");
			foreach(Transform tf in transform)
				tf.gameObject.layer = LayerMask.NameToLayer("UI");
		}

		yield return new WaitForSeconds(4.0f);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.zero,"time",0.5f, "easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		AchievementsController.isUnlocking = false;
		Destroy(gameObject);
	}

	/// <summary>
	/// Dismisses the notification early; CleanUp runs after the 0.5 s shrink and clears the flag,
	/// which the stopped coroutine would otherwise have cleared.
	/// </summary>
	void Close()
	{
		StopCoroutine("ShowNotification");
		iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.zero,"time",0.5f,"easetype",iTween.EaseType.linear));
		Invoke("CleanUp", 0.6f);
	}

	void CleanUp()
	{
		AchievementsController.isUnlocking = false;
		Destroy(gameObject);
	}
}
