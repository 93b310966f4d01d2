using System.Threading;
using Android;
using Android.Views;
using Android.Widget;
using Com.Pokkt.Sdk;
using PokktSample;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace PokktSample.Tests
{
	/// <summary>
	/// Each test starts the app as the device runner does and leaves no video cached behind it.
	/// </summary>
	public class AppTests
	{
		static void Launch (AdNetwork served)
		{
			AdNetwork.Served = served;
			Device.Launch (typeof (MainActivity).Assembly);
		}

		static string Text (string id) => ((TextView) Device.Find (id)).Text;

		static ViewStates Shown (string id) => Device.Find (id).Visibility;

		// OfferwallActivity asks the SDK from a pool thread, so its answers come when they come.
		static void WaitForText (string id, string text)
		{
			// Polls up to 500 times with a 10 ms sleep, about five seconds, and pumps each time so
			// that work the pool thread posts to the main thread can run. The assert then reports
			// the last text seen.
			for (int i = 0; i < 500 && Text (id) != text; i++) {
				Thread.Sleep (10);
				Device.Pump ();
			}
			Assert.Equal (text, Text (id));
		}

		[Fact]
		public void LauncherShowsVersionAndOpensEachScreen ()
		{
			// A bare AdNetwork has every value at 0, so the network serves nothing.
			Launch (new AdNetwork ());
			Assert.Equal ("v1", Text ("version_code"));
			Device.Tap ("button_offerwall");
			Assert.IsType<OfferwallActivity> (Device.Top);
			Device.Back ();
			Device.Tap ("button_video_preload");
			Assert.Equal (ViewStates.Invisible, Shown ("btnCheckForVideo"));
			Device.Back ();
			Device.Tap ("button_video");
			Assert.Equal (ViewStates.Visible, Shown ("btnCheckForVideo"));
			Device.Back ();
			Assert.IsType<MainActivity> (Device.Top);
		}

		[Fact]
		public void OfferwallPaysPendingOfferAndEnteredPoints ()
		{
			Launch (new AdNetwork { OfferCoins = 25, PendingCoins = 15, PendingTransactionId = "T7" });
			Device.Tap ("button_offerwall");
			WaitForText ("tv_earn_pts", "Points earned: 15 and transaction ID:T7");
			Device.Tap ("btn_play_offer");
			Assert.Equal ("Points earned: 25", Text ("tv_earn_pts"));
			Assert.IsType<OfferwallActivity> (Device.Top);
			Device.Enter ("edt_points", "50");
			// The result is 50, not the network's 25, because GetCoins pays an asset value
			// whenever one has been set.
			Device.Tap ("btn_play_offer_desingparam");
			Assert.Equal ("Points earned: 50", Text ("tv_earn_pts"));
			// GetPendingCoins zeroed the pending coins when it paid them, so this second ask earns
			// nothing and the text stays the same.
			Device.Tap ("btn_pending_coins");
			Assert.Equal ("Points earned: 50", Text ("tv_earn_pts"));
		}

		[Fact]
		public void VideoCachesPlaysAndCachesAgain ()
		{
			Launch (new AdNetwork { VideoVc = 10 });
			Device.Tap ("button_video");
			Assert.Equal (ViewStates.Gone, Shown ("btnPlayVideo"));
			Device.Tap ("btnCheckForVideo");
			Assert.Equal ("Play Incent Vdo To Earn 10", Text ("btnPlayVideo"));
			Device.Tap ("btnCheckForVideo");
			Assert.Equal ("Video is already Available", Device.LastToast);
			Device.Tap ("btnPlayVideo");
			Assert.Equal ("Points earned: 10", Text ("tv_earn_pts"));
			Assert.Equal (ViewStates.Gone, Shown ("btnPlayVideoNonIncent"));
			Device.Tap ("btnCheckForVideo");
			Device.Tap ("btnPlayVideoNonIncent");
			Assert.Equal ("Points earned: ", Text ("tv_earn_pts"));
			Device.Back ();
			Device.Tap ("button_video_preload");
			Assert.Equal ("Points earned: 10", Text ("tv_earn_pts"));
			Device.Tap ("btnPlayVideo");
			Assert.Equal (ViewStates.Visible, Shown ("btnPlayVideo"));
			// With VideoVc at 0 the next cache fails through OnDownloadFailed, and the play button
			// is hidden.
			AdNetwork.Served.VideoVc = 0;
			Device.Tap ("btnPlayVideo");
			Assert.Equal (ViewStates.Gone, Shown ("btnPlayVideo"));
		}

		[Fact]
		public void MissingOrInvalidPointsAndNoVideo ()
		{
			Launch (new AdNetwork ());
			Device.Tap ("button_offerwall");
			Device.Tap ("btn_play_offer_desingparam");
			Assert.Equal ("Please enter points", Device.LastToast);
			Device.Enter ("edt_points", "abc");
			Device.Tap ("btn_play_offer_desingparam");
			Assert.Equal ("Please enter valid points", Device.LastToast);
			Device.Back ();
			Device.Tap ("button_video");
			Device.Tap ("btnCheckForVideo");
			Assert.Equal (ViewStates.Gone, Shown ("btnPlayVideo"));
		}
	}
}
