/*
 * This component holds one BannerLocation setting, which is LocationNone until something assigns
 * another.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	//返回时显示广告的位置
	public BannerLocation Location = BannerLocation.LocationNone;
}
