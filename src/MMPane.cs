using UnityEngine;

/// <summary>
/// Base of the menu panes. A pane is shown with the names of the control's actions for next,
/// previous and cancel, and takes input only once it has finished showing.
/// </summary>
public class MMPane : MonoBehaviour
{
	public MMControl control;

	public bool isReadyForAction;

	protected string nextAction;
	protected string previousAction;
	protected string cancelAction;

	public virtual void Init()
	{
	}

	public virtual void Show()
	{
		CancelInvoke("HidingFinished");
		isReadyForAction = false;
		gameObject.SetActive(true);
	}

	public virtual void Show(string nextAction, string previousAction, string cancelAction)
	{
		this.nextAction = nextAction;
		this.previousAction = previousAction;
		this.cancelAction = cancelAction;
		Show();
	}

	public virtual void Hide()
	{
		CancelInvoke("ShowingFinished");
		isReadyForAction = false;
	}

	public void NextAction()
	{
		if (isReadyForAction && nextAction != null)
		{
			control.Invoke(nextAction, 0);
		}
	}

	public void PreviousAction()
	{
		if (isReadyForAction && previousAction != null)
		{
			control.Invoke(previousAction, 0);
		}
	}

	protected void ShowingFinished()
	{
		isReadyForAction = true;
	}

	protected void HidingFinished()
	{
		gameObject.SetActive(false);
	}

	public virtual void CancelAction()
	{
		if (isReadyForAction && cancelAction != null)
		{
			control.Invoke(cancelAction, 0);
		}
	}
}
