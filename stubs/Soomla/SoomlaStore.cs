// Stands in for the store plug-in's billing: it reads the store assets, reports itself initialized, and never sells anything.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store {
	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}
	
	public class VirtualCurrency {}
	public class VirtualCurrencyPack {}
	public class VirtualCategory {}
	public class PurchasableVirtualItem {}
	public class VirtualGood : PurchasableVirtualItem {}
	public class LifetimeVG : VirtualGood {}
	
	public static class StoreEvents {
		public static Action OnSoomlaStoreInitialized = delegate {};
		/// <summary>
		/// This stub never raises OnMarketPurchase, whereas Soomla raises it after a completed
		/// market purchase.
		/// </summary>
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate {};
	}
	
	public static class SoomlaStore {
		public static void Initialize(IStoreAssets storeAssets) {
			Debug.Log("Store v" + storeAssets.GetVersion() + ": " + storeAssets.GetCurrencies().Length + " currencies, "
				+ storeAssets.GetGoods().Length + " goods, " + storeAssets.GetCurrencyPacks().Length + " packs, "
				+ storeAssets.GetCategories().Length + " categories; no billing, nothing is bought");
			StoreEvents.OnSoomlaStoreInitialized();
		}
	}
}
