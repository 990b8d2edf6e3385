/*
 * Connects the Unibill store to the game. Start initialises the biller, OnEnable hooks the store
 * events and OnDisable unhooks them. When the biller is ready, GetInAppContent reapplies items
 * bought earlier. Completed purchases remove ads or unlock the leprechaun through PreviewManager,
 * and every result hides the preloader shown when buying started.
 */
using UnityEngine;
using System;
using Unibill;

namespace Valrolix.InAppPurchase
{
	public class PurchaseManager : MonoBehaviour {

		// In-app "Remove ADS"
		public const string REMOVE_ADS_ID = "001";
		// In-app "Unlock Monster"
		public const string UNLOCK_LEPRECHAUN = "002";
		/// <summary>
		/// Cached instance, found lazily in the scene by Instance.
		/// </summary>
		private static PurchaseManager Singleton;
		public static PurchaseManager Instance {
			get
			{
				if (Singleton == null)
				{
					Singleton = FindObjectOfType<PurchaseManager>();
				}
				
				return Singleton;
			}
		}
		
		public bool debug = true;

		void Awake ()
		{
			// Kept across scene loads so that store callbacks still arrive after a scene switch.
			DontDestroyOnLoad(this);
		}

		void Log(object message) {
			if (debug) {
				Debug.Log(message);
			}
		}
		
		void Start () {
			Unibiller.Initialise();
		}
		/// <summary>
		/// Hooks All the events
		/// </summary>
		
		void OnEnable () {
			// Handlers are attached here and removed in OnDisable, so a disabled manager receives
			// no callbacks and re-enabling does not add them twice.
			Unibiller.onBillerReady += HandleOnBillerReady;
			Unibiller.onTransactionsRestored += HandleOnTransactionsRestored;
			Unibiller.onPurchaseComplete += HandleOnPurchaseComplete;
			Unibiller.onPurchaseFailed += HandleOnPurchaseFailed;
			Unibiller.onPurchaseCancelled += HandleOnPurchaseCancelled;
			Unibiller.onPurchaseDeferred += HandleOnPurchaseDeferred;
		}
		void OnDisable () {
			Unibiller.onBillerReady -= HandleOnBillerReady;
			Unibiller.onTransactionsRestored -= HandleOnTransactionsRestored;
			Unibiller.onPurchaseComplete -= HandleOnPurchaseComplete;
			Unibiller.onPurchaseFailed -= HandleOnPurchaseFailed;
			Unibiller.onPurchaseCancelled -= HandleOnPurchaseCancelled;
			Unibiller.onPurchaseDeferred -= HandleOnPurchaseDeferred;
		}
		
		/// This will be called after a call to Unibiller.Initialise().
		void HandleOnBillerReady (UnibillState state) {
			Log("onBillerReady:" + state);

			GetInAppContent();
		}
		
		/// This will be called when a restore request has completed.
		void HandleOnTransactionsRestored (bool obj) {
			Log("Transaction restored=" + obj);

			Interface.s_Instance.HidePreloader();

			// A successful restore only removes ads and does not unlock the leprechaun.
			if (obj)
			{
				Interface.s_Instance.RemoveAds();
			}
		}
		
		/// This will be called when a purchase is cancelled.
		void HandleOnPurchaseCancelled (PurchasableItem obj) {
			Log("Purchase canceled=" + obj.name);

			Interface.s_Instance.HidePreloader();

			Interface.s_Instance.ShowMessage("INFO", "The purchase has been cancelled");

			// The remove-ads button is re-enabled whichever product was being bought.
			Interface.s_Instance.EnableRemoveAdsBtn ();
		}
		
		/// This will be called if an attempted purchase fails.
		void HandleOnPurchaseFailed (PurchasableItem obj) {
			Log("Purchase failed=" + obj.name);

			Interface.s_Instance.HidePreloader();

			Interface.s_Instance.ShowMessage("INFO", "The purchase has failed");

			Interface.s_Instance.EnableRemoveAdsBtn ();
		}
		
		/// This will be called when a purchase completes.
		void HandleOnPurchaseComplete (PurchasableItem obj) {
			Log("Purchase complete=" + obj.name);

			Interface.s_Instance.HidePreloader();

			// Products are told apart by their id strings, the constants above.
			if (obj.Id.Equals(REMOVE_ADS_ID))
			{
				Interface.s_Instance.RemoveAds();
			}
			else if (obj.Id.Equals(UNLOCK_LEPRECHAUN))
			{
				// If the preview screen does not exist, the unlock is not applied here.
				if (PreviewManager.instance)
				{
					PreviewManager.instance.UnlockedCharacter();
				}
			}
		}

		//This will be called if a purchase is deferred.
		void HandleOnPurchaseDeferred (PurchasableItem obj) {
			Log("Purchase deferred=" + obj.name);

			// A deferred purchase only hides the preloader, and nothing is unlocked yet.
			Interface.s_Instance.HidePreloader();
		}

		/// <summary>
		/// Gets the in app content
		/// </summary>
		public void GetInAppContent() {

			var purchases = Unibiller.AllPurchasableItems;

			for (int i = 0; i < purchases.Length; i++)
			{
				if (purchases[i].Id.Equals (REMOVE_ADS_ID))
				{
					// A purchase count above zero means the item was bought before, so its effect
					// is reapplied once the biller is ready.
					if (Unibiller.GetPurchaseCount(purchases[i])>0)
					{
						if (Interface.s_Instance)
						{
							Interface.s_Instance.RemoveAds();
						}
						else
						{
							Debug.LogError ("Could not find interface instance while getting in-app content");
						}
					}

					Log(string.Format("Removing ads {0} - {1} - {2}", purchases[i].localizedTitle, purchases[i].Id, purchases[i].localizedPriceString));
				}
				else if (purchases[i].Id.Equals (UNLOCK_LEPRECHAUN))
				{
					if (Unibiller.GetPurchaseCount(purchases[i]) > 0)
                    {
                    	// PreviewManager.instance is a static field set only in its Awake, so this
                    	// works only if the preview screen has already loaded.
                    	if (PreviewManager.instance)
                    	{
                    		PreviewManager.instance.UnlockedCharacter();
                    	}
                    	else
                    	{
                    		Debug.LogError ("Could not find interface instance while getting in-app content");
                    	}
                        
                    }
					Log(string.Format("Removing ads {0} - {1} - {2}", purchases[i].localizedTitle, purchases[i].Id, purchases[i].localizedPriceString));
				}
			}
		}

		/// <summary>
		/// Buy In app item
		/// </summary>
		/// <param name='itemId'>
		/// Item identifier.
		/// </param>
		public void BuyItem (string itemId) {
			Log("Begin buying item="+itemId);
			// The result comes back through the handlers hooked in OnEnable.
			Unibiller.initiatePurchase(itemId,string.Empty);
		}

		/// <summary>
		/// Restores the transation.
		/// </summary>
		public void RestoreTransation () {
			// Completion is reported to HandleOnTransactionsRestored.
			Unibiller.restoreTransactions();
		}
	}
}
