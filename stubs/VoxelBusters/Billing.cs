// Stands in for VoxelBusters Native Plugins' Billing: the app store. It answers the product request with
// the products asked for, and a purchase answers unpaid (a failed transaction, "[store] ...") unless a test
// set it paid. Restore answers with the paid products that are not consumable.
//
// STUB-ONLY SWITCH: `Billing.AnswerPaid = true` makes purchases succeed (PURCHASED). Default false;
// set back to false by Stubs.Engine.Reset.
using System;
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins
{
	public enum eBillingTransactionState { PURCHASED, FAILED, RESTORED }

	public enum eBillingTransactionVerificationState { SUCCESS, FAILED }

	public class BillingProduct
	{
		public string	ProductIdentifier	{ get; private set; }
		public string	Name				{ get; private set; }
		public float	Price				{ get; private set; }
		/// <summary>
		/// The price is always formatted as dollars and the currency is always USD in this stub,
		/// while the plugin takes both from the store's localized product data.
		/// </summary>
		public string	LocalizedPrice		{ get { return "$" + Price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture); } }
		public string	CurrencyCode		{ get { return "USD"; } }
		public bool		IsConsumable		{ get; private set; }

		public BillingProduct(string id, string name, float price, bool isConsumable)
		{
			ProductIdentifier = id; Name = name; Price = price; IsConsumable = isConsumable;
		}
	}

	public class BillingTransaction
	{
		public string									ProductIdentifier;
		public eBillingTransactionState					TransactionState;
		public eBillingTransactionVerificationState		VerificationState;
		public string									RawPurchaseData;
		public string									TransactionReceipt;
	}

	public class Billing
	{
		public static bool	AnswerPaid;

		public static event Action<BillingProduct[], string>		DidFinishRequestForBillingProductsEvent;
		public static event Action<BillingTransaction>				DidFinishProductPurchaseEvent;
		public static event Action<BillingTransaction[], string>	DidFinishRestoringPurchasesEvent;

		readonly List<BillingProduct>	products	= new List<BillingProduct>();
		readonly List<BillingProduct>	paid		= new List<BillingProduct>();

		static Billing()
		{
			Stubs.Engine.Resetting += () => {
				AnswerPaid = false;
				DidFinishRequestForBillingProductsEvent = null;
				DidFinishProductPurchaseEvent = null;
				DidFinishRestoringPurchasesEvent = null;
				NPBinding.Billing.products.Clear();
				NPBinding.Billing.paid.Clear();
			};
		}

		/// <summary>
		/// The finished event fires before this call returns and passes back the requested products
		/// unchanged, while the plugin answers later with the store's own product data.
		/// </summary>
		public void RequestForBillingProducts(BillingProduct[] requested)
		{
			products.Clear();
			products.AddRange(requested);
			if (DidFinishRequestForBillingProductsEvent != null) DidFinishRequestForBillingProductsEvent(products.ToArray(), null);
		}

		public BillingProduct GetStoreProduct(string productID)
		{
			return products.Find(p => p.ProductIdentifier == productID);
		}

		public bool IsProductPurchased(BillingProduct product)
		{
			return product != null && !product.IsConsumable && paid.Contains(product);
		}

		public void BuyProduct(BillingProduct product)
		{
			BillingTransaction transaction = null;
			if (product == null)
			{
				Stubs.Report.Line("store", "buy: unknown product");
			}
			else
			{
				Stubs.Report.Line("store", "buy " + product.ProductIdentifier + " " + product.LocalizedPrice + ": " + (AnswerPaid ? "paid" : "not paid"));
				if (AnswerPaid) paid.Add(product);
				transaction = Transaction(product, AnswerPaid ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED);
			}
			if (DidFinishProductPurchaseEvent != null) DidFinishProductPurchaseEvent(transaction);
		}

		public void RestorePurchases()
		{
			List<BillingTransaction> restored = new List<BillingTransaction>();
			foreach (BillingProduct product in paid)
			{
				if (!product.IsConsumable) restored.Add(Transaction(product, eBillingTransactionState.RESTORED));
			}
			Stubs.Report.Line("store", "restore: " + restored.Count + " purchase(s)");
			if (DidFinishRestoringPurchasesEvent != null) DidFinishRestoringPurchasesEvent(restored.ToArray(), null);
		}

		static BillingTransaction Transaction(BillingProduct product, eBillingTransactionState state)
		{
			bool ok = state != eBillingTransactionState.FAILED;
			// The receipt and signature are fixed strings built from the product id, and
			// verification is SUCCESS for any transaction that did not fail, with no store check.
			return new BillingTransaction {
				ProductIdentifier	= product.ProductIdentifier,
				TransactionState	= state,
				VerificationState	= ok ? eBillingTransactionVerificationState.SUCCESS : eBillingTransactionVerificationState.FAILED,
				RawPurchaseData		= ok ? "receipt-" + product.ProductIdentifier : null,
				TransactionReceipt	= ok ? "signature-" + product.ProductIdentifier : null,
			};
		}
	}
}
