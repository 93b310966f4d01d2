/*
 * Launcher screen that shows the app's version code and offers three buttons that open the other
 * screens. One button opens OfferwallActivity, and two open VideoActivity, passing an
 * "auto_caching" extra of true or false.
 */
using System;
using Android.Runtime;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Util;
using Android.Views;
using Com.Pokkt.Sdk;

namespace PokktSample
{
	[Activity (Label = "PokktSample", MainLauncher = true, Icon = "@drawable/icon")]
	public class MainActivity : Activity
	{
		private string TAG = "PokktXamarinSample";

		protected override void OnCreate (Bundle bundle)
		{
			// The window feature has to be requested before SetContentView adds content, or
			// Android throws.
			RequestWindowFeature (WindowFeatures.NoTitle);

			base.OnCreate (bundle);
			
			// Set our view from the "main" layout resource
			SetContentView (Resource.Layout.Main);

			// For a version code of 12 the label reads "v12". If the package lookup throws, only
			// the message is logged and the label stays "v".
			string versionCode = "v";
	    	try {
	            versionCode += PackageManager.GetPackageInfo(PackageName, 0).VersionCode;
	            Log.Debug(TAG, "Version No: " + versionCode);
	        } catch(Exception ex) {
	            Log.Debug(TAG, ex.Message);
	        }
	        TextView version_code = (TextView) FindViewById(Resource.Id.version_code);
	        version_code.Text = versionCode;
	        Button button_offerwall = FindViewById <Button>(Resource.Id.button_offerwall);
	        button_offerwall.Click += (v, a) => {
				StartActivity(new Intent (this, typeof(OfferwallActivity)));
			};
	        Button button_video_preload = FindViewById <Button>(Resource.Id.button_video_preload);
	        button_video_preload.Click += (v, a) => {
				// Both video buttons start the same activity and differ only in this flag.
				Intent videoIntent = new Intent(this, typeof(VideoActivity));
				videoIntent.PutExtra("auto_caching", true);
				StartActivity(videoIntent);
			};
			Button button_video = FindViewById <Button>(Resource.Id.button_video);
			button_video.Click += (v, a) => {
				Intent videoIntent = new Intent(this, typeof(VideoActivity));
				videoIntent.PutExtra("auto_caching", false);
				StartActivity(videoIntent);
			};
		}
	}
}
