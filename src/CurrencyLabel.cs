/*
 * Keeps a TextMesh showing Global.Currency, set once in Awake and again on each
 * CurrencyChangedEvent until the object is destroyed.
 */
using UnityEngine;

public class CurrencyLabel : MonoBehaviour
{
	TextMesh textMesh;

	void Awake()
	{
		textMesh = GetComponent<TextMesh>();
		UpdateCurrency();
		Global.CurrencyChangedEvent += UpdateCurrency;		
	}
	
	void UpdateCurrency()
	{
		textMesh.text = Global.Currency.ToString();
	}
	
	void OnDestroy()
	{
		Global.CurrencyChangedEvent -= UpdateCurrency;
	}
}
