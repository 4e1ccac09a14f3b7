// Stand-in for the Google Mobile Ads plugin and its native side, which are not rebuilt: no ad is
// fetched; the client keeps what it was asked and prints a line when an ad is shown or taken down.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api {
	public class AdSize {
		public static readonly AdSize Banner = new AdSize ();
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class BannerView {
		private IGoogleMobileAdsBannerClient client = new StandInAdClient ();

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
			client.CreateBannerView (adUnitId, adSize, position);
		}

		public void LoadAd (AdRequest request) {
			client.LoadAd (request);
		}

		public void Show () {
			client.ShowBannerView ();
		}

		public void Destroy () {
			client.DestroyBannerView ();
		}
	}

	public class InterstitialAd {
		private IGoogleMobileAdsInterstitialClient client = new StandInAdClient ();

		public InterstitialAd (string adUnitId) {
			client.CreateInterstitialAd (adUnitId);
		}

		public void LoadAd (AdRequest request) {
			client.LoadAd (request);
		}

		public bool IsLoaded () {
			return client.IsLoaded ();
		}

		public void Show () {
			client.ShowInterstitial ();
		}

		public void Destroy () {
			client.DestroyInterstitial ();
		}
	}
}

namespace GoogleMobileAds.Common {
	internal class StandInAdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient {
		private string kind;
		private bool loaded;
		private bool shown;

		public void CreateBannerView (string adUnitId, GoogleMobileAds.Api.AdSize adSize, GoogleMobileAds.Api.AdPosition position) {
			kind = "banner (" + position + ")";
		}

		public void CreateInterstitialAd (string adUnitId) {
			kind = "interstitial";
		}

		public void LoadAd (GoogleMobileAds.Api.AdRequest request) {
			loaded = true;
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void ShowBannerView () {
			show ();
		}

		public void ShowInterstitial () {
			show ();
		}

		public void HideBannerView () {
			takeDown ();
		}

		public void DestroyBannerView () {
			takeDown ();
		}

		public void DestroyInterstitial () {
			takeDown ();
		}

		private void show () {
			shown = true;
			Console.WriteLine ("[ad] " + kind + " shown");
		}

		private void takeDown () {
			if (shown) {
				shown = false;
				Console.WriteLine ("[ad] " + kind + " taken down");
			}
		}
	}
}
