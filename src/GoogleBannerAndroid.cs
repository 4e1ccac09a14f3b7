using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleBannerAndroid : MonoBehaviour {
	public static BannerView bannerView;

	// Use this for initialization
	void Start () {
		RequestBanner ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void RequestBanner()
	{
		string unitId = "ca-app-pub-0000000000000000/0000000000";
		// The banner of an earlier visit to this screen is taken down before a new one replaces it.
		if (bannerView != null) {
			bannerView.Destroy ();
		}
		bannerView = new BannerView(unitId, AdSize.Banner, AdPosition.Top);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		// The banner is kept in a static field so the levels screen can destroy it.
		bannerView.Show();
	}
}
