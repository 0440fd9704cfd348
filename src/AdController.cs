/*
 * Asks the native layer to show this object's banner each time it is enabled, unless the location
 * is LocationNone.
 */
using UnityEngine;

public class AdController : MonoBehaviour
{
    [SerializeField]
    private BannerLocation BannerName = BannerLocation.LocationNone;

    void OnEnable()
    {
        if (BannerName != BannerLocation.LocationNone)
        {
            NativeClass.ShowAd(BannerName, true);
        }
    }
}
