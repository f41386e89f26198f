/*
 * Drives one Google Play in-app purchase through the Prime31 GoogleIAB events. When billing is
 * supported it queries inventory, consumes any owned purchases, then buys globalData.itemcode with
 * globalData.pl as the payload. On success it records the order in globalData and, if the payload
 * matches, hands off to the Work coroutine of the VerifyPayLoad component. Each failure path
 * removes the CsBlocknText overlay, and globalData must already hold itemcode and pl.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsBi : MonoBehaviour
{
    private CsBlocknText csBlocknText;
    private CsGlobalData csGlobalData;
    private PurchaseMoneyPoint purchaseMoneyPoint;

    /// <summary>
    /// Looks up the three components by GameObject name, so objects named Crayg, GlobalData and CCS
    /// must exist when this starts.
    /// </summary>
    void Start()
    {
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
        purchaseMoneyPoint = GameObject.Find("CCS").GetComponent<PurchaseMoneyPoint>();
    }
    /// <summary>
    /// This function is called when the object becomes enabled and active.
    /// </summary>
    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable stops a disabled or destroyed instance
        // from getting billing callbacks and prevents duplicate handlers after re-enabling.
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	
    }

    void OnDisable()
    {
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }


    void billingSupportedEvent()
    {

        // “Device billing is supported” – you can now query inventory    
        // NOTE: inventory skuList cannot be included more than once in the queryInventory call or it will fail    
        string[] skuList = new string[] { "com.Evdevan.RoboSmash", csGlobalData.globalData.itemcode, "com.prime31.managedproduct", "com.prime31.testsubscription" };

        GoogleIAB.queryInventory(skuList);
    }


    void billingNotSupportedEvent(string error)
    {
        csBlocknText.BlocknTextDelete();

    }


    /// <summary>
    /// Each Purchased item is consumed first so the same product can be bought again; the new
    /// purchase is requested right after the loop, without waiting for the consume callbacks.
    /// </summary>
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Prime31.Utils.logObject(purchases);
        Prime31.Utils.logObject(skus);

        for (int i = 0; i < purchases.Count; i++)
        {
            if (purchases[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
            {
                Debug.Log("productID " + purchases[i].productId);
                GoogleIAB.consumeProduct(purchases[i].productId);
            }
        }
     
        GoogleIAB.purchaseProduct(csGlobalData.globalData.itemcode, csGlobalData.globalData.pl);
    }

    void queryInventoryFailedEvent(string error)
    {
        csBlocknText.BlocknTextDelete();
    }
    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        // Only the signature is kept, in globalData.st; the purchase data string is dropped.
        csGlobalData.globalData.st = signature;
    }


    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        // Copies every purchase field into globalData for the verification step; the state enum is
        // narrowed to a byte.
        csGlobalData.globalData.orderId = purchase.orderId;
        csGlobalData.globalData.packageName = purchase.packageName;
        csGlobalData.globalData.productId = purchase.productId;
        csGlobalData.globalData.purchaseTime = purchase.purchaseTime;
        csGlobalData.globalData.purchaseState = (byte)purchase.purchaseState;
        csGlobalData.globalData.developerPayLoad = purchase.developerPayload;
        csGlobalData.globalData.purchaseToken = purchase.purchaseToken;

        // The consume call goes out before the payload check, so the product is consumed whether
        // or not the payload matches.
        GoogleIAB.consumeProduct(csGlobalData.globalData.itemcode);
        // If the payload differs from the one sent with purchaseProduct, an error popup appears
        // whose button quits the game. If it matches, the payload is stored as serverpl and Work
        // is started by name on the VerifyPayLoad on this GameObject.
        if (csGlobalData.globalData.pl != purchase.developerPayload)
        {
            csBlocknText.BlocknTextDelete();

            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("错误的结算请求。", "CsGameQuitButton");
        }
        else
        {
            csGlobalData.globalData.serverpl = purchase.developerPayload;
            this.gameObject.GetComponent<VerifyPayLoad>().StartCoroutine("Work");
        }
    }




    /// <summary>
    /// Clears the blocking overlay and shows a failure message with a plain close button.
    /// </summary>
    void purchaseFailedEvent(string error)
    {
        csBlocknText.BlocknTextDelete();

        CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
        csTextPopup.Popup("结算失败。", "CsPopupCloseButton");
    }

    // 구매 반납성공
    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {

    }

    // 구매 반납
    void consumePurchaseFailedEvent(string error)
    {

    }

}
