/*
 * Sells a fixed set of non-consumable products through Unity IAP and applies each completed
 * purchase to game state. The object survives scene loads and publishes itself through Instance;
 * the store controller and extension provider are static and are filled by the OnInitialized
 * callback after InitializePurchasing starts the asynchronous setup. Price lookups and buy or
 * restore requests check IsInitialized first and only log when it fails. The store then calls
 * ProcessPurchase, which unlocks the matching character or removes ads, plays a sound and tells
 * the scroll items the purchase succeeded.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;

public class Purchaser : MonoBehaviour, IStoreListener {
	/// <summary>
	/// Static so every Purchaser instance shares one store connection; both stay null until
	/// OnInitialized runs.
	/// </summary>
	static private IStoreController m_StoreController;          // The Unity Purchasing system.
	static private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	
	/// <summary>
	/// Receives the PurchaseSucceeded broadcast after each processed purchase; ProcessPurchase uses
	/// it without a null check, so it must be assigned.
	/// </summary>
	[SerializeField] ScrollBox3D scrollItems;
	
	/// <summary>
	/// Set in Awake, so with several instances the last one to wake is the one Instance returns.
	/// </summary>
	static Purchaser purchaser;
	static Action<bool> afl;

	/// <summary>
	/// Keeps this object across scene loads so the listener registered with the store stays alive
	/// between scenes.
	/// </summary>
	void Awake () {
		DontDestroyOnLoad (gameObject);
		
		purchaser = this;
	}
	
	public static Purchaser Instance () {
		return purchaser;	
	}

	void Start() {
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null) {
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
	}

	/// <summary>
	/// Returns at once if already initialized. Otherwise it registers every product ID the shop
	/// sells, all non-consumable so the store tracks ownership; an ID has to be added here before
	/// GetProductPrice or BuyProductID can find it.
	/// </summary>
	public void InitializePurchasing() 
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Add a product to sell / restore by way of its identifier, associating the general identifier
		// with its store-specific identifiers.
		builder.AddProduct("jh_rob", ProductType.NonConsumable);
		builder.AddProduct("jh_chaos", ProductType.NonConsumable);
		builder.AddProduct("jh_elle", ProductType.NonConsumable);
		builder.AddProduct("jh_emmet", ProductType.NonConsumable);
		builder.AddProduct("jh_gene", ProductType.NonConsumable);
		builder.AddProduct("jh_lawyer", ProductType.NonConsumable);
		builder.AddProduct("jh_merc", ProductType.NonConsumable);
		builder.AddProduct("jh_sam", ProductType.NonConsumable);
		builder.AddProduct("jh_ned", ProductType.NonConsumable);
		builder.AddProduct("jh_rich", ProductType.NonConsumable);
		builder.AddProduct("jh_pualy", ProductType.NonConsumable);
		builder.AddProduct("jh_mandy", ProductType.NonConsumable);
		builder.AddProduct("jh_claire", ProductType.NonConsumable);
		builder.AddProduct("jh_noAds", ProductType.NonConsumable);
		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
		
	}

	public bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	
	/// <summary>
	/// Returns the store's localized price text once initialized, otherwise the placeholder -.--
	/// for display.
	/// </summary>
	public string GetProductPrice (string productID) {
		if (IsInitialized ()) {
			Product product = m_StoreController.products.WithID(productID);
			
			return product.metadata.localizedPriceString;
		} else {
			return "-.--";
		}
	}

	/// <summary>
	/// BuyProduct and BuyNoAds are public entry points that both funnel into BuyProductID.
	/// </summary>
	public void BuyProduct(string productID)
	{
		BuyProductID (productID);
	}

	public void BuyNoAds() {
		BuyProductID ("jh_noAds");
	}
	
	/// <summary>
	/// Starts an asynchronous purchase only when the store is ready and the product exists and is
	/// available. Every failure is only logged, so callers get no result; a started purchase ends
	/// in ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	void BuyProductID(string productId)
	{
		if (IsInitialized ()) {
			Product product = m_StoreController.products.WithID(productId);

			if (product != null && product.availableToPurchase) {
				Debug.Log (string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				m_StoreController.InitiatePurchase(product);
			} 
			else 
			{
				Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log ("BuyProductID FAIL. Not initialized.");
		}

	}

	/// <summary>
	/// Restore is only attempted on iOS and macOS players, through the Apple extension. The
	/// callback only logs; restored products arrive through ProcessPurchase like new purchases.
	/// </summary>
	public void RestorePurchases()
	{
		if (!IsInitialized ()) {
			Debug.Log ("RestorePurchases FAIL. Not initialized.");
			return;
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer || 
		    Application.platform == RuntimePlatform.OSXPlayer) {
			Debug.Log ("RestorePurchases started ...");

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();
			
			apple.RestoreTransactions ((bool result) => {
				Debug.Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		} 
		else 
		{
			Debug.Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}


	/// <summary>
	/// Keeping both references here is what makes IsInitialized return true.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log ("OnInitialized: PASS");
		
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
		
	}


	/// <summary>
	/// Failure is only logged and the references stay null, so every request keeps failing as not
	/// initialized until InitializePurchasing is called again.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
	}
	

	/// <summary>
	/// Matches the product ID with an ordinal, case-sensitive comparison. Three IDs are tested by
	/// separate if statements and the rest by one else-if chain; each ID matches at most one branch
	/// either way. Any product, even one matching no branch, still plays this object's AudioSource
	/// and broadcasts PurchaseSucceeded.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
	{
		if (string.Equals (args.purchasedProduct.definition.id, "jh_claire", StringComparison.Ordinal)) {
			GameData.UnlockCharacter (CharacterType.CLAIRE);
		}
		
		if (string.Equals (args.purchasedProduct.definition.id, "jh_mandy", StringComparison.Ordinal)) {
			GameData.UnlockCharacter (CharacterType.MANDY);
		}
		
		if (string.Equals (args.purchasedProduct.definition.id, "jh_pualy", StringComparison.Ordinal)) {
			GameData.UnlockCharacter (CharacterType.PUALY);
		}
		
		if (string.Equals (args.purchasedProduct.definition.id, "jh_rob", StringComparison.Ordinal)) {
			GameData.UnlockCharacter (CharacterType.ROB);
		}
		else if (string.Equals (args.purchasedProduct.definition.id, "jh_chaos", StringComparison.Ordinal)) {
			GameData.UnlockCharacter (CharacterType.CHAOTICIAN);
		}
		else if (string.Equals (args.purchasedProduct.definition.id, "jh_elle", StringComparison.Ordinal)) {
			GameData.UnlockCharacter (CharacterType.ELLE);
		}
		else if (string.Equals (args.purchasedProduct.definition.id, "jh_emmet", StringComparison.Ordinal)) {
			GameData.UnlockCharacter (CharacterType.EMMET);
		}
		else if (string.Equals (args.purchasedProduct.definition.id, "jh_gene", StringComparison.Ordinal)) {
			GameData.UnlockCharacter (CharacterType.GENETICIST);
		}
		else if (string.Equals (args.purchasedProduct.definition.id, "jh_lawyer", StringComparison.Ordinal)) {
			GameData.UnlockCharacter (CharacterType.LAWYER);
		}
		else if (string.Equals (args.purchasedProduct.definition.id, "jh_merc", StringComparison.Ordinal)) {
			GameData.UnlockCharacter (CharacterType.MERCENARY);
		}
		else if (string.Equals (args.purchasedProduct.definition.id, "jh_sam", StringComparison.Ordinal)) {
			GameData.UnlockCharacter (CharacterType.SAM);
		}
		else if (string.Equals (args.purchasedProduct.definition.id, "jh_ned", StringComparison.Ordinal)) {
			GameData.UnlockCharacter (CharacterType.NED);
		}
		else if (string.Equals (args.purchasedProduct.definition.id, "jh_rich", StringComparison.Ordinal)) {
			GameData.UnlockCharacter (CharacterType.RICH);
		}
		else if (string.Equals (args.purchasedProduct.definition.id, "jh_noAds", StringComparison.Ordinal)) {
			// Removing ads updates both the ad controller and the death menu.
			AdController.Instance ().BoughtNoAds ();
			GameController.GetGameController ().deathMenu.NoAdsWasPurchased ();
		}
		
		
		this.GetComponent<AudioSource> ().Play ();
		scrollItems.BroadcastMessage ("PurchaseSucceeded");
		
		// Complete tells the store the purchase has been handled, so it is not delivered again.
		return PurchaseProcessingResult.Complete;
 	}
	
	/// <summary>
	/// Only logs, using the store-specific ID; nothing else is notified.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) 
	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
	
}
