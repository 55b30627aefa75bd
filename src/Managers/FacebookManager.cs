/*
 * Shares a game result to Facebook. PostToFeed formats a post title and description from the score
 * and belt, and maps the belt colour to a hosted picture name. It then presents a share dialog
 * built on the activity given to the constructor. Any exception raised while building or
 * presenting the dialog is caught and reported as a false return.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.Net;
using Xamarin.Facebook;

namespace Managers
{
	public class FacebookManager : Activity
	{
		private string _feedPostName;
		private string _feedPostDescription;
		private string _feedPostPictureUrl;
		/// <summary>
		/// Context for the share dialog. The dialog is built on this activity rather than on this
		/// class's own Activity base.
		/// </summary>
		private Activity _mainActivity;
		
		private string FEED_POST_NAME = "{0} belt achieved";
		private string FEED_POST_DESCRIPTION = "I scored {0} points and reached the {1} {2} belt.";
		private string FEED_POST_LINK = "http://www.fensanex.com/finga-ninja";
		private string FEED_POST_PICTURE_URL_ROOT = "http://www.fensanex.com/finga-ninja/images/facebook/{0}";
		
		public FacebookManager (Activity mainActivity) {
			_mainActivity = mainActivity;
		}
		
		public bool PostToFeed(int points, string beltColor, string beltName) {
			_feedPostName = String.Format(FEED_POST_NAME, beltColor.ToUpper());
			_feedPostDescription = String.Format(FEED_POST_DESCRIPTION, points.ToString(), beltColor, beltName);
			// The picture URL is the root format filled with the file name that
			// GetImageNameForBeltColor picks for this colour.
			_feedPostPictureUrl = String.Format(FEED_POST_PICTURE_URL_ROOT, GetImageNameForBeltColor(beltColor));
			
			// The result of Present is not examined. Only an exception turns the outcome into
			// false.
			try {
				((FacebookDialog.Builder) new FacebookDialog.ShareDialogBuilder(_mainActivity)
					.SetName(_feedPostName)
					.SetLink(FEED_POST_LINK)
					.SetDescription(_feedPostDescription)
					.SetPicture(_feedPostPictureUrl))
					.Build()
					.Present();
			} catch (Exception) {
				return false;
			}
			return true;
		}
		/// <summary>
		/// Matching ignores case, because both sides are lowered. Any colour not listed, including
		/// an empty string, falls through to the last file name.
		/// </summary>
		private string GetImageNameForBeltColor(string beltColor) {
			if (beltColor.ToLower().Equals("yellow")) { return "finga-ninja-7810028993.png"; }
			if (beltColor.ToLower().Equals("green")) { return "finga-ninja-3133504002.png"; }
			if (beltColor.ToLower().Equals("blue")) { return "finga-ninja-8833417202.png"; }
			if (beltColor.ToLower().Equals("purple")) { return "finga-ninja-1456299034.png"; }
			if (beltColor.ToLower().Equals("red")) { return "finga-ninja-2766517748.png"; }
			return "finga-ninja-5044327116.png";
		}
	}
}
