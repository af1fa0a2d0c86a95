/*
 * Shows Unity Ads placements and keeps a per-day count of watched ads in Settings.Data.Ads. Slot 0
 * holds the day number and slot 1 holds the count. Rewarded ads run their callback only when
 * watched to the end. Skippable ads always run the callback: after any result, when no ad is
 * ready, or when ads are unavailable. So a skippable ad never blocks the action it guards.
 */
using System;
using Advertisements = UnityEngine.Advertisements;

namespace Politics
{
	public class _Ads
	{
		/// <summary>
		/// Daily cap compared against Settings.Data.Ads[1] in Limit.
		/// </summary>
		internal const int dayLimit = 25;

		/// <summary>
		/// Returns true only when today's count has reached dayLimit. On the first call of a new
		/// day it resets the count to 0, logs a retention event and returns false. Example: with 25
		/// ads counted today it returns true, and with 24 it returns false.
		/// </summary>
		internal static bool Limit()
		{
			if (Settings.Data.Ads[0] != Engine.currentDay)
			{
				Settings.Data.Ads[0] = Engine.currentDay;
				Settings.Data.Ads[1] = 0;
				_Analytics.Add("ads_retention");
				return false;
			}
			if (Settings.Data.Ads[1] < dayLimit)
			{
				return false;
			}
			return true;
		}

		internal static void Show(_Type type, Action action)
		{
			// Called so the stored day and count roll over to the current day before this ad is
			// counted.
			Limit();
			// With ads unavailable, a rewarded request does nothing, while a skippable one runs
			// the action straight away.
			if (!Advertisements.Advertisement.isInitialized || !Advertisements.Advertisement.isSupported)
			{
				if (type == _Type.Skippable)
				{
					action();
				}
				return;
			}
			switch (type)
			{
			case _Type.Rewarded:
			{
				string placementId = "rewardedVideo";
				if (Advertisements.Advertisement.IsReady(placementId))
				{
					Advertisements.ShowOptions options = new Advertisements.ShowOptions
					{
						resultCallback = delegate(Advertisements.ShowResult result)
						{
							switch (result)
							{
							case Advertisements.ShowResult.Finished:
								// The count rises and is saved only for a finished rewarded ad.
								// Skipped and failed results grant nothing.
								Settings.Data.Ads[1]++;
								Settings.Save();
								action();
								break;
							case Advertisements.ShowResult.Skipped:
								break;
							case Advertisements.ShowResult.Failed:
								break;
							}
						}
					};
					Advertisements.Advertisement.Show(placementId, options);
				}
				break;
			}
			case _Type.Skippable:
			{
				string placementId;
				// The placement depends on the turn. Before turn 80 it is always "video". From
				// turn 80 to 199 it is "video" with probability 0.7. From turn 200 on, the chance
				// of "skippable_long" rises to one half.
				if (Instance.Turn < 80)
				{
					placementId = "video";
				}
				else if (Instance.Turn < 200)
				{
					if (_Random.Probability(0.7f))
					{
						placementId = "video";
					}
					else
					{
						placementId = "skippable_long";
					}
				}
				else if (_Random.Probability(0.5f))
				{
					placementId = "video";
				}
				else
				{
					placementId = "skippable_long";
				}
				if (Advertisements.Advertisement.IsReady(placementId))
				{
					Advertisements.ShowOptions options = new Advertisements.ShowOptions
					{
						resultCallback = delegate(Advertisements.ShowResult result)
						{
							switch (result)
							{
							case Advertisements.ShowResult.Finished:
							case Advertisements.ShowResult.Skipped:
								// Both finished and skipped views count toward the daily total. A
								// failed view does not count, but the action still runs after the
								// switch.
								Settings.Data.Ads[1]++;
								Settings.Save();
								break;
							case Advertisements.ShowResult.Failed:
								break;
							}
							action();
						}
					};
					Advertisements.Advertisement.Show(placementId, options);
				}
				else
				{
					// No ready ad: continue with the action immediately.
					action();
				}
				break;
			}
			}
		}

		internal enum _Type
		{
			Rewarded,
			Skippable
		}
	}
}
