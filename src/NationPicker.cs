using UnityEngine;

/// <summary>
/// One flag of the team pick: a tap picks its nation, or opens the unlock window while the team is
/// locked.
/// </summary>
public class NationPicker : MonoBehaviour
{
	public NationPickPane pane;
	public int nationNum;
	public GameObject padlock;
	public TextMesh label;
	public GameObject selectedMark;

	private bool unlocked = true;
	private bool selected;

	private void Awake()
	{
		// The flag is painted for its nation by NationPickPages. The handler is removed in OnDestroy
		// so the static event holds no destroyed flags.
		Unlockables.ItemUnlockedEvent += RefreshLockStatus;
	}

	private void OnDestroy()
	{
		Unlockables.ItemUnlockedEvent -= RefreshLockStatus;
	}

	/// <summary>
	/// Paints the flag for its nation: grey with the padlock while locked, with the selection mark
	/// while selected.
	/// </summary>
	public void RefreshLockStatus()
	{
		unlocked = Unlockables.teams[nationNum];
		renderer.material.SetGray(unlocked ? 1f : 0.5f);
		if (padlock != null)
		{
			padlock.SetActive(!unlocked);
		}
		selectedMark.SetActive(selected);
	}

	public void Depaint()
	{
		if (padlock != null)
		{
			padlock.SetActive(false);
		}
		selectedMark.SetActive(false);
	}

	public void SetSelected(bool selected)
	{
		this.selected = selected;
		selectedMark.SetActive(selected);
	}

	private void OnTouchDown()
	{
		if (unlocked)
		{
			pane.NationPicked(nationNum);
		}
		else
		{
			// 0 is the team unlock type in UnlockWindow.
			UnlockWindow.OpenFor(0, nationNum);
		}
	}
}
