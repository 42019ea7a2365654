/*
 * Sells one non-consumable remove-ads product through Unity IAP and grants it once the store
 * reports a purchase. Awake keeps a single instance across scenes, Start initializes the store,
 * and the IStoreListener callbacks put the controller into static fields that BuyProductID and
 * RestorePurchases depend on. A purchase started by BuyProductID is checked by posting its Google
 * Play purchase token to a validation server before it is granted, while restored purchases are
 * granted directly. handlePurchaseSuccess then unlocks no-ads, hides the loading block and, for a
 * purchase begun here, reports success once through the caller's callback.
 */
using System;
using System.Collections;
using System.Text;
using Boomlagoon.JSON;
using Facebook.Unity;
using Percent;
using Percent.Event;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Percent.Advertising;

/// <summary>Called with whether the purchase went through.</summary>
public delegate void CustomInappEvent(bool success);

public class IapManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Production validation endpoint; sendPostReceipt switches to receiptDevUrl when
    /// Debug.isDebugBuild is true.
    /// </summary>
    private string receiptUrl = "https://api.receipts.example/v3/receipt/validation";
    private string receiptDevUrl = "https://dev.receipts.example/v3/receipt/validation";
    /// <summary>
    /// Set by BuyProductID so ProcessPurchase validates the receipt; RestorePurchases and
    /// RestoreCheck clear it, so purchases replayed during a restore are granted without the server
    /// round trip.
    /// </summary>
    private bool checkReceipt;
    /// <summary>
    /// Both are refreshed before each purchase and each validation post; uuid keeps its previous
    /// value, starting at "0000", when UUIDLoader has none.
    /// </summary>
    private String gameID = "YOUR_GAME_ID";
    private String uuid = "0000";
    private PercentTracker percentTracker;
    /// <summary>
    /// Static so the initialized store outlives this component; IsInitialized needs both fields
    /// set, and OnApplicationQuit clears them.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
	/// <summary>
	/// Callback for the purchase in progress; each outcome path invokes it and then nulls it, so a
	/// later store event cannot fire it a second time.
	/// </summary>
	private CustomInappEvent customEvent;
    
	private static IapManager sInstance;


	
	/// <summary>
	/// sInstance is assigned only in Awake, so this is null until the first instance wakes.
	/// </summary>
	public static IapManager Instance
	{
		get { return sInstance; }
		private set { }
	}

	/// <summary>
	/// Registered under the same string as its Google Play id, and matched against purchased
	/// product ids in handlePurchaseSuccess.
	/// </summary>
	[Header("etc")] public string inapp_removeads = "filling_noads";

	const string PUBLICKEY =
		"YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	/// <summary>
	/// Optional hooks, shown before a purchase or restore request and hidden when it resolves; each
	/// call site checks them for null.
	/// </summary>
	public Action loadingBlockOn;
	public Action loadingBlockOff;
    /// <summary>
    /// The first instance becomes the persistent singleton and caches its PercentTracker; a later
    /// copy, for example from a reloaded scene, destroys its whole GameObject.
    /// </summary>
    private void Awake()
    {
        if (sInstance == null)
        {
            percentTracker = GetComponent<PercentTracker>();

            sInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
 
    void Start()
    {
        // Skips initialization when an earlier instance already filled the static controller.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Registers the product and passes this object to UnityPurchasing as its listener; the outcome
    /// arrives later in OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            Debug.Log("init return");

			return;
		}
		
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(inapp_removeads, ProductType.NonConsumable, new IDs {{inapp_removeads, GooglePlay.Name}});

		builder.Configure<IGooglePlayConfiguration>().SetPublicKey(PUBLICKEY);		
		
		UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// Ready only once OnInitialized has supplied both store objects.
    /// </summary>
    private bool IsInitialized()
    {
        Debug.Log("m_StoreExtensionProvider : " + (m_StoreController != null));
        Debug.Log("m_StoreExtensionProvider : " + (m_StoreExtensionProvider != null));
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Starts a purchase whose outcome is reported once through custom. An uninitialized store or
    /// an unknown or unavailable product fails at once: the block is hidden, custom(false) runs and
    /// isBuy is cleared. Otherwise the outcome arrives later through ProcessPurchase or
    /// OnPurchaseFailed.
    /// </summary>
    public void BuyProductID(string productId, CustomInappEvent custom)
    {
      


        customEvent = custom;
        gameID = Config.GAME_ID.ToString();
			
        if (UUIDLoader.hasUUID()) uuid = UUIDLoader.tryGetUUID();

        checkReceipt = true;

        if (loadingBlockOn != null) loadingBlockOn();
       
        
		if (IsInitialized())
		{
			Product product = m_StoreController.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

				// Set before InitiatePurchase so handlePurchaseSuccess sees it whenever
				// ProcessPurchase runs; without it the callback and tracker event are skipped.
				isBuy = true;
				m_StoreController.InitiatePurchase(product);

            }
			else
			{
				if (loadingBlockOff != null) loadingBlockOff();

                isBuy = false;
                if (customEvent != null)
                {
                    customEvent(false);
                    customEvent = null;
                }



					Debug.Log(
						"BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
            isBuy = false;
            if (customEvent != null)
            {
                customEvent(false);
                customEvent = null;
            }


				   if (loadingBlockOff != null) loadingBlockOff();
		}

		   
    }


	/// <summary>
	/// Shows the loading block for one second through RestoreCheck, then asks UnityPurchasing to
	/// clear its transaction log; an exception from that call is only logged, so the caller carries
	/// on.
	/// </summary>
	public void MakeAndroidRestore()
	{
		RestoreCheck();
		try
		{
			UnityPurchasing.ClearTransactionLog();
		}
		catch (Exception e)
		{
			Debug.Log(e);
		}

	}
	/// <summary>
	/// Only iOS and macOS players ask the Apple extension to replay past transactions; each
	/// replayed product comes back through ProcessPurchase with checkReceipt false and is granted
	/// directly. The restore result only picks a log line, since both branches hide the block, and
	/// other platforms hide it at once.
	/// </summary>
	public void RestorePurchases()
    {
        checkReceipt = false;
        
        if (loadingBlockOn != null) loadingBlockOn();
        
            if (!IsInitialized())
            {
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                if (loadingBlockOff != null) loadingBlockOff();
                
                return;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                Debug.Log("RestorePurchases started ...");

                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                apple.RestoreTransactions((result) =>
                {
                    Debug.Log("RestorePurchases continuing: " + result +
                              ". If no further messages, no purchases available to restore.");

                    if (result == true)
                    {
                        Debug.Log("****************\t\t\tRestore Successsss\t\t\t****************");
                        if (loadingBlockOff != null)
                        {
                            loadingBlockOff();
                        }
                    }
                    else
                    {
                        Debug.Log("****************\t\t\tRestore Failedddddd\t\t\t****************");
                        if (loadingBlockOff != null)
                        {
                            loadingBlockOff();
                        }
                    }
                });
            }
            else
            {
                if (loadingBlockOff != null) loadingBlockOff();
                
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
    }

    /// <summary>
    /// Clears checkReceipt and shows the loading block, which RestoreCheckDirection hides after one
    /// second of scaled time.
    /// </summary>
    public void RestoreCheck()
    {
        checkReceipt = false;
        
        if (loadingBlockOn != null) loadingBlockOn();
        
        
            StartCoroutine(RestoreCheckDirection());
            
    }

    IEnumerator RestoreCheckDirection()
    {
        yield return new WaitForSeconds(1);

        if (loadingBlockOff != null) loadingBlockOff();
        

    }
  
    /// <summary>
    /// Stored in static fields so later calls and later instances reuse the same store.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;   
    }

  
        /// <summary>
        /// Hides the block, clears isBuy and reports failure to any callback still waiting.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            if (loadingBlockOff != null) loadingBlockOff();
            

            isBuy = false;
            if (customEvent != null)
            {
                customEvent(false);
                customEvent = null;
            }


                Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }
        
    
    /// <summary>
    /// Returns Complete right away, so the store regards the transaction as finished; the grant
    /// happens later in sendPostReceipt when validating, or immediately in handlePurchaseSuccess
    /// otherwise.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
		if (checkReceipt)
		{
			StartCoroutine(sendPostReceipt(args));
        }
        else
        {
            handlePurchaseSuccess(args);
        }

        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Hides the block and reports false once; failureReason is only ignored.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("OnPurchaseFailed");
        if (loadingBlockOff != null) loadingBlockOff();
        isBuy = false;
        if (customEvent != null)
        {
            customEvent(false);
            customEvent = null;
        }
    }

    void OnApplicationQuit()
    {
        m_StoreController = null;
        m_StoreExtensionProvider = null;
    }

    /// <summary>
    /// True from a successful InitiatePurchase call until the next outcome; this separates
    /// purchases started here from restored ones, which get no callback and no tracker event.
    /// </summary>
    private bool isBuy = false;
	
    
    /// <summary>
    /// Posts os, gameId, uuid and the token payload as a form. A reply of exactly "true", any other
    /// reply, and a timeout all call handlePurchaseSuccess; only an exact "false" withholds the
    /// grant, and it just hides the block.
    /// </summary>
    private IEnumerator sendPostReceipt(PurchaseEventArgs args)
    {
        Debug.Log("Start receipt validation");
        string os = "android";
        string payload = buildAndroidPayload(args);
        Debug.Log("receipt payload : " + payload);
        gameID = Config.GAME_ID.ToString();
        

        if (UUIDLoader.hasUUID()) uuid = UUIDLoader.tryGetUUID();

        WWWForm form = new WWWForm();
        form.AddField("os", os);
        form.AddField("gameId", gameID);
        form.AddField("uuid", uuid);
        form.AddField("payload", payload);

        string reemisUrl = receiptUrl;
        Debug.Log("url : " + reemisUrl + form.data.ToString());
        // The dev endpoint replaces the production one in debug builds.
        if (Debug.isDebugBuild) reemisUrl = receiptDevUrl;
        WWW www = new WWW(reemisUrl, form);
        // Counts scaled frame time, so the ten-second limit stretches when Time.timeScale is below
        // 1.
        float timer = 0;
        while (!www.isDone)
        {
            if (timer > 10)
            {
                Debug.Log("Receipt request time expired");
				handlePurchaseSuccess(args);
                www.Dispose();
                yield break;
            }

            timer += Time.deltaTime;
            yield return null;
        }

        yield return www;

        if (www.text.Equals("false"))
        {
            //Handle Invalid Receipt
            www.Dispose();
            
            if (loadingBlockOff != null) loadingBlockOff();

            

            yield break;
        }
        else if (www.text.Equals("true"))
        {
            Debug.Log("Receipt validation SUCCESS. It's valid receipt.");
            handlePurchaseSuccess(args);
        }
        else
        {
            //UnKnown Response
            Debug.Log("Receipt validation No Response.");
			handlePurchaseSuccess(args);
        }

        www.Dispose();

    }

    /// <summary>
    /// Strips backslash escapes so the nested JSON text can be parsed again.
    /// </summary>
    private void Unescape(ref string json)
    {
        for (int i = 0; i < json.Length; ++i)
        {
            if (string.Equals("\\", json[i].ToString()))
            {
                json = json.Remove(i, 1);
            }
        }
    }

    /// <summary>
    /// Digs the purchase token out of three nested JSON layers: the receipt's "Payload" string, its
    /// "json" string, then "purchaseToken". For a token abc the result is {"packageName":"&lt;app
    /// identifier&gt;","productId":"&lt;product id&gt;","token":"abc"}, with the values appended as
    /// they are.
    /// </summary>
    private string buildAndroidPayload(PurchaseEventArgs args)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("{\"packageName\":\"");
        sb.Append(Application.identifier);
        sb.Append("\",\"productId\":\"");
        sb.Append(args.purchasedProduct.definition.id);
        sb.Append("\",\"token\":\"");
        string paramFirstJson = JSONObject.Parse(args.purchasedProduct.receipt).GetString("Payload");
        Unescape(ref paramFirstJson);
        string paramSecondJson = JSONObject.Parse(paramFirstJson).GetString("json");
        Unescape(ref paramSecondJson);
        string paramLastJson = JSONObject.Parse(paramSecondJson).GetString("purchaseToken");
        sb.Append(paramLastJson);
        sb.Append("\"}");
        Debug.Log("sb : " + sb.ToString());


        return sb.ToString();
    }
    
    /// <summary>
    /// Grants no-ads whenever the id matches, whether the product was bought or restored, and then
    /// hides the block. The callback with true and the tracker report run only when isBuy is set,
    /// and isBuy is cleared either way.
    /// </summary>
    private void handlePurchaseSuccess(PurchaseEventArgs args)
    {
        bool error = false;


		if (args.purchasedProduct.definition.id == inapp_removeads)
		{
			// 광고삭제 상품일때
				Data_Manager._Inst.NoAds = true;
            Data_Manager._Inst.SaveAds();
				Game_Manager._Inst.NoAdsBttn_Off();

		}
		

		if (loadingBlockOff != null) loadingBlockOff();
        

        if (!error)
        {
            if (isBuy)
            {
                if (customEvent != null)
                {
                    customEvent(true);
                    customEvent = null;
                }



                    if (percentTracker != null)
                    {
                        percentTracker.triggerInAppPurchase(args.purchasedProduct.definition.id);
                    }
            }

            Debug.Log(args.purchasedProduct.definition.id + " Buy Success");
        }

        isBuy = false;
        
    }
}
