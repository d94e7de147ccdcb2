/*
 * Classifies the screen's aspect ratio on the first read of any property and caches it.
 * RefreshAspectRatio always leaves a set ratio, so later rotation or resizing is not picked up.
 * The raw ratio is long side over short side, so it is at least 1, while UIRange is width over
 * height.
 */
using UnityEngine;

public static class Device
{
	static float screenAspectRaw;
	static float uiRange;
	static ScreenRatio screenAspect = ScreenRatio.RatioUnset;
	public static ScreenRatio ScreenAspect { 
		get 
		{
			if(screenAspect == ScreenRatio.RatioUnset)
				RefreshAspectRatio();
			return screenAspect;
		}
	}
	
	public static float ScreenAspectRaw { 
		get 
		{
			if(screenAspect == ScreenRatio.RatioUnset)
				RefreshAspectRatio();
			return screenAspectRaw;
		}
	}
	
	public static float UIRange {
		get {
			if(screenAspect == ScreenRatio.RatioUnset)
				RefreshAspectRatio();
			return uiRange;
		}
	}
	
	
	static void RefreshAspectRatio()
	{
		screenAspectRaw = Screen.width > Screen.height ? (float)Screen.width/Screen.height : (float)Screen.height/Screen.width;
		
		// For a 640x1136 portrait screen, raw is 1.775 (Ratio169) and uiRange is 1/1.775 ≈ 0.563;
		// in landscape uiRange equals raw.
		uiRange = Screen.width > Screen.height ? screenAspectRaw : 1f/screenAspectRaw;
		
		// The bands are checked in order, and ratios below 1.32, such as a square screen at 1.0,
		// fall through to the final 4:3 branch.
		screenAspect = ScreenRatio.RatioUnset;
		if(screenAspectRaw >= 1.32f && screenAspectRaw <= 1.49f) screenAspect = ScreenRatio.Ratio43; // 4:3
	 	else if (screenAspectRaw > 1.49f && screenAspectRaw <= 1.59f) screenAspect = ScreenRatio.Ratio32; // 3:2
	 	else if (screenAspectRaw > 1.59f && screenAspectRaw <= 1.74f) screenAspect = ScreenRatio.Ratio1610; // 16:10
		else if (screenAspectRaw > 1.74f) screenAspect = ScreenRatio.Ratio169; // 16:9
		else screenAspect = ScreenRatio.Ratio43; // 4:3
	}
	
	public static bool IsConnected()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
	
	public static bool SupportsShadows()
	{
		return SystemInfo.supportsShadows;
	}
	
	public static bool IsHardwareDecent()
	{
		return !(SystemInfo.deviceModel.Contains("iPhone2") || SystemInfo.deviceModel.Contains("iPhone3"));
	}
}
