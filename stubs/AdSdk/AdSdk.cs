// Stand-in for the ad SDK that the sample app is built against. It is not the SDK and reaches no
// ad network: what the network serves (a video and its vc, an offerwall offer, pending coins) is
// read from network.json beside the app, and its video and offerwall are screens that play
// through at once and close. Only the members that the app calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Android.App;
using Android.Content;
using Com.Pokkt.Sdk;

namespace Com.Pokkt.Sdk
{
	/// <summary>
	/// What the ad network serves; a value that is 0 or absent means it has none of that.
	/// </summary>
	public class AdNetwork
	{
		public static AdNetwork Served = JsonSerializer.Deserialize<AdNetwork> (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "network.json")));

		public float VideoVc { get; set; }
		public int OfferCoins { get; set; }
		public int PendingCoins { get; set; }
		public string PendingTransactionId { get; set; }
	}

	/// <summary>
	/// The SDK's own full-screen ad: it shows what it was opened for, then closes.
	/// </summary>
	[Activity (Label = "Ad")]
	class AdScreen : Activity
	{
		internal static Action Show;

		protected override void OnResume ()
		{
			base.OnResume ();
			Show ();
			Finish ();
		}
	}
}

namespace PokktXamarinSDK
{
	public interface IOfferwallDelegate
	{
		void CoinResponseFailed (string message);
		void EarnedCoins (int coins);
		void EarnedCoins (int coins, string transaction_id);
		void OnOfferwallCampaignCheck (bool status);
		void OnOfferwallClosed ();
	}

	public interface IVideoDelegate
	{
		void OnDownloadCompleted (float vc);
		void OnDownloadFailed ();
		void OnVideoClosed ();
		void OnVideoCompleted ();
		void OnVideoDisplayed ();
		void OnVideoGratified (string earnedPoints);
		void OnVideoSkipped ();
	}

	public static class PokktManagerHandler
	{
		static readonly Dictionary<string, object> settings = new Dictionary<string, object> ();
		static Activity activity;
		static bool autoCacheVideo;
		static bool incentivised;
		static int? offerWallAssetValue;

		public static IOfferwallDelegate OfferwallDelegate { get; set; }
		public static IVideoDelegate VideoDelegate { get; set; }
		public static bool IsVideoAvailablePokkt { get; private set; }
		public static float VideoVc { get; private set; }

		public static void SetActivity (Activity activity) => PokktManagerHandler.activity = activity;
		public static void SetAutoCacheVideo (bool autoCache) => autoCacheVideo = autoCache;
		public static void SetIncentivised (bool incentivised) => PokktManagerHandler.incentivised = incentivised;
		public static void SetOfferWallAssetValue (string points) => offerWallAssetValue = int.Parse (points);

		public static void SetDebug (bool debug) => Keep (debug);
		public static void SetApplicaionId (string applicationId) => Keep (applicationId);
		public static void SetSecurityKey (string securityKey) => Keep (securityKey);
		public static void SetIntegrationType (int integrationType) => Keep (integrationType);
		public static void SetScreenName (string screenName) => Keep (screenName);
		public static void SetDefaultSkipTime (int seconds) => Keep (seconds);
		public static void SetSkipEnabled (bool skipEnabled) => Keep (skipEnabled);
		public static void SetThirdPartyUserId (string userId) => Keep (userId);
		public static void SetBackButtonDisabled (bool disabled) => Keep (disabled);
		public static void SetCustomSkipMessage (string message) => Keep (message);
		public static void SetCloseOnSuccessFlag (bool closeOnSuccess) => Keep (closeOnSuccess);
		public static void SetAge (string age) => Keep (age);
		public static void SetBirthday (string birthday) => Keep (birthday);
		public static void SetEducation (string education) => Keep (education);
		public static void SetEmailAddress (string emailAddress) => Keep (emailAddress);
		public static void SetEmployment (string employment) => Keep (employment);
		public static void SetFacebookId (string facebookId) => Keep (facebookId);
		public static void SetLocation (string location) => Keep (location);
		public static void SetMaritalStatus (string maritalStatus) => Keep (maritalStatus);
		public static void SetMaturityRating (string maturityRating) => Keep (maturityRating);
		public static void SetMobileNo (string mobileNo) => Keep (mobileNo);
		public static void SetName (string name) => Keep (name);
		public static void SetNationality (string nationality) => Keep (nationality);
		public static void SetSex (string sex) => Keep (sex);
		public static void SetTwitterHandle (string twitterHandle) => Keep (twitterHandle);
		public static void SetSelectedAnalyticsType (string analyticsType) => Keep (analyticsType);

		static void Keep (object value, [CallerMemberName] string setter = null) => settings [setter] = value;

		public static void InitPokkt ()
		{
			if (autoCacheVideo)
				CacheVideoCampaign ();
		}

		// No network is reached, so there is nobody to tell of the install.
		public static void SendAppInfo () { }

		/// <summary>
		/// The download answers later, on the main thread of the activity given to SetActivity.
		/// </summary>
		public static void CacheVideoCampaign () => activity.RunOnUiThread (() => {
			float vc = AdNetwork.Served.VideoVc;
			if (vc == 0) {
				VideoDelegate.OnDownloadFailed ();
				return;
			}
			IsVideoAvailablePokkt = true;
			VideoVc = vc;
			VideoDelegate.OnDownloadCompleted (vc);
		});

		public static void GetVideo ()
		{
			if (!IsVideoAvailablePokkt)
				return;
			IsVideoAvailablePokkt = false;
			Open (() => {
				VideoDelegate.OnVideoDisplayed ();
				VideoDelegate.OnVideoCompleted ();
				if (incentivised)
					VideoDelegate.OnVideoGratified (VideoVc.ToString ());
				VideoDelegate.OnVideoClosed ();
			});
			if (autoCacheVideo)
				CacheVideoCampaign ();
		}

		/// <summary>
		/// Opens the offerwall; its offer pays the asset value when one is set, else the network's coins.
		/// </summary>
		public static void GetCoins ()
		{
			int offerCoins = AdNetwork.Served.OfferCoins;
			if (offerCoins == 0) {
				OfferwallDelegate.CoinResponseFailed ("No offer to show");
				return;
			}
			Open (() => {
				OfferwallDelegate.EarnedCoins (offerWallAssetValue ?? offerCoins);
				OfferwallDelegate.OnOfferwallClosed ();
			});
		}

		public static void CheckOfferWallCampaign () => activity.RunOnUiThread (() => OfferwallDelegate.OnOfferwallCampaignCheck (AdNetwork.Served.OfferCoins != 0));

		/// <summary>
		/// Hands the network's pending coins once.
		/// </summary>
		public static void GetPendingCoins () => activity.RunOnUiThread (() => {
			var network = AdNetwork.Served;
			if (network.PendingCoins == 0)
				return;
			int coins = network.PendingCoins;
			network.PendingCoins = 0;
			OfferwallDelegate.EarnedCoins (coins, network.PendingTransactionId);
		});

		static void Open (Action show)
		{
			AdScreen.Show = show;
			activity.StartActivity (new Intent (activity, typeof (AdScreen)));
		}
	}
}
