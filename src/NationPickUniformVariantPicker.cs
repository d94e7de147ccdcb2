using UnityEngine;

/// <summary>
/// Switches the picked team between its home and away kits.
/// </summary>
public class NationPickUniformVariantPicker : MonoBehaviour
{
	public NationPickPane pane;
	public Nationality.Variant currentVariant;
	public TextMesh label;

	public void Toggle(bool on)
	{
		gameObject.SetActive(on);
		label.text = currentVariant.ToString();
	}

	private void OnTouchDown()
	{
		currentVariant = currentVariant == Nationality.Variant.Home ? Nationality.Variant.Away : Nationality.Variant.Home;
		label.text = currentVariant.ToString();
		pane.UniformVariantSwitched();
	}
}
