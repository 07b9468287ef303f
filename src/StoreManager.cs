/*
 * Runs consumable in-app purchases through Unity IAP and a game server that is reached by WAS
 * packets. StoreManager registers products with Unity IAP. On BuyProduct it creates one
 * PurchaserObject to hold the current purchase. The purchaser first asks the server for a purchase
 * index and then starts the store purchase with that index as payload. After the store reports
 * success, it sends the parsed Google receipt back to the server. Transactions stay pending in the
 * store until the server accepts the receipt and PurchaseComplete confirms them. Store results
 * that arrive with no current purchaser go to the server as restores.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class MafiaAndroidStoreReceipt
{
	public string Store;
	public string TransactionID;
	public string Payload;
}

/// <summary>
/// Shape read by ParseAppleReceipt, which uses only Payload.
/// </summary>
public class MafiaAppStoreReceipt
{
	public string Store;
	public long TransactionID;
	public string Payload;
}

/// <summary>
/// Carries one purchase from the server request to item delivery. StoreManager keeps one at a time
/// and drops it in EndPurchase.
/// </summary>
public class PurchaserObject
{
	public string	productName;
	public uint productMasterID;
	public Product storeProduct;

	public Action<WASPacketBase> postBuyCallback;
	public Action callBackPurchaseEnd;

	/// <summary>
	/// Index the server returned for this purchase. It is sent to the store as the payload and
	/// reused in the get-item and cancel requests.
	/// </summary>
	private ObscuredUInt _purchaseProductIdx;
	/// <summary>
	/// Set once the get-item request starts, so a second success report for the same purchase
	/// returns early.
	/// </summary>
	private bool _getItemRequested = false;

	/// <summary>
	/// First step: asks the server to open a purchase with the product's store id, price and
	/// currency. The custom-data reader keeps the purchase_idx field, and on success that index
	/// starts the store purchase. A network error ends with FAILED_WAS_REQUEST.
	/// </summary>
	public void WAS_InApp_Request()
	{
		MafiaDebug.Debug.Log("[IAP]", "Purchaser WAS_InApp_Request 1");

		// storeProduct is null when BuyProduct could not find the product in the store controller.
		if (null == storeProduct)
		{
			StoreManager.Instance.PurchaseFailed(ErrorCode_Buy_Prouct.INVALID_PRODUCT_ID);
			return;
		}

		CEO.Instance.ShowLoadingIndicator(true, "Label_Shop_Buy_Product");

		WAS_INAPP_REQUEST wasPacket = new WAS_INAPP_REQUEST();
		{
			wasPacket.reqData.market = DefsShopProduct.GetMarketID();
			wasPacket.reqData.product_id = storeProduct.definition.storeSpecificId;
			wasPacket.reqData.product_master_id = productMasterID;
			wasPacket.reqData.currency = storeProduct.metadata.isoCurrencyCode;
			wasPacket.reqData.price = storeProduct.metadata.localizedPrice;

			wasPacket.resReadWasCustomDataFn += (JsonReader _reader, string _str) => {
				if (_str == "purchase_idx")
				{
					_purchaseProductIdx = JsonMapper.ToObject<uint>(_reader);
				}
				return WasDataResult.Success;
			};
			wasPacket.resWasDataSuccessFn += (WASPacketBase _packet) => {
				_BuyPlatform(_purchaseProductIdx);
			};

			wasPacket.resNetErrorFn = (WASPacketBase _packet) => {
				StoreManager.Instance.PurchaseFailed(ErrorCode_Buy_Prouct.FAILED_WAS_REQUEST);
			};
		}
		wasPacket.Send();
	}

	/// <summary>
	/// Second step: rechecks the product and its availability, then hands the index to the store as
	/// a payload string, so index 42 is sent as "42".
	/// </summary>
	void _BuyPlatform(uint purchaseIdx)
	{
		MafiaDebug.Debug.Log("[IAP]", string.Format("Purchaser _BuyPlatform purchaseIdx : {0}", purchaseIdx));
		if (null == storeProduct)
		{
			StoreManager.Instance.PurchaseFailed(ErrorCode_Buy_Prouct.INVALID_PRODUCT_ID);
			return;
		}

		if(false == storeProduct.availableToPurchase)
		{
			StoreManager.Instance.PurchaseFailed(ErrorCode_Buy_Prouct.INVALID_PRODUCT_ID);
			return;
		}
		MafiaDebug.Debug.Log("[IAP]", string.Format("Purchaser _BuyPlatform InitiatePurchase product ID: {0}, {1}", storeProduct.definition.storeSpecificId, purchaseIdx));
		StoreManager.Instance.StoreController.InitiatePurchase(storeProduct, purchaseIdx.ToString());
	}

	/// <summary>
	/// Reached from ProcessPurchase when the store reports a completed payment for the current
	/// purchaser.
	/// </summary>
	public void OnPurchaseSuccess(PurchaseEventArgs successProduct)
	{
		MafiaDebug.Debug.Log("[IAP]", string.Format("OnPurchaseSuccess : {0} {1}", productName, successProduct.purchasedProduct.metadata.localizedTitle));
		if (_getItemRequested)
		{
			MafiaDebug.Debug.Log("[IAP]", string.Format("OnPurchaseSuccess already requested : {0} {1}", productName, successProduct.purchasedProduct.metadata.localizedTitle));
			return;
		}

		_WAS_InApp_GetItem(successProduct.purchasedProduct.receipt);
	}

	/// <summary>
	/// Third step: sends the store receipt so the server can grant the item. postBuyCallback may
	/// attach its own handling before the completion handlers are added. On success the store
	/// transaction is confirmed and the purchase ends. Without a callback the request is not sent
	/// and the transaction stays pending in the store.
	/// </summary>
	void _WAS_InApp_GetItem(string receipt)
	{
		MafiaDebug.Debug.Log("[IAP]", string.Format("Purchaser _WAS_InApp_GetItem :\n{0}", receipt));
		_getItemRequested = true;
		CEO.Instance.ShowLoadingIndicator(true, "Label_Shop_Buy_Product");

		WAS_INAPP_GET_ITEM_GOOGLE wasPacket = new WAS_INAPP_GET_ITEM_GOOGLE();
		{
			wasPacket.reqData.purchase_idx = _purchaseProductIdx;
			wasPacket.reqData.market = DefsShopProduct.GetMarketID();
			wasPacket.reqData.product_id = storeProduct.definition.storeSpecificId;

			string transactionID; 
			string receiptData;
			string wasJson;
			// The second out value is the re-serialized order JSON and the third is the signature.
			// They fill receipt_data and signature.
			if (false == StoreManager.Instance.ParseGoogleReceipt(receipt, out transactionID, out receiptData, out wasJson))
			{
				StoreManager.Instance.PurchaseFailed(ErrorCode_Buy_Prouct.FAILED_DURING_RECEIPT);
				return;
			}

			wasPacket.reqData.transaction_id = transactionID;
			wasPacket.reqData.receipt_data = receiptData;
			wasPacket.reqData.signature = wasJson;
			wasPacket.reqData.origin_receipt = receipt;
			wasPacket.reqData.product_master_id = productMasterID;

			if (null != postBuyCallback)
			{
				postBuyCallback(wasPacket);

				wasPacket.resWasDataSuccessFn += (WASPacketBase _packet) => { 
					StoreManager.Instance.PurchaseComplete(storeProduct);
					StoreManager.Instance.EndPurchase();
				};

				wasPacket.resWasDataErrorFn += (MasterData.WASObject_Error _wasError) => { 
					StoreManager.Instance.PurchaseFailed(ErrorCode_Buy_Prouct.FAILED_WAS_GETITEM);
				};

				wasPacket.resNetErrorFn += (WASPacketBase _packet) => { 
					StoreManager.Instance.PurchaseFailed(ErrorCode_Buy_Prouct.FAILED_WAS_GETITEM);
				};

				wasPacket.Send();
			}
			else
			{
				MafiaDebug.Debug.LogError("Purchaser _WAS_InApp_GetItem No CallBack");
			}
		}
	}

	/// <summary>
	/// Asks the server to drop the purchase index it opened, after the store reports a failure. The
	/// reply is read and ignored.
	/// </summary>
	public void Was_Cancel()
	{
		WAS_INAPP_REQUEST_CANCLE wasPacket = new WAS_INAPP_REQUEST_CANCLE();
		{
			wasPacket.reqData.purchase_idx = _purchaseProductIdx;
			wasPacket.resReadWasCustomDataFn += (JsonReader _reader, string _str) => {
				return WasDataResult.Success;
			};
			wasPacket.resWasDataSuccessFn += (WASPacketBase _packet) => {
			};
		}
		wasPacket.Send(true);
	}
}

/// <summary>
/// One entry from the cash shop list. productName is the id registered with Unity IAP and productID
/// is the Google Play store id.
/// </summary>
public class ProductData
{
	public string productName;

	public string productID;
}

public class StoreManager : Singleton.Singleton<StoreManager>, IStoreListener
{
    /// <summary>
    /// Set in OnInitialized. Together with ExtensionProvider, it marks the store as ready in
    /// IsInitialized.
    /// </summary>
    public IStoreController	StoreController;
    public IExtensionProvider ExtensionProvider;

	private ConfigurationBuilder _configurationBuilder;

	/// <summary>
	/// The purchase in progress, or null. ProcessPurchase takes null to mean that a store result is
	/// a restore.
	/// </summary>
	private PurchaserObject _purchaserObject;

	/// <summary>
	/// Cleared before initialization and set when Unity IAP reports success.
	/// </summary>
	private bool _doneAddProduct = false;

	/// <summary>
	/// Builds a fresh configuration and registers products. InitializeProducts returns early while
	/// the builder is null, so this must run first.
	/// </summary>
	public void InitializePurchasing()
	{
		_doneAddProduct = false;

		var module	= StandardPurchasingModule.Instance();
		MafiaDebug.Debug.Log("[IAP]", string.Format("StoreManager InitializePurchasing StandardPurchasingModule : {0}", module));

		_configurationBuilder = ConfigurationBuilder.Instance(module);
		MafiaDebug.Debug.Log("[IAP]", string.Format("StoreManager InitializePurchasing ConfigurationBuilder : {0}", _configurationBuilder));

		InitializeProducts();
	}

	public void InitializeProducts()
    {
		if (null == _configurationBuilder)
		{
			MafiaDebug.Debug.Log("[IAP]", "StoreManager InitializeProducts builder is null");
			return;
		}
		
		// Clearing first lets InitializeProducts run again without duplicate product entries.
		_configurationBuilder.products.Clear();

		// A null or empty list still starts initialization, just with no products.
		List<ProductData> productList = CashShopManager.Instance.GetProductList();
		if (null != productList && 0 < productList.Count)
		{
			for (int i = 0; i < productList.Count; ++i)
			{
				MafiaDebug.Debug.Log("[IAP]", string.Format("Purchaser AddProduct : {0}", productList[i].productName));

				// Each product is consumable, registered under productName with productID as its
				// Google Play id.
				_configurationBuilder.AddProduct(productList[i].productName, ProductType.Consumable, new IDs { { productList[i].productID, GooglePlay.Name } });
			}
		}

		// Initialization is asynchronous, and the result arrives in OnInitialized or
		// OnInitializeFailed.
		UnityPurchasing.Initialize(this, _configurationBuilder);
    }

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		MafiaDebug.Debug.Log("[IAP]", "StoreManager OnInitialized");
		StoreController = controller;
		ExtensionProvider = extensions;

		_doneAddProduct = true;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		MafiaDebug.Debug.Log("[IAP]", string.Format("StoreManager OnInitializeFailed : {0}", error));
		// The controller stays unset, so later buys fail with NOT_INIT.
		SimpleInfoPopup.ShowSimpleInfo(string.Format("{0}\n{1}", Localization.Get("Label_IAP_No_Purchaser"), error), SimpleInfoPopupData.SimpleInfoType.Warning);
	}

	/// <summary>
	/// Looks up by the name used in AddProduct, not by the store id. Returns null if the store is
	/// not ready or the name is unknown.
	/// </summary>
	public Product GetProductInfoByProductName(string productName)
	{
		MafiaDebug.Debug.Log("[IAP]", string.Format("StoreManager GetProductInfoByProductName - productName : {0}", productName));
		if (null == StoreController)
		{
			MafiaDebug.Debug.Log("[IAP]", "StoreManager GetProductInfoByProductName - StoreController is null");
			return null;
		}
		if(null == StoreController.products)
		{
			MafiaDebug.Debug.Log("[IAP]", "StoreManager GetProductInfoByProductName - StoreController.products is null");
			return null;
		}

		return StoreController.products.WithID(productName);
	}

	public bool IsInitialized()
	{
		return null != StoreController && null != ExtensionProvider;
	}

	/// <summary>
	/// Starts a purchase and replaces any earlier purchaser. Guest accounts first see a warning
	/// popup: its buy choice continues with the same server request, its connect choice links the
	/// account, and its cancel choice ends the purchase. Other accounts go straight to the server
	/// request. getItemCallback must be non-null, or the final server step is not sent.
	/// </summary>
	public void BuyProduct(string productName, string productID, uint productMasterID, Action<WASPacketBase> getItemCallback)
    {
		if (false == IsInitialized())
		{
			PurchaseFailed(ErrorCode_Buy_Prouct.NOT_INIT);
			return;
		}

		_purchaserObject = new PurchaserObject();
		_purchaserObject.productName = productName;
		_purchaserObject.productMasterID = productMasterID;
		_purchaserObject.storeProduct = GetProductInfoByProductName(productName);
		_purchaserObject.postBuyCallback = getItemCallback;

		if (PlatformManager.Instance.GetNowPlatform.PlatformType == WAS_PLATFORM_TYPE.PLATFORM_GUEST)
		{
			PopupManager.Open<GuestAccountWarningPopup>(new GuestAccountWarningPopupData
			{
				OnConnectGameCenter = PlatformManager.Instance.ConnectToGameCenterPlatform,
				OnPurchse = _SendPurchaseObjectToWas,
				OnCancel = EndPurchase
			});
		}
		else
		{
			_purchaserObject.WAS_InApp_Request();
		}
	}

	private void _SendPurchaseObjectToWas()
	{
		_purchaserObject.WAS_InApp_Request();
	}

	/// <summary>
	/// Unity IAP's delivery point for paid products. Pending is returned in both branches, so the
	/// store keeps the transaction until PurchaseComplete confirms it after the server grants the
	/// item. With no purchaser in progress, the receipt is sent to the server as a restore.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
		MafiaDebug.Debug.Log("[IAP]", string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

		if (null == _purchaserObject)
		{
			_Recovery(args.purchasedProduct);
			return PurchaseProcessingResult.Pending;
		}

		_purchaserObject.OnPurchaseSuccess(args);

		return PurchaseProcessingResult.Pending;
    }

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		MafiaDebug.Debug.Log("[IAP]", string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

		// The opened server purchase is cancelled only if a purchaser exists, but the failure
		// popup is shown in either case.
		if (null != _purchaserObject)
		{
			_purchaserObject.Was_Cancel();
		}

		PurchaseFailed(ErrorCode_Buy_Prouct.FAILED_DURING_PURCHASE, failureReason);
	}

	/// <summary>
	/// Confirms the pending transaction with the store, logs the decimal price as a float for
	/// analytics, and hides the loading indicator. StoreController must already be set.
	/// </summary>
	public void PurchaseComplete(Product product)
	{
		StoreController.ConfirmPendingPurchase(product);

		MafiaAnswer.LogPurchase(decimal.ToSingle(product.metadata.localizedPrice), product.metadata.isoCurrencyCode, product.metadata.localizedTitle);

		CEO.Instance.ShowLoadingIndicator(false);
	}

	/// <summary>
	/// Hides the indicator and shows a popup that ends the purchase when dismissed. Store failures
	/// get either a user-cancel message or a message that includes the reason. Any other code maps
	/// to a label key, so FAILED_WAS_GETITEM uses Label_IAP_FAILED_WAS_GETITEM.
	/// </summary>
	public void PurchaseFailed(ErrorCode_Buy_Prouct ErrCode, PurchaseFailureReason reason = PurchaseFailureReason.Unknown)
	{
		CEO.Instance.ShowLoadingIndicator(false);

		MafiaDebug.Debug.Log("[IAP]", string.Format("Purchaser OnPurchaseFailed : {0}", ErrCode));

		if (ErrCode == ErrorCode_Buy_Prouct.FAILED_DURING_PURCHASE)
		{
			if (reason == PurchaseFailureReason.UserCancelled)
			{
				PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, Localization.Get("Label_IAP_FAILED_USER_CANCEL"), EndPurchase));
			}
			else
			{
				PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, Localization.Format("Label_IAP_FAILED_DURING_PURCHASE", reason), EndPurchase));
			}
		}
		else
		{
			PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, Localization.Get(string.Format("Label_IAP_{0}", ErrCode)), EndPurchase));
		}
	}

	/// <summary>
	/// Dropping the purchaser means the next store result is treated as a restore.
	/// </summary>
	public void EndPurchase()
	{
		if (null != _purchaserObject)
		{
			MafiaDebug.Debug.Log("[IAP]", string.Format("Purchaser _EndPurchase : {0}", _purchaserObject.productName));
		}
		_purchaserObject = null;
	}

	/// <summary>
	/// Sends a receipt that the store delivered with no purchaser in progress. On server success
	/// the transaction is confirmed and a restore message is shown. No error handlers are attached,
	/// so a failed restore leaves the transaction unconfirmed.
	/// </summary>
	private void _Recovery(Product recoveryProduct)
	{
		WAS_INAPP_RESTORE_GOOGLE wasPacket = new WAS_INAPP_RESTORE_GOOGLE();
		{
			wasPacket.reqData.product_id = recoveryProduct.definition.storeSpecificId;

			string transactionID; 
			string _receiptData;
			string _wasJson;
			if (false == StoreManager.Instance.ParseGoogleReceipt(recoveryProduct.receipt, out transactionID, out _receiptData, out _wasJson))
			{
				StoreManager.Instance.PurchaseFailed(ErrorCode_Buy_Prouct.FAILED_DURING_RECEIPT);
				return;
			}

			wasPacket.reqData.transaction_id = transactionID;
			wasPacket.reqData.receipt_data = _receiptData;
			wasPacket.reqData.signature = _wasJson;
			wasPacket.reqData.origin_receipt = recoveryProduct.receipt;
		}

		wasPacket.resReadWasCustomDataFn += (JsonReader _reader, string _str) => {
			return WasDataResult.Success;
		};

		wasPacket.resWasDataSuccessFn += (WASPacketBase _packet) => {
			PurchaseComplete(recoveryProduct);
			PopupManager.InfoOK_Text(Localization.Get("Label_IAP_SUCCESS_RESTORE"));
		};

		wasPacket.Send(true);
	}

	/// <summary>
	/// Reads the receipt wrapper and returns its Payload as the signature. Returns false when the
	/// JSON maps to null. On a parse error it reports FAILED_DURING_RECEIPT and rethrows.
	/// </summary>
	public bool ParseAppleReceipt(string receipt, out string signature)
	{
		signature = string.Empty;
		try
		{
			JsonReader jr = new JsonReader(receipt);
			MafiaAppStoreReceipt wrapper = JsonMapper.ToObject<MafiaAppStoreReceipt>(jr);

			if (null == wrapper)
			{
				return false;
			}

			signature = (string)wrapper.Payload;

			return true;
		}
		catch (Exception ex)
		{
			MafiaDebug.Debug.LogErrorFormat("_WAS_InApp_GetItem Exception : {0}", ex);
			StoreManager.Instance.PurchaseFailed(ErrorCode_Buy_Prouct.FAILED_DURING_RECEIPT);

			throw ex;
		}
	}

	/// <summary>
	/// Unwraps a Google Play receipt in three layers. The outer wrapper gives TransactionID and a
	/// Payload string. The Payload gives json and signature, and json is parsed and serialized
	/// again. A layer that parses to null returns false without reporting. A missing key or wrong
	/// type throws, which reports FAILED_DURING_RECEIPT and then rethrows.
	/// </summary>
	public bool ParseGoogleReceipt(string receipt, out string trancastion, out string wasJson, out string signature)
	{
		trancastion = string.Empty;
		wasJson = string.Empty;
		signature = string.Empty;

		try
		{
			var wrapper = (Dictionary<string, object>)MiniJson.Deserialize(receipt);
			if (null == wrapper)
			{
				MafiaDebug.Debug.LogError("_WAS_InApp_GetItem wrapper is null");
				return false;
			}

			string store = (string)wrapper["Store"];
			trancastion = (string)wrapper["TransactionID"];
			string rawPayload = (string)wrapper["Payload"];

			// For Android In-App Managed Purchase
			var detailPayload = (Dictionary<string, object>)MiniJson.Deserialize(rawPayload);
			if (null == detailPayload)
			{
				MafiaDebug.Debug.LogError("_WAS_InApp_GetItem detailPayload is null");
				return false;
			}

			string json = (string)detailPayload["json"];
			signature = (string)detailPayload["signature"];

			var jsonDetail = (Dictionary<string, object>)MiniJson.Deserialize(json);
			if (null == jsonDetail)
			{
				MafiaDebug.Debug.LogError("_WAS_InApp_GetItem jsonDetail is null");
				return false;
			}

			// The result's text is MiniJson's own serialization of the parsed json, not the
			// receipt's original string.
			wasJson = MiniJson.Serialize(jsonDetail);
		}
		catch (Exception ex)
		{
			MafiaDebug.Debug.LogErrorFormat("_WAS_InApp_GetItem Exception : {0}", ex);
			StoreManager.Instance.PurchaseFailed(ErrorCode_Buy_Prouct.FAILED_DURING_RECEIPT);

			throw ex;
		}

		return true;
	}
}
