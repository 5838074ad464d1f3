// Stand-in of the AudienceNetwork ad SDK (not the SDK itself): a native ad has no fill unless a
// test hands its placement an ad to deliver.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
	public class NativeAd : IDisposable
	{
		/// <summary>The ad each placement delivers; a placement with none answers "no fill" (host side).</summary>
		public static readonly Dictionary<string, NativeAd> fills = new Dictionary<string, NativeAd>();

		public readonly string placementId;
		bool disposed;

		public Action NativeAdDidLoad;
		public Action<string> NativeAdDidFailWithError;
		public Action NativeAdWillLogImpression;
		public Action NativeAdDidClick;

		public string Title, CallToAction, IconImageURL, CoverImageURL, AdChoicesImageURL;
		public Sprite IconImage, CoverImage, AdChoicesImage;

		public NativeAd(string placementId) { this.placementId = placementId; }

		/// <summary>
		/// Does nothing in this stub, so no impression or click is tracked; the SDK's version
		/// registers the object for impressions and the buttons for clicks.
		/// </summary>
		public void RegisterGameObjectForImpression(GameObject gameObject, Button[] clickableButtons) { }

		public void LoadAd()
		{
			Debug.Log("AudienceNetwork: LoadAd " + placementId);
			if (disposed)
				return;
			if (!fills.TryGetValue(placementId, out NativeAd fill))
			{
				NativeAdDidFailWithError?.Invoke("No fill");
				return;
			}
			Title = fill.Title;
			CallToAction = fill.CallToAction;
			IconImageURL = fill.IconImageURL;
			CoverImageURL = fill.CoverImageURL;
			AdChoicesImageURL = fill.AdChoicesImageURL;
			NativeAdDidLoad?.Invoke();
		}

		static IEnumerator Download(string url, Action<Sprite> done)
		{
			WWW www = new WWW(url);
			while (!www.isDone)
				yield return null;
			if (www.texture != null)
				done(new Sprite { texture = www.texture });
		}

		public IEnumerator LoadIconImage(string url) { return Download(url, s => IconImage = s); }

		public IEnumerator LoadCoverImage(string url) { return Download(url, s => CoverImage = s); }

		public IEnumerator LoadAdChoicesImage(string url) { return Download(url, s => AdChoicesImage = s); }

		public void Dispose() { disposed = true; }

		public static implicit operator bool(NativeAd ad) { return ad != null && !ad.disposed; }
	}

	public class AdChoices : MonoBehaviour
	{
		public NativeAd nativeAd;

		public void SetNativeAd(NativeAd nativeAd) { this.nativeAd = nativeAd; }
	}
}
