/*
 * Plays a coin-award animation. AwardPlayer stops any award still running and clears its leftover
 * coins through SetupVault. It then stores the amount and starts the coroutine through the
 * parameterless StartAnimation, keeping its handle in award. The coroutine drops the vault in and
 * fades the counter in. It then flies the coins into the vault one at a time, counting up, and
 * finally lifts the vault back out of view.
 */
using System;
using System.Collections;
using UnityEngine;

public class CoinsAward : MonoBehaviour
{
	private IEnumerator StartAnimation(int numberOfCoins)
	{
		// The coin count was already passed in as numberOfCoins, so clearing the field here
		// doesn't shorten the loop below.
		this.coinCount = 0;
		this.points.text = "0";
		this.points.renderer.material.SetAlpha(0f);
		// The vault starts at local y 5 and is later moved to y 0. The same spot is used for its
		// exit and by SetupVault.
		this.vault.localPosition = new Vector3(-2f, 5f, 0f);
		// Zero coins gives an empty array, so the vault drops in and then rises again with the
		// counter left at 0.
		this.spawnedCoins = new Transform[numberOfCoins];
		for (int i = 0; i < numberOfCoins; i++)
		{
			this.spawnedCoins[i] = (UnityEngine.Object.Instantiate(this.coin) as Transform);
			this.spawnedCoins[i].parent = base.transform;
			this.spawnedCoins[i].localPosition = new Vector3(-2f, 2f, -0.05f);
			this.spawnedCoins[i].localScale = Vector3.one * 0.13f;
		}
		iTween.MoveTo(this.vault.gameObject, iTween.Hash(new object[]
		{
			"position",
			new Vector3(-2f, 0f, 0f),
			"islocal",
			true,
			"time",
			1f,
			"easetype",
			iTween.EaseType.easeOutBack
		}));
		// Waits for the 1 second vault drop before showing the counter.
		yield return new WaitForSeconds(1f);
		iTween.FadeTo(this.points.gameObject, iTween.Hash(new object[]
		{
			"alpha",
			1f,
			"time",
			0.25f,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.linear
		}));
		yield return new WaitForSeconds(0.25f);
		int pts = 0;
		// Each coin takes about 0.21 s, so 10 coins take about 2.1 s before the vault leaves.
		for (int j = 0; j < this.spawnedCoins.Length; j++)
		{
			iTween.MoveTo(this.spawnedCoins[j].gameObject, iTween.Hash(new object[]
			{
				"position",
				new Vector3(-2f, 0f, 0f),
				"islocal",
				true,
				"time",
				0.2f,
				"easetype",
				iTween.EaseType.linear
			}));
			pts++;
			this.points.text = pts.ToString();
			// The wait is slightly longer than the 0.2 s move, so each coin reaches the vault
			// before it is destroyed.
			yield return new WaitForSeconds(0.21f);
			UnityEngine.Object.Destroy(this.spawnedCoins[j].gameObject);
		}
		iTween.MoveTo(this.vault.gameObject, iTween.Hash(new object[]
		{
			"position",
			new Vector3(-2f, 5f, 0f),
			"islocal",
			true,
			"time",
			1f,
			"easetype",
			iTween.EaseType.easeInBack
		}));
		yield break;
	}

	/// <summary>
	/// Destroys coins left over from an interrupted award and puts the vault back at its hidden
	/// starting spot.
	/// </summary>
	public void SetupVault()
	{
		if (this.spawnedCoins != null && this.spawnedCoins.Length != 0)
		{
			for (int i = 0; i < this.spawnedCoins.Length; i++)
			{
				// Coins the coroutine already destroyed compare equal to null under Unity's
				// overloaded equality, so they are skipped here.
				if (this.spawnedCoins[i] != null)
				{
					UnityEngine.Object.Destroy(this.spawnedCoins[i].gameObject);
				}
			}
		}
		this.spawnedCoins = null;
		this.vault.localPosition = new Vector3(-2f, 5f, 0f);
	}

	public void AwardPlayer(int amount)
	{
		// An award still playing stops first, so it can't move or destroy the new award's coins.
		if (this.award != null)
		{
			base.StopCoroutine(this.award);
		}
		this.SetupVault();
		this.coinCount = amount;
		base.gameObject.SetActive(true);
		base.enabled = true;
		this.StartAnimation();
	}

	/// <summary>
	/// If the object is inactive, it activates itself and retries after 0.5 s instead of starting
	/// straight away.
	/// </summary>
	private void StartAnimation()
	{
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
			base.enabled = true;
			base.Invoke("StartAnimation", 0.5f);
			return;
		}
		if (!this.control.activeSelf)
		{
			this.control.SetActive(true);
		}
		// The handle is kept so AwardPlayer can stop this run when a new award begins.
		this.award = base.StartCoroutine(this.StartAnimation(this.coinCount));
	}

	public GameObject control;

	public TextMesh points;

	public Transform coin;

	public Transform vault;

	private int coinCount;

	/// <summary>
	/// Holds the coins of the current award, or null after SetupVault.
	/// </summary>
	private Transform[] spawnedCoins;

	private Coroutine award;
}
