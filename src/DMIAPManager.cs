/*
 * Handles in-app purchases through the NPBinding billing plugin. Start subscribes to the
 * product-list, purchase and restore events and then requests the products configured in
 * NPSettings. Buy and restore calls only start store flows, and the outcome arrives in the
 * callbacks. These hide the screen-blocking button, show an alert on failure, and pass accepted
 * purchases or restored transactions to CheckPurchasedItem. A new purchase must also be accepted
 * by DMAnalyticsManager.BuyIAPProduct before CheckPurchasedItem grants the no-ads unlock or a
 * fixed coin amount by product id.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.UI;

public class DMIAPManager : MonoBehaviour {

	public const string ProductID_Coin01 					= "jumpjumpcube.coin01";
	public const string ProductID_Coin03					= "jumpjumpcube.coin03";
	public const string ProductID_Coin06					= "jumpjumpcube.coin06";

	public const string ProductID_NoADs 					= "jumpjumpcube.noads";

	protected static DMIAPManager instance 					= null;

	/***

	@Item - Accessor ( Getter )

	***/
	public static DMIAPManager Instance {
		get {
			return instance;
		}
	}

	// UnityEngine
	/***

	@Item - Unity Game Object Events ( Awake / OnApplicationQuit / Start )

	***/
	void Awake() {
		// Keeps the first instance in the static slot and destroys the GameObject of any
		// duplicate.
		if(instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		}
		instance = this;
	}

	void OnApplicationQuit() {
		instance = null;
	}

	void Start() {
		// Handlers are attached before the product request so its response reaches
		// OnDidFinishProductsRequest.
		Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishProductsRequest;
		Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
		Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;

		NPBinding.Billing.RequestForBillingProducts (NPSettings.Billing.Products);
	}

	/***

	@Item - BuyAndRestorePurchases
	What: LocalizedPrice 텍스타일 강제 변환 불가능 - 사용자 암시를 위해 강제로 변경하는것을 금지
		  Platform 종속적
	Check: iOS Native에서만 LocalizedPrice를 변경x
		   Android Native는 LocalizedPrice를 변경 가능
		   해결방법 -> PlayerPrefs 사용

	***/
	public string GetLocalizedPrice(string productID)
	{
		// While the store product is loaded, its price string is saved in PlayerPrefs under the
		// product id itself; otherwise the last saved string is returned, or null if none was ever
		// saved.
		BillingProduct billingProduct = NPBinding.Billing.GetStoreProduct(productID);

		if (billingProduct != null) {
			PlayerPrefs.SetString (productID, billingProduct.LocalizedPrice);
			return billingProduct.LocalizedPrice;
		} else {
			return PlayerPrefs.GetString (productID, null);
		}
	}

	public void BuyNoADs()
	{
		BillingProduct billingProduct = NPBinding.Billing.GetStoreProduct (ProductID_NoADs);

		// An owned no-ads product only raises an alert showing the product name instead of
		// starting another purchase.
		if(NPBinding.Billing.IsProductPurchased(billingProduct))
		{
			string alertTitle 	= "This product is already purchased.";
			string alertMsg 	= billingProduct.Name;

			NPBinding.UI.ShowAlertDialogWithSingleButton(alertTitle, alertMsg, "OK", 
				(_buttonPressed) => { });
		}
		else
		{
			NPBinding.Billing.BuyProduct(billingProduct);
		}
	}

	public void BuyCounsumableItem (string productID) {
		BillingProduct billingProduct = NPBinding.Billing.GetStoreProduct (productID);

		// No ownership check here, so coin packs can be bought repeatedly.
		NPBinding.Billing.BuyProduct(billingProduct);
	}

	public void RestorePurchases () {
		NPBinding.Billing.RestorePurchases();
	}

	/***

	@Item - Callbacks

	***/
	void OnDidFinishProductsRequest(BillingProduct[] _regProductsList, string _error)
	{
		if (_error == null) {
		}
	}

	void OnDidFinishTransaction(BillingTransaction transaction)
	{
		// Hidden first so the blocking overlay goes away on every outcome, including each early
		// return below.
		LORVOVIOScreenBlockBtn.Instance.Hide ();
		if (transaction == null)
		{
			NPBinding.UI.ShowAlertDialogWithSingleButton("Failed to initialize the purchase.", "You cannot use the purchase on the app\ndue to problems either in networks or setting.", "OK", 
				(_buttonPressed) => { });
			return;
		}

		// A purchase goes on only when verification did not fail and its state is exactly
		// PURCHASED; any other state ends with the failure alert.
		if(transaction.VerificationState == eBillingTransactionVerificationState.FAILED ||
			transaction.TransactionState != eBillingTransactionState.PURCHASED)
		{
			NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase Failed", "You can try again later", "OK", 
				(_buttonPressed) => { });
			return;
		}

		// Check Valid
		BillingProduct product = NPBinding.Billing.GetStoreProduct(transaction.ProductIdentifier);

		bool validReceipt 			= false;
		// Price, currency, consumable flag and raw receipt data go to the analytics manager, whose
		// boolean result decides whether any reward is granted.
		validReceipt 				= DMAnalyticsManager.Instance.BuyIAPProduct (transaction.ProductIdentifier, product.Price, product.CurrencyCode, 
																				 product.IsConsumable, transaction.RawPurchaseData, transaction.TransactionReceipt);

		if(!validReceipt) {
			NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase Failed", "Purchase data is not validated.", "OK", 
				(_buttonPressed) => { });
			return;
		}

		// Check Purchased Item
		CheckPurchasedItem (transaction, eBillingTransactionState.PURCHASED);
	}

	void OnDidFinishRestoringPurchases(BillingTransaction[] _transactions, string _error)
	{
		Debug.Log(string.Format("Received restore purchases response. Error = {0}.", _error));
		LORVOVIOScreenBlockBtn.Instance.Hide ();

		// A null or empty list means nothing to restore and shows an alert instead of granting
		// anything.
		if (_transactions == null || _transactions.Length == 0)
		{
			string alertTitle 	= "Received restore purchases response.";
			string alertMsg 	= "You have not purchased any in app purchase products.";

			NPBinding.UI.ShowAlertDialogWithSingleButton(alertTitle, alertMsg, "OK", 
				(_buttonPressed) => {});
			return;
		}

		Debug.Log(string.Format("Count of transaction information received = {0}.", _transactions.Length));
		foreach (BillingTransaction transaction in _transactions)
		{
			// Each restored transaction is granted only if its state is RESTORED.
			CheckPurchasedItem (transaction, eBillingTransactionState.RESTORED);
		}
	}

	/***

	@Item - Analysis
	What: Player Data 중 소비되는 Data를 제외하고 업데이트가 필요한 경우( CheckAchievement )

	***/
	void CheckPurchasedItem (BillingTransaction transaction, eBillingTransactionState successState)
	{
		// The caller passes the state that counts as success, PURCHASED for buys and RESTORED for
		// restores; any other state or an unknown product id grants nothing.
		if(transaction.TransactionState == successState)
		{
			if (transaction.ProductIdentifier == ProductID_NoADs) 	// ProductID_NoADs
			{
				DMDataManager.Instance.SuccessIAPNOADS ();
			} 
			else if (transaction.ProductIdentifier == ProductID_Coin01) 	// ProductID_Coin
			{
				// Coin packs grant 1000, 4000 and 10000 coins; coins are added before GetCurrCoin
				// is read, so analytics and the coin display get the new total, e.g. 500 held plus
				// 1000 gives 1500 with an increment of 1000.
				int incCoinValue 						= 1000;
				DMSoundManager.Instance.PlaySoundBuyCoin ();
				DMDataManager.Instance.AddCoin (incCoinValue);
				DMAnalyticsManager.Instance.AddVirtualCurrency ("Coin", DMDataManager.Instance.GetCurrCoin(), incCoinValue, 
																DMAnalyticsAddVirtualCurrencyType.IAP, transaction.ProductIdentifier);
				LORVOVIONaviCoinContainer.Instance.SetCoinCount (DMDataManager.Instance.GetCurrCoin (), incCoinValue);
			}
			else if (transaction.ProductIdentifier == ProductID_Coin03) 	// ProductID_Coin
			{
				int incCoinValue 						= 4000;
				DMSoundManager.Instance.PlaySoundBuyCoin ();
				DMDataManager.Instance.AddCoin (incCoinValue);
				DMAnalyticsManager.Instance.AddVirtualCurrency ("Coin", DMDataManager.Instance.GetCurrCoin(), incCoinValue, 
																DMAnalyticsAddVirtualCurrencyType.IAP, transaction.ProductIdentifier);
				LORVOVIONaviCoinContainer.Instance.SetCoinCount (DMDataManager.Instance.GetCurrCoin (), incCoinValue);
			}
			else if (transaction.ProductIdentifier == ProductID_Coin06) 	// ProductID_Coin
			{
				int incCoinValue 						= 10000;
				DMSoundManager.Instance.PlaySoundBuyCoin ();
				DMDataManager.Instance.AddCoin (incCoinValue);
				DMAnalyticsManager.Instance.AddVirtualCurrency ("Coin", DMDataManager.Instance.GetCurrCoin(), incCoinValue, 
																DMAnalyticsAddVirtualCurrencyType.IAP, transaction.ProductIdentifier);
				LORVOVIONaviCoinContainer.Instance.SetCoinCount (DMDataManager.Instance.GetCurrCoin (), incCoinValue);
			}
		}
	}
}
