/*
 * Receives interstitial ad callbacks and records them in static flags that other code can poll:
 * found while an ad is available and shown once one has closed. When no ad is found, it asks
 * ChartboostSDK for an interstitial at its default location.
 */
using UnityEngine;
using static WPresage;

/** WPresage.IADHandler interface implementation to receive interstitial callbacks **/
public class WHandlerImpl : IADHandler
{
    public static bool shown = false;

	public static bool found = false;

    public void OnAdNotFound()
    {
		found = false;
        Debug.Log("OGURY onAdNotFound, try to show chartboost");
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
    }
    
    public void OnAdFound()
    {
		found = true;
        Debug.Log("OGURY onAdFound");
    }

    public void OnAdClosed()
    {
        shown = true;
        Debug.Log("OGURY onAdClosed");
    }
}
