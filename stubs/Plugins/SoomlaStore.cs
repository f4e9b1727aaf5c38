// Stand-in for the Soomla store plug-in (billing). Initialize keeps the catalogue the game's
// IStoreAssets hands over (goods with their market prices) for look-ups and reports the store
// initialized. Nothing is ever owned, bought or restored: balances are 0, no purchase event fires,
// and RestoreTransactions restores nothing.
using System;
using System.Collections.Generic;

namespace Soomla.Store {

	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public static class StoreEvents {
		public static Action OnSoomlaStoreInitialized;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
	}

	public static class SoomlaStore {
		public static void Initialize(IStoreAssets storeAssets) {
			StoreInfo.Goods = new List<VirtualGood>(storeAssets.GetGoods());
			if (StoreEvents.OnSoomlaStoreInitialized != null) StoreEvents.OnSoomlaStoreInitialized();
		}

		// Nothing was ever bought, so there is nothing to restore.
		public static void RestoreTransactions() {
		}
	}

	public static class StoreInfo {
		public static List<VirtualGood> Goods = new List<VirtualGood>();

		public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId) {
			foreach (VirtualGood good in Goods) {
				PurchaseWithMarket market = good.PurchaseType as PurchaseWithMarket;
				if (market != null && market.MarketItem.ProductId == productId) return good;
			}
			throw new KeyNotFoundException("no purchasable item with product id " + productId);
		}
	}

	public static class StoreInventory {
		public static int GetItemBalance(string itemId) {
			return 0;
		}
	}

	public abstract class VirtualItem {
		public string Name;
		public string Description;
		public string ItemId;

		protected VirtualItem(string name, string description, string itemId) {
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem {
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId) {
			PurchaseType = purchaseType;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem {
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) {
		}
	}

	public class LifetimeVG : VirtualGood {
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) {
		}
	}

	public abstract class PurchaseType {
	}

	public class PurchaseWithMarket : PurchaseType {
		public MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price) {
			MarketItem = new MarketItem(productId, price);
		}
	}

	// The market's own price and currency are only known after the store talks to the market,
	// which never happens here: they stay null and Price is the catalogue's.
	public class MarketItem {
		public string ProductId;
		public double Price;
		public string MarketPriceAndCurrency;
		public string MarketCurrencyCode;

		public MarketItem(string productId, double price) {
			ProductId = productId;
			Price = price;
		}
	}

	public class VirtualCurrency {
	}

	public class VirtualCurrencyPack {
	}

	public class VirtualCategory {
	}
}
