/*
 * Subclasses the Android GLink wrapper so that SDK start and stop events reach RadioStation. The
 * constructor registers two listener objects through static calls on glinkClass, and their
 * callbacks forward to RadioStation.
 */
using UnityEngine;

public class mfGLinkiAndroid : GLinkAndroid
{
	public mfGLinkiAndroid() :  base()
	{
		glinkClass.CallStatic("setOnSdkStartedListener", new OnSdkStartedListenerEx());
		glinkClass.CallStatic("setOnSdkStoppedListener", new OnSdkStoppedListenerEx());
	}

	protected class OnSdkStartedListenerEx : OnSdkStartedListener
	{
		public OnSdkStartedListenerEx() : base() { }

		/// <summary>
		/// Start callback, which logs and then calls RadioStation.ClickNaverHomeBtn.
		/// </summary>
		void onSdkStarted()
		{
			Debug.Log(" OnSdkStoppedListener onSdkStarted");
			RadioStation.ClickNaverHomeBtn();
		}
	}
	protected class OnSdkStoppedListenerEx : OnSdkStoppedListener
	{
		public OnSdkStoppedListenerEx() : base() { }

		/// <summary>
		/// Stop callback, the counterpart of onSdkStarted, which hands off to
		/// RadioStation.CloseNaverHome.
		/// </summary>
		void onSdkStopped()
		{
			Debug.Log(" OnSdkStoppedListener onSdkStopped");

			RadioStation.CloseNaverHome();

		}
	}
}
