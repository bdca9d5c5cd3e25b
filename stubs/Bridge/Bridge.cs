// Stand-in for the native bridge (store billing, game-services sign-in, sharing, URLs, leaderboard,
// achievements, install events) that the device build calls (not available here). LabCave.Bridge
// and AlleTro.Bridge are one bridge under two names: AlleTro.Bridge derives from LabCave.Bridge and
// adds nothing, so every static member and all the state are shared. Billing answers unpaid and
// restores nothing; sign-in signs a local player in; the rest is printed through Host.Print.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LabCave
{
	public abstract class Bridge
	{
		public enum PurchaseResult { NotPaid, Paid, Refunded }

		/// <summary>Test-only: when a test sets it, purchases answer paid. Nothing else sets it.</summary>
		public static bool PaysForTests;

		public static bool IsConnected { get; } = true;
		public static bool IsStoreLoaded { get; private set; }

		/// <summary>Sign-in result: true once the player is signed in.</summary>
		public static event Action<bool> OnGameCenterAuthenticated;
		/// <summary>Store result for a product id: not paid, paid or refunded.</summary>
		public static event Action<string, PurchaseResult> OnPurchaseResult;

		static readonly HashSet<string> listenedEvents = new HashSet<string>();

		/// <summary>Install reports (package id, installed).</summary>
		public static event Action<string, bool> OnPackageInstalled;

		public static void loadStore() { IsStoreLoaded = true; }

		public static string getProductLocalizedPrice(string productId) { return "$0.99"; }

		public static void buyProduct(string productId)
		{
			bool paid = PaysForTests;
			Host.Print("purchase: " + productId);
			Host.Print("purchase answer: " + (paid ? "paid" : "not paid"));
			OnPurchaseResult?.Invoke(productId, paid ? PurchaseResult.Paid : PurchaseResult.NotPaid);
		}

		public static void restorePurchases() { Host.Print("restore purchases: nothing to restore"); }

		/// <summary>Host side (tests): the store reports a refund of productId.</summary>
		public static void RefundForTests(string productId)
		{
			Host.Print("refund: " + productId);
			OnPurchaseResult?.Invoke(productId, PurchaseResult.Refunded);
		}

		public static void initGameCenterManager()
		{
			Host.Print("sign-in: local player signed in");
			OnGameCenterAuthenticated?.Invoke(true);
		}

		public static void showLeaderboard(string leaderboardId) { Host.Print("leaderboard: " + leaderboardId); }
		public static void reportScore(long score, string leaderboardId) { Host.Print("score report: " + score + " " + leaderboardId); }
		public static void UnlockAchievement(string achievementId) { Host.Print("achievement: " + achievementId); }
		public static void startShareIntent(string title, string text) { Host.Print("share: " + text); }
		public static void openUrl(string url) { Host.Print("url: " + url); }

		public static void addEventListener(string eventName) { listenedEvents.Add(eventName); }

		/// <summary>Host side (tests): a package is installed or not; reported if install events are listened to.</summary>
		public static void SetPackageInstalled(string packageId, bool installed)
		{
			if (listenedEvents.Contains("PACKAGE_INSTALLED"))
				OnPackageInstalled?.Invoke(packageId, installed);
		}
	}
}

namespace AlleTro
{
	/// <summary>The same bridge as LabCave.Bridge (same members, same state).</summary>
	public abstract class Bridge : LabCave.Bridge
	{
	}
}
