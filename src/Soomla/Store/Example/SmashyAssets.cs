/*
 * Supplies the Soomla store with the game's catalogue: twelve characters sold as lifetime goods,
 * each bought once through the app store market, and no currencies, currency packs or categories.
 * GetGoods hands the static goods to the store, and product maps a character number starting at 1
 * to its market product id. Each item id is the game-side key for a good, while the product id
 * names the matching market item.
 */
using Soomla.Store;
using Soomla.Profile;


namespace Soomla.Store.Example
{
	/// <summary>
	/// This class defines our game's economy, which includes virtual goods, virtual
	/// currencies, currency packs and virtual categories.
	/// </summary>
	public class SmashyAssets : IStoreAssets 
	{
		/// <summary>
		/// see parent.
		/// </summary>
		public int GetVersion() {
			return 0;
		}
		

		
		/* Product Ids */
		/// <summary>
		/// Product Ids
		/// </summary>
		public const string BOMBY_SMASHY_PRODUCT_ID = "smashy_bomby";
		/// <summary>
		/// Each product id is passed to PurchaseWithMarket below, pairing a good with its market
		/// item and price.
		/// </summary>
		public const string PUFFY_SMASHY_PRODUCT_ID = "smashy_puffy";
		public const string SHOTTY_SMASHY_PRODUCT_ID = "smashy_shotty";
		public const string ZIPZAPPY_SMASHY_PRODUCT_ID = "smashy_zipzappy";
		public const string CACTY_SMASHY_PRODUCT_ID = "smashy_cacty";
		public const string SPIDEY_SMASHY_PRODUCT_ID = "smashy_spidey1";
		public const string STEVE_SMASHY_PRODUCT_ID = "smashy_steve";
		public const string BUNNY_SMASHY_PRODUCT_ID = "smashy_bunny";
		public const string GREEDY_SMASHY_PRODUCT_ID = "smashy_greedy";
		public const string SPOOKY_SMASHY_PRODUCT_ID = "smashy_spooky";
		public const string BULLY_SMASHY_PRODUCT_ID = "smashy_bully1";
		public const string DUNKY_SMASHY_PRODUCT_ID = "smashy_dunkey";
		
		
		// Just because we need 0 to be empty because they start from 1... ugh
		private static string[] PRODUCT_IDS = new string[] {
			string.Empty,
			SmashyAssets.BOMBY_SMASHY_PRODUCT_ID,
			SmashyAssets.PUFFY_SMASHY_PRODUCT_ID,
			SmashyAssets.SHOTTY_SMASHY_PRODUCT_ID,
			SmashyAssets.ZIPZAPPY_SMASHY_PRODUCT_ID,
			SmashyAssets.CACTY_SMASHY_PRODUCT_ID,
			SmashyAssets.SPIDEY_SMASHY_PRODUCT_ID,
			SmashyAssets.STEVE_SMASHY_PRODUCT_ID,
			SmashyAssets.BUNNY_SMASHY_PRODUCT_ID,
			SmashyAssets.GREEDY_SMASHY_PRODUCT_ID,
			SmashyAssets.SPOOKY_SMASHY_PRODUCT_ID,
			SmashyAssets.BULLY_SMASHY_PRODUCT_ID,
			SmashyAssets.DUNKY_SMASHY_PRODUCT_ID
		};

		/* Virtual Goods */


		/**
		 * A lifetime good purchasable with the market. Once purchased, the user owns it for good.
		 */
		public static VirtualGood BOMBY_SMASHY = new LifetimeVG(
            "bomby_smashy",                    // item id
			"An exploding smashy",        // description
			"Bomby",              // name
			new PurchaseWithMarket(SmashyAssets.BOMBY_SMASHY_PRODUCT_ID, 0.99)
            );
		/// <summary>
		/// Every good has the same shape: item id, description, display name, then the market
		/// purchase with product id and price.
		/// </summary>
		public static VirtualGood PUFFY_SMASHY = new LifetimeVG(
            "puffy_smashy",                    // item id
			"A pufferfish smashy",        // description
			"Puffy",              // name
			new PurchaseWithMarket(SmashyAssets.PUFFY_SMASHY_PRODUCT_ID, 0.99)
            );
        public static VirtualGood SHOTTY_SMASHY = new LifetimeVG(
            "shotty_smashy",                    // item id
            "A shotgun smashy",        // description
            "Shotty",              // name
            new PurchaseWithMarket(SmashyAssets.SHOTTY_SMASHY_PRODUCT_ID, 0.99)
            );
        public static VirtualGood ZIPZAPPY_SMASHY = new LifetimeVG(
            "zipzappy_smashy",                    // item id
            "An electrode smashy",        // description
            "Zip Zappy",              // name
            new PurchaseWithMarket(SmashyAssets.ZIPZAPPY_SMASHY_PRODUCT_ID, 0.99)
            );  
        public static VirtualGood CACTY_SMASHY = new LifetimeVG(
            "cacty_smashy",                    // item id
            "A cactus smashy",        // description
            "Cacty",              // name
            new PurchaseWithMarket(SmashyAssets.CACTY_SMASHY_PRODUCT_ID, 0.99)
            );
        public static VirtualGood SPIDEY_SMASHY = new LifetimeVG(
            "spidey_smashy",                    // item id
            "A spider smashy",        // description
            "Spidey",              // name
            new PurchaseWithMarket(SmashyAssets.SPIDEY_SMASHY_PRODUCT_ID, 0.99)
            );
        public static VirtualGood STEVE_SMASHY = new LifetimeVG(
            "steve_smashy",                    // item id
            "A classic arcade smashy",        // description
            "Steve",              // name
            new PurchaseWithMarket(SmashyAssets.STEVE_SMASHY_PRODUCT_ID, 0.99)
            );
        public static VirtualGood BUNNY_SMASHY = new LifetimeVG(
            "bunny_smashy",                    // item id
            "A bunny smashy",        // description
            "Bunny",              // name
            new PurchaseWithMarket(SmashyAssets.BUNNY_SMASHY_PRODUCT_ID, 0.99)
            );
        /// <summary>
        /// The only good priced at 2.99; all others are 0.99.
        /// </summary>
        public static VirtualGood GREEDY_SMASHY = new LifetimeVG(
            "greedy_smashy",                    // item id
            "A piggybank smashy",        // description
            "Greedy",              // name
            new PurchaseWithMarket(SmashyAssets.GREEDY_SMASHY_PRODUCT_ID, 2.99)
            );
        public static VirtualGood SPOOKY_SMASHY = new LifetimeVG(
            "spooky_smashy",                    // item id
            "A ghost smashy",        // description
            "Spooky",              // name
            new PurchaseWithMarket(SmashyAssets.SPOOKY_SMASHY_PRODUCT_ID, 0.99)
            );
        public static VirtualGood BULLY_SMASHY = new LifetimeVG(
            "bully_smashy",                    // item id
            "A charging bull smashy",        // description
            "Bully",              // name
            new PurchaseWithMarket(SmashyAssets.BULLY_SMASHY_PRODUCT_ID, 0.99)
            );
        /// <summary>
        /// The field and constant use DUNKY while the ids use dunkey; product(12) resolves to this
        /// good.
        /// </summary>
        public static VirtualGood DUNKY_SMASHY = new LifetimeVG(
            "dunkey_smashy",                    // item id
            "Buh",        // description
            "Dunkey",              // name
            new PurchaseWithMarket(SmashyAssets.DUNKY_SMASHY_PRODUCT_ID, 0.99)
            ); 

		/* Virtual Economy */
		public VirtualCurrency[] GetCurrencies() 
		{ 
			// An empty array: the economy has no currency, so characters are bought only with real
			// money through the market.
			return new VirtualCurrency[]{};
		}
		
		public VirtualGood[] GetGoods () 
		{
		// The order matches product numbering, 1 for BOMBY_SMASHY through 12 for DUNKY_SMASHY; a
		// good missing here is not handed to the store.
		return new VirtualGood[] {
            BOMBY_SMASHY,
            PUFFY_SMASHY,
			SHOTTY_SMASHY,
			ZIPZAPPY_SMASHY,
			CACTY_SMASHY,
			SPIDEY_SMASHY,
			STEVE_SMASHY,
			BUNNY_SMASHY,
			GREEDY_SMASHY,
			SPOOKY_SMASHY,
			BULLY_SMASHY,
			DUNKY_SMASHY
            };
		}
		
		public VirtualCurrencyPack[] GetCurrencyPacks() 
		{ 
			// Empty: there are no currencies to pack.
			return new VirtualCurrencyPack[]{};
		}
		
		public VirtualCategory[] GetCategories() 
		{ 
			// Empty: goods are not grouped into categories.
			return new VirtualCategory[]{};
		}

		/// <summary>
		/// product(1) returns the BOMBY id and product(12) the DUNKY id; a number outside 0 to 12
		/// throws IndexOutOfRangeException. The array is static, so this works before any store
		/// setup.
		/// </summary>
		public static string product(int PRODUCTID) {
			return PRODUCT_IDS[PRODUCTID];
		}
	}
}
