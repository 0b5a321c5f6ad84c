// Stand-ins for the outside assets and plug-ins the scripts call, each plain, with only the called
// members: an ad service (GoogleMobileAds.Api), Unity's ad service (UnityEngine.Advertisements), a
// UI tween asset (EasyTween), a touch joystick asset (TouchController), a vehicle physics asset
// (EVP) and a minimap asset's marker (MapMarker). Nothing is fetched, shown or drawn.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	// LoadAd makes it loaded; Show prints that the interstitial was shown and leaves it unloaded.
	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Console.WriteLine("Interstitial requested: " + adUnitId);
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			loaded = false;
			Console.WriteLine("Interstitial shown: " + adUnitId);
		}

		public void Destroy() => loaded = false;
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isSupported => true;
		public static bool isInitialized { get; internal set; }
		public static string gameId { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			Advertisement.gameId = gameId;
			isInitialized = true;
		}
	}
}

namespace EVP
{
	// The Transforms the camera follows.
	public class VehicleCameraController : MonoBehaviour
	{
		public Transform target;
		public Transform targetFixedPosition;
	}

	// Its enabled flag lets the player drive.
	public class VehicleStandardInput : MonoBehaviour { }
}

// Each call toggles whether its object is shown open, starting from the object's active state.
public class EasyTween : MonoBehaviour
{
	public void OpenCloseObjectAnimation() => gameObject.SetActive(!gameObject.activeSelf);
}

public class TouchController : MonoBehaviour
{
	public TouchStick[] sticks;
}

// Whether the stick is shown and takes touches.
public class TouchStick
{
	public bool shown = true;
	public void DisableGUI() => shown = false;
	public void EnableGUI() => shown = true;
}

public class MapMarker : MonoBehaviour
{
	public bool isActive = true;
}
