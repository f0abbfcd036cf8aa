// Stand-in for Google Mobile Ads' banner (namespace GoogleMobileAds.Api): no ad service is reached; each call
// logs what it was asked, LoadAd raises AdLoaded at once, and BannerView.Shown tells whether a banner is showing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
		readonly string name;
		AdSize(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public enum AdPosition { Bottom }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class AdRequest
	{
		readonly string description;
		AdRequest(string description) { this.description = description; }
		public override string ToString() { return description; }

		public class Builder
		{
			readonly List<string> parts = new List<string>();
			public Builder AddKeyword(string keyword) { parts.Add("keyword " + keyword); return this; }
			public Builder TagForChildDirectedTreatment(bool childDirected) { parts.Add("childDirected " + childDirected); return this; }
			public Builder AddExtra(string key, string value) { parts.Add("extra " + key + "=" + value); return this; }
			public AdRequest Build() { return new AdRequest(string.Join(", ", parts)); }
		}
	}

	public class BannerView
	{
		/// <summary>Whether a banner is on the screen (shown and not destroyed since).</summary>
		public static bool Shown { get; private set; }

#pragma warning disable 67 // raised only by the real ad service
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;
#pragma warning restore 67

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			Debug.Log("BannerView: new " + adUnitId + " " + size + " " + position);
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("BannerView: LoadAd (" + request + ")");
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}

		public void Show()
		{
			Debug.Log("BannerView: Show");
			Shown = true;
		}

		public void Destroy()
		{
			Debug.Log("BannerView: Destroy");
			Shown = false;
		}
	}
}
