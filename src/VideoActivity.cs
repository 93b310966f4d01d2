using System;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using PokktXamarinSDK;

namespace PokktSample
{
	/// <summary>
	/// Process-wide holder for the last gratified points, so that a recreated VideoActivity can
	/// still show them; it starts out empty.
	/// </summary>
	public static class Storage {
		public static string Points=String.Empty;
	}

	[Activity (Label = "VideoActivity")]			
	public class VideoActivity : Activity, IVideoDelegate
	{
		bool isAutoCaching;
		Button btnPlayVideo;
		Button btnPlayVideoNonIncent;
		String TAG ="PokktXamarinSample";
		protected override void OnCreate (Bundle bundle)
		{
			Android.Util.Log.Debug (TAG, "OnCreate called");
			RequestWindowFeature (WindowFeatures.NoTitle);
			base.OnCreate (bundle);

			// Create your application here
			SetContentView(Resource.Layout.Video);

			/* 
			 * Get integration information passed from MainActivity.
			 */
			isAutoCaching = Intent.GetBooleanExtra ("auto_caching",false);

			/*
    		 * Pokkt is the SDK instance
    		 * NOTE: Please make sure that the developer sets the global variable "videoDelegate" in onCreate() of the launcher Activity as follows
    		 * e.g. Pokkt.videoDelegate = this;
    		 */
			PokktManagerHandler.VideoDelegate = this;

			/*
    		 * This call will enable verbose mode upon your Pokkt configuration
    		 */
			PokktManagerHandler.SetDebug (true);

			/*
    		 * This call informs Pokkt about the context of your application
    		 * NOTE: Make sure to pass Activity instance to help Pokkt gain context from it and display VideoPlayer, Offerwall and other UI
    		 */
			PokktManagerHandler.SetActivity (this);

			/*
			 * This call pass Pokkt application id which is a must parameter to initiate Pokkt with your account
			 * Make sure the applicationID matches to granted applicationID from Pokkt
			 */
			PokktManagerHandler.SetApplicaionId("YOUR_APPLICATION_ID");

			/*
			 * This call pass Pokkt application secret key which is a must parameter to initiate Pokkt with your account
			 */
			PokktManagerHandler.SetSecurityKey ("YOUR_SECURITY_KEY");

			/*
			 *  This call is for setting the content integration type.
			 */
			PokktManagerHandler.SetIntegrationType (0);

			/*
			 *  This call is for opting for Auto Caching Videos.
			 */
			PokktManagerHandler.SetAutoCacheVideo (isAutoCaching);

			/*
			 * 	This call for passing all optional parameters.
			 */
			testOpetionalMethods();

			/*
			 * This is just to initialize the instance
			 */
			PokktManagerHandler.InitPokkt ();

			/*
			 * This call to send app install, this will help Pokkt to serve relevant ads
			 */
			PokktManagerHandler.SendAppInfo ();

			/*
			 * Check available video to play anytime
			 */
			Button btnCheckForVideo = FindViewById<Button>(Resource.Id.btnCheckForVideo);
			btnCheckForVideo.Click += (v,s)=>{
				checkVideoCache ();
			};

			/*
			 * Play video, with Incentive flag set to true
			 */
			btnPlayVideo = FindViewById<Button>(Resource.Id.btnPlayVideo);
			btnPlayVideo.Click+= (v,s)=>{
				TextView tv_earn_pts=(TextView)FindViewById(Resource.Id.tv_earn_pts);
				tv_earn_pts.Text="Points earned: ";
				PokktManagerHandler.SetScreenName("screenname");
				PokktManagerHandler.SetIncentivised(true);
				PokktManagerHandler.GetVideo();
			};

			/*
			 * Play video, with Incentive flag set to false
			 */
			btnPlayVideoNonIncent=FindViewById<Button> (Resource.Id.btnPlayVideoNonIncent);
			btnPlayVideoNonIncent.Click+= (v,s)=>{
				TextView tv_earn_pts=(TextView)FindViewById(Resource.Id.tv_earn_pts);
				tv_earn_pts.Text="Points earned: ";
				PokktManagerHandler.SetScreenName("screenname");
				PokktManagerHandler.SetIncentivised(false);
				PokktManagerHandler.GetVideo();
			};


			/*
			 * If Autocaching is implemented we can check cache and put additional UI logic to manage video caching
			 * NOTE: This code is put here to restrict the state of checking cache immediately upon initialisation
			 */
			if (isAutoCaching) {
				// With auto caching the manual cache-check button is hidden, but it keeps its
				// place in the layout because it is made Invisible, not Gone.
				btnCheckForVideo.Visibility = ViewStates.Invisible;
			}

			// Buttons are shown at once if a video is already cached, for example from an earlier
			// visit, because no download callback would fire in that case.
			if (PokktManagerHandler.IsVideoAvailablePokkt) {
				showButtons();
			}
			TextView tv_earn_pts1=(TextView)FindViewById(Resource.Id.tv_earn_pts);
			// Shows the points kept in Storage, which is an empty string until a video has been
			// gratified.
			tv_earn_pts1.Text="Points earned: "+Storage.Points;

		}

		private void testOpetionalMethods(){
			// Sets the default time in seconds, 
			// after which the offerwall & video's skip button becomes visible.
			// e.g. pass 5 if you want to display the skip option after 5 seconds
			PokktManagerHandler.SetDefaultSkipTime(5);

			//  Sets whether SkipButton is Enable or Disable. 
			//  e.g. setSkipEnabled(true) for Visibility
			PokktManagerHandler.SetSkipEnabled(true);

			// This is required, if the user wants to configure the 
			// rewarding, and it should be same in GetCoins().
			// e.g The OTSP wants to use their internal user id.
			PokktManagerHandler.SetThirdPartyUserId ("1234");

			//  Sets whether BackButton is Disable or Enable
			//  e.g. setBackButtonDisabled(false) for Disable
			PokktManagerHandler.SetBackButtonDisabled(false);

			// Sets CustomSkipMessage
			// e.g. setCustomSkipMessage("Are you sure?")
			PokktManagerHandler.SetCustomSkipMessage("Are you sure?");

			// Sets the flag for determining if the display of rewarded content 
			// to the user be closed upon successful attribution for an offer
			// e.g. setCloseOnSuccessFlag(true)
			PokktManagerHandler.SetCloseOnSuccessFlag(true);

			// Sets user's age.
			PokktManagerHandler.SetAge("32" );

			// Sets user's birthday
			PokktManagerHandler.SetBirthday("20/08/1983");

			// Sets user's education
			PokktManagerHandler.SetEducation("MCA");

			// Sets user's email address.
			PokktManagerHandler.SetEmailAddress("sample.user@mail.example");

			// Sets user's employment.
			PokktManagerHandler.SetEmployment("SE");

			// Sets user's facebook id
			PokktManagerHandler.SetFacebookId("sampleuser");

			// Sets user's location
			PokktManagerHandler.SetLocation("Bangalore");

			// Sets user's marital status
			PokktManagerHandler.SetMaritalStatus("Married");

			// Sets MaturityRating
			PokktManagerHandler.SetMaturityRating("for all");

			// Sets user's mobile number
			PokktManagerHandler.SetMobileNo("5550100100");

			// Sets user's name
			PokktManagerHandler.SetName("Sam");

			// Sets user's nationality
			PokktManagerHandler.SetNationality("Indian");

			// Sets user's sex
			PokktManagerHandler.SetSex("Male");

			// Sets user's twitter handle.
			PokktManagerHandler.SetTwitterHandle("sampleuser");

			// Sets preferred analytics, so that video events are sent on this integration.
			// This is required if publisher has integrated with analytics to track video events on
			// their specified analytics solution.
			PokktManagerHandler.SetSelectedAnalyticsType ("NONE");
		}


		void showButtons(){
			// The label reads VideoVc at the time it is called, so it is refreshed every time
			// showButtons runs.
			btnPlayVideo.Text ="Play Incent Vdo To Earn "+PokktManagerHandler.VideoVc;
			btnPlayVideo.Visibility = ViewStates.Visible;
			btnPlayVideoNonIncent.Visibility = ViewStates.Visible;
		}
		void hideButtons(){
			btnPlayVideo.Visibility = ViewStates.Gone;
			btnPlayVideoNonIncent.Visibility = ViewStates.Gone;
		}

		protected void checkVideoCache(){
			// If nothing is cached, a cache is only requested here; the buttons appear later
			// through OnDownloadCompleted.
			if (!PokktManagerHandler.IsVideoAvailablePokkt) {
				//"The video is not cached yet" 
				PokktManagerHandler.CacheVideoCampaign ();
			} else {
				//"Video is already Available"
				Toast.MakeText (this, "Video is already Available", ToastLength.Short).Show ();
				showButtons ();
			}
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			// Hides the play buttons whenever no cached video is left, for example after one has
			// been played; they stay as they are when a video is available.
			if (!PokktManagerHandler.IsVideoAvailablePokkt) {
				hideButtons();
			}
		}

		protected override void OnDestroy ()
		{
			Android.Util.Log.Debug (TAG, "onDestroy called");
			base.OnDestroy ();
		}

		/// <summary>
		/// The vc value is only logged; the button label takes its amount from VideoVc.
		/// </summary>
		void IVideoDelegate.OnDownloadCompleted(float vc) {
			Android.Util.Log.Debug (TAG, "Video Vc" + vc);
			showButtons ();
		}
		void IVideoDelegate.OnDownloadFailed() {
			Android.Util.Log.Debug (TAG, "Download failed");
		}
		void IVideoDelegate.OnVideoClosed() {
			Android.Util.Log.Debug (TAG, "Video Closed");
		}
		void IVideoDelegate.OnVideoCompleted() {
			Android.Util.Log.Debug (TAG, "Video Completed");
		}
		void IVideoDelegate.OnVideoDisplayed() {
			Android.Util.Log.Debug (TAG, "Video Displayed");
		}
		void IVideoDelegate.OnVideoGratified(string earnedPoints) {
			Android.Util.Log.Debug (TAG, earnedPoints);
			// Saved in Storage so the value survives when the activity is recreated and is shown
			// again in OnCreate.
			Storage.Points = earnedPoints;
			TextView tv_earn_pts=(TextView)FindViewById(Resource.Id.tv_earn_pts);
			// Overwrites the "Points earned: " placeholder that the play buttons put in place
			// before each video.
			tv_earn_pts.Text="Points earned: "+earnedPoints;
		}
		void IVideoDelegate.OnVideoSkipped() {
			Android.Util.Log.Debug (TAG, "Video Skipped");
		}
	}
}
