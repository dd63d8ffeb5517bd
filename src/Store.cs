/*
 * Shows ConsoliAds interstitial 4 each time this object is enabled.
 */
using UnityEngine;

public class Store : MonoBehaviour
{
    private void OnEnable()
    {
        ConsoliAds.Instance.ShowInterstitial(4);
    }
}
