/*
 * Clicking this object's collider calls the method named methodToCall on control, looked up by
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

public class SplashScreenSkip : MonoBehaviour 
{
    public MonoBehaviour control;
    public string methodToCall;

    void OnMouseDown()
    {
        control.Invoke(methodToCall, 0);
    }
}
