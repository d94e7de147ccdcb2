using UnityEngine;

/// <summary>
/// Pages of flags over Global.nations, as many a page as there are pickers.
/// </summary>
public class NationPickPages : MonoBehaviour
{
	/// <summary>
	/// The flags of one page.
	/// </summary>
	public NationPicker[] nationPicks;

	/// <summary>
	/// One mark a page; only the current page's is shown.
	/// </summary>
	public GameObject[] pageIndicators;

	private int currentPage;
	private bool pageChangeLocked;
	private int playerNation = -1;

	private int PageCount
	{
		get
		{
			return (Global.nations.Length + nationPicks.Length - 1) / nationPicks.Length;
		}
	}

	/// <summary>
	/// The page of the last played nation, or the first one.
	/// </summary>
	public void ResetCurrentPage()
	{
		if (Global.lastPlayedNationNum >= 0)
		{
			currentPage = Global.lastPlayedNationNum / nationPicks.Length;
		}
		else
		{
			currentPage = 0;
		}
	}

	/// <summary>
	/// While locked, page turns are ignored.
	/// </summary>
	public void TogglePaneChange(bool locked)
	{
		pageChangeLocked = locked;
	}

	public void PaintForCurrentPage()
	{
		for (int i = 0; i < nationPicks.Length; i++)
		{
			NationPicker picker = nationPicks[i];
			int nationNum = currentPage * nationPicks.Length + i;
			if (nationNum < Global.nations.Length)
			{
				Nationality nation = Global.nations[nationNum];
				picker.gameObject.SetActive(true);
				picker.nationNum = nationNum;
				picker.renderer.material.mainTexture = Resources.Load("Textures/Flags/" + nation.uniform) as Texture2D;
				picker.label.text = nation.name;
				picker.SetSelected(nationNum == playerNation);
				picker.RefreshLockStatus();
			}
			else
			{
				picker.gameObject.SetActive(false);
			}
		}

		for (int i = 0; i < pageIndicators.Length; i++)
		{
			pageIndicators[i].SetActive(i == currentPage);
		}
	}

	/// <summary>
	/// Marks the player's flag as selected and the others not.
	/// </summary>
	public void SetPlayerNation(int nationNum)
	{
		playerNation = nationNum;
		foreach (NationPicker picker in nationPicks)
		{
			picker.SetSelected(picker.gameObject.activeSelf && picker.nationNum == nationNum);
		}
	}

	/// <summary>
	/// Forgets the selected flag.
	/// </summary>
	public void Reset()
	{
		SetPlayerNation(-1);
	}

	/// <summary>
	/// One page on; nothing on the last page.
	/// </summary>
	public void PageUp()
	{
		if (!pageChangeLocked && currentPage < PageCount - 1)
		{
			currentPage++;
			PaintForCurrentPage();
		}
	}

	/// <summary>
	/// One page back; nothing on the first page.
	/// </summary>
	public void PageDown()
	{
		if (!pageChangeLocked && currentPage > 0)
		{
			currentPage--;
			PaintForCurrentPage();
		}
	}
}
