// Stand-in for Unibill (in-app billing library): reads the inventory and answers purchases unpaid, unless a test says paid.
#pragma warning disable 67
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unibill
{
	public enum UnibillState { SUCCESS, CRITICAL_ERROR }

	/// <summary>
	/// One item of the inventory.
	/// </summary>
	public class PurchasableItem
	{
		public string Id, name, localizedTitle, localizedPriceString;
	}

	/// <summary>
	/// Billing: every purchase fails, except one a test marked paid with s_AnswerPaid.
	/// </summary>
	public static class Unibiller
	{
		public static event Action<UnibillState> onBillerReady;
		public static event Action<bool> onTransactionsRestored;
		public static event Action<PurchasableItem> onPurchaseComplete, onPurchaseFailed, onPurchaseCancelled, onPurchaseDeferred;

		// Answers the next purchase paid, then falls back to unpaid.
		internal static bool s_AnswerPaid;
		// Owned count by item id.
		internal static Dictionary<string, int> s_Owned = new Dictionary<string, int>();

		public static PurchasableItem[] AllPurchasableItems { get; private set; }

		public static void Initialise()
		{
			AllPurchasableItems = Array.ConvertAll(Resources.Load<TextAsset>("unibillInventory").text.Trim().Split('\n'), line =>
			{
				string[] f = line.Trim().Split('|');
				return new PurchasableItem { Id = f[0], name = f[1], localizedTitle = f[1], localizedPriceString = f[2] };
			});
			onBillerReady?.Invoke(UnibillState.SUCCESS);
		}

		public static int GetPurchaseCount(PurchasableItem item)
		{
			return s_Owned.GetValueOrDefault(item.Id);
		}

		public static void initiatePurchase(string id, string payload)
		{
			PurchasableItem item = Array.Find(AllPurchasableItems, i => i.Id == id);
			if (!s_AnswerPaid)
			{
				onPurchaseFailed?.Invoke(item);
				return;
			}
			s_AnswerPaid = false;
			s_Owned[id] = GetPurchaseCount(item) + 1;
			onPurchaseComplete?.Invoke(item);
		}

		public static void restoreTransactions()
		{
			onTransactionsRestored?.Invoke(s_Owned.Count > 0);
		}
	}
}
