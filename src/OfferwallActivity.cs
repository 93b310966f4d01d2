using System;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using PokktXamarinSDK;

namespace PokktSample
{
	[Activity (Label = "OfferwallActivity")]			
	public class OfferwallActivity : Activity,IOfferwallDelegate
	{
		EditText edt_points;
		CheckBox chbox_close_success;
		String TAG ="PokktXamarinSample";

		protected override void OnCreate (Bundle bundle)
		{
			// Window features have to be requested before SetContentView, which is why this comes
			// first; the base call order around it is the usual Android pattern.
			RequestWindowFeature (WindowFeatures.NoTitle);
			base.OnCreate (bundle);

			// Create your application here
			SetContentView(Resource.Layout.Offerwall);

			/*
    		 * Pokkt is the SDK instance
    		 * NOTE: Please make sure that the developer sets the global variable "offerwallDelegate" in onCreate() of the launcher Activity as follows
    		 * e.g. Pokkt.offerwallDelegate = this;
    		 */
			PokktManagerHandler.OfferwallDelegate = this;

			/*
    		 * This call will enable verbose mode upon your Pokkt configuration
    		 */
			PokktManagerHandler.SetDebug(true);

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
			PokktManagerHandler.SetAutoCacheVideo (false);

			/*
			 * 	This call for passing all optional parameters.
			 */
			testOpetionalMethods();

			/*
			 * This is just to initialize the instance
			 */
			PokktManagerHandler.InitPokkt ();

			// These lookups only work after SetContentView has inflated the Offerwall layout, so
			// they must stay below it.
			chbox_close_success = (CheckBox)FindViewById (Resource.Id.chbox_close_success);
			// The listener only ever turns the close-on-success flag on; unchecking the box does
			// not call the SDK, so the value set in testOpetionalMethods (true) stays in force.
			chbox_close_success.SetOnCheckedChangeListener (new CheckedChangeListener ());

			edt_points = (EditText)FindViewById (Resource.Id.edt_points);
			edt_points.SetTextColor (Android.Graphics.Color.Black);
			// Tapping the field makes it focusable again, so the keyboard can come up for the
			// points value.
			edt_points.SetOnClickListener (new EditTextClickAction(this));

			Button btn_play_offer = FindViewById<Button>(Resource.Id.btn_play_offer);
			btn_play_offer.Click += (v,s)=>{
				PokktManagerHandler.GetCoins();
			};

			Button btn_play_offer_designparam = FindViewById<Button> (Resource.Id.btn_play_offer_desingparam);
			btn_play_offer_designparam.Click += OnClick;

			Button btn_pending_coins = FindViewById<Button> (Resource.Id.btn_pending_coins);
			btn_pending_coins.Click += (v,s)=>{
				PokktManagerHandler.GetPendingCoins ();
			};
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
			PokktManagerHandler.SetAge ("32" );

			// Sets user's birthday
			PokktManagerHandler.SetBirthday ("20/08/1983");

			// Sets user's education
			PokktManagerHandler.SetEducation ("MCA");

			// Sets user's email address.
			PokktManagerHandler.SetEmailAddress ("sample.user@mail.example");

			// Sets user's employment.
			PokktManagerHandler.SetEmployment ("SE");

			// Sets user's facebook id
			PokktManagerHandler.SetFacebookId ("sampleuser");

			// Sets user's location
			PokktManagerHandler.SetLocation ("Bangalore");

			// Sets user's marital status
			PokktManagerHandler.SetMaritalStatus ("Married");

			// Sets MaturityRating
			PokktManagerHandler.SetMaturityRating ("for all");

			// Sets user's mobile number
			PokktManagerHandler.SetMobileNo ("5550100100");

			// Sets user's name
			PokktManagerHandler.SetName ("Sam");

			// Sets user's nationality
			PokktManagerHandler.SetNationality ("Indian");

			// Sets user's sex
			PokktManagerHandler.SetSex ("Male");

			// Sets user's twitter handle.
			PokktManagerHandler.SetTwitterHandle ("sampleuser");
		}

		/// <summary>
		/// With no transaction ID (null or empty) only the points are shown; otherwise the ID is
		/// added, e.g. 50 and "T1" gives "Points earned: 50 and transaction ID:T1".
		/// </summary>
		void updateUI (int points, string trans_id="")
		{
			if (string.IsNullOrEmpty (trans_id)) {
				TextView tv_earn_pts = (TextView)FindViewById (Resource.Id.tv_earn_pts);
				tv_earn_pts.Text = "Points earned: "+points;
			} else {
				TextView tv_earn_pts = (TextView)FindViewById (Resource.Id.tv_earn_pts);
				tv_earn_pts.Text = "Points earned: " + points + " and transaction ID:"+trans_id;
			}
		}

		protected override void OnResume ()
		{
			// The campaign check and pending-coin request run on a pool thread rather than the UI
			// thread, so results come back through the delegate callbacks, not from here.
			System.Threading.Tasks.Task.Factory.StartNew ((() => {
				PokktManagerHandler.CheckOfferWallCampaign ();
				PokktManagerHandler.GetPendingCoins ();
			}));
			base.OnResume ();
		}

		/// <summary>
		/// Button on click will open offerwall using SDK's "GetCoins()" API
		/// Sets the Points value entered by the user, referred as total Points corresponding to a transaction
		/// GetCoin will filter the campaigns to show according to Points selected by developer.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event.</param>
		private void OnClick(Object sender, EventArgs e) {
			string points = edt_points.Text;
			try {
				// Only an exactly empty string is rejected; whitespace or non-numeric text is
				// passed to the SDK as it is, and any exception it throws shows the "valid points"
				// toast instead.
				if (!String.Empty.Equals (points)) {
						
						/*
						 * NOTE: Please set points selected by developer before calling {@link Pokkt#GetCoins}
						 */
						PokktManagerHandler.SetOfferWallAssetValue(edt_points.Text);

						PokktManagerHandler.GetCoins();
				} else {
					Toast.MakeText (this, "Please enter points", ToastLength.Short).Show ();
				}
			} catch (Exception e1) {
				Android.Util.Log.Debug (TAG, e1.Message);
				Toast.MakeText (this, "Please enter valid points", ToastLength.Short).Show ();
			}
		}

		void IOfferwallDelegate.CoinResponseFailed(string message)
		{
			/*
			 * NOTE: This Callback is invoked upon failure. Possible reasons : Content unavailability or SDK failure or internal server error
			 * Also one could implement alert functionality to show exact message to the user if needed
			 */
			Android.Util.Log.Debug (TAG, message);
		}

		void IOfferwallDelegate.EarnedCoins (int coins)
		{
			Android.Util.Log.Debug (TAG, coins.ToString ());
			updateUI (coins);
		}
		/// <summary>
		/// Overload used when the SDK reports a transaction ID; the ID is passed to Log.Debug as a
		/// format argument, and the message has no placeholder, so it does not show up in the log.
		/// </summary>
		void IOfferwallDelegate.EarnedCoins (int coins, string transaction_id)
		{
			Android.Util.Log.Debug (TAG, coins.ToString (), transaction_id);
			updateUI (coins, transaction_id);
		}
		/// <summary>
		/// Callback method for checking cache state when wallcaching is implemented
		/// </summary>
		void IOfferwallDelegate.OnOfferwallCampaignCheck(bool status)
		{
			Android.Util.Log.Debug (TAG, status.ToString());		
		}
		void IOfferwallDelegate.OnOfferwallClosed ()
		{
			Android.Util.Log.Debug (TAG, "on offerwall closed");
		}





		/// <summary>
		/// The context argument is taken but never stored.
		/// </summary>
		private class EditTextClickAction : Java.Lang.Object,View.IOnClickListener 
		{
			public EditTextClickAction(Android.Content.Context Context)
			{
				
			}

			public void OnClick(View v)
			{
				var editText = (EditText)v;
				editText.Focusable = true;
				editText.FocusableInTouchMode = true;

			}
		}

		private class CheckedChangeListener : Java.Lang.Object,CompoundButton.IOnCheckedChangeListener 
		{
			public void OnCheckedChanged (CompoundButton buttonView, bool isChecked) {
				if (isChecked) {
					// Because of the isChecked test, the value passed here is always true.
					PokktManagerHandler.SetCloseOnSuccessFlag (isChecked);
				}
			}
		}
	}
}
