// Stand-in for Unity Ads (UnityEngine.Advertisements), the Advertisement.Initialize / IsReady /
// Show(placementId, ShowOptions) API with MetaData for consent. After Initialize every placement is
// loaded and ready; Show "plays" the ad to its end at once (ShowResult.Finished). The placements
// shown and the metadata set are kept so tests can read them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public class MetaData
	{
		internal Dictionary<string, object> values = new Dictionary<string, object>();

		public string category { get; private set; }

		public MetaData(string category)
		{
			this.category = category;
		}

		public void Set(string key, object value)
		{
			values[key] = value;
		}

		public object Get(string key)
		{
			return values.ContainsKey(key) ? values[key] : null;
		}
	}

	public static class Advertisement
	{
		// Kept for tests: the last MetaData set per category, and the placements shown, in order.
		public static Dictionary<string, MetaData> metaData = new Dictionary<string, MetaData>();
		public static List<string> shownPlacements = new List<string>();

		public static bool isInitialized { get; private set; }

		// Only tests set this: while true no placement has an ad to show.
		public static bool noFill;

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Debug.Log("Ads: initialized (game " + gameId + ")");
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized && !noFill;
		}

		public static void Show(string placementId, ShowOptions showOptions = null)
		{
			ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
			if (isInitialized)
			{
				shownPlacements.Add(placementId);
			}
			Debug.Log("Ads: showing " + placementId + ": " + result);
			if (showOptions != null && showOptions.resultCallback != null)
			{
				showOptions.resultCallback(result);
			}
		}

		public static void SetMetaData(MetaData metaData)
		{
			Advertisement.metaData[metaData.category] = metaData;
			foreach (KeyValuePair<string, object> pair in metaData.values)
			{
				Debug.Log("Ads: metadata " + metaData.category + "." + pair.Key + " = " + pair.Value);
			}
		}
	}
}
