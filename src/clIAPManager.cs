/*
 * Runs in-app purchases and restores through the Sdkbox IAP component and shows a waiting popup
 * while a transaction is open. mPurchaseProduct and mRestoreTransactions(callback) store the
 * caller's callback and set pPrgCtrl to FadeIn. Update then opens the popup, waits in PopUp, and
 * dismisses the popup once a handler has moved to FadeOut. The on* handlers take the store
 * results, apply the no-ads product through mApplyPurchase, call the stored callback with
 * cRESULT_OK or cRESULT_FAILED, and end the transaction. Only one transaction is tracked at a
 * time, so starting another replaces the stored callback.
 */
using System;
using UnityEngine;
using Sdkbox;

/*--------------------------------------------------------------------------*/
public class clIAPManager : MonoBehaviour
{
    public static readonly string cPRODUCT_NOADS = "noads";

    public enum enPrgCtrl
    {
        Null = 0,
        FadeIn,
        PopUp,
        FadeOut,
    }

    public enum enTransaction
    {
        None = 0,
        Purchasing,         // No success, no failure
        Purchased,          // Purchase success
        Failed,             // Purchase failed
        Restoring,          // No success, no failure
        Restored,           // Restore success
    }

    public struct stTransaction
    {
        public Action<int> pCallback;
        public enTransaction pStatus;
        public string pMsg;
    }

    /// <summary>
    /// Popup state machine stepped by Update: Null, FadeIn, PopUp, FadeOut, then back to Null.
    /// </summary>
    private enPrgCtrl pPrgCtrl = enPrgCtrl.Null;
    private stTransaction pTransaction;
    /// <summary>
    /// Popup handle from RequestPopupNoButtons, kept so FadeOut dismisses the same popup.
    /// </summary>
    private int pPopUpID;

    public const int cRESULT_OK = 1;
    public const int cRESULT_FAILED = 2;

    private readonly string cSTATUS_MSG_PURCHASING = "Product purchasing...";
    private readonly string cSTATUS_MSG_PURCHASED = "Product purchased!";
    private readonly string cSTATUS_MSG_FAILED = "Transaction failed!";
    private readonly string cSTATUS_MSG_RESTORE = "Products restored!";

    private Sdkbox.IAP _iap;                        // IAP module instance
    /// <summary>
    /// Set by any onRestored call during a restore, so onRestoreComplete can tell whether anything
    /// came back.
    /// </summary>
    private bool pRestore;                          // set when a product was restored

    //---
    private void mInitiate()
    {
        // Finds the first Sdkbox.IAP in the scene; when there is none, each store call below is
        // skipped.
        _iap = FindObjectOfType<Sdkbox.IAP>();
        if (_iap == null)
        {
            Debug.Log("Failed to find IAP instance");
        }
    }

    //---
    public void mGetProducts()
    {			
        if (_iap != null)
        {
            Debug.Log("About to getProducts, will trigger onProductRequestSuccess event");
            _iap.getProducts();
            
        }
	}

    //---
    public void mPurchaseProduct(string aProduct, Action<int> aCallback)
    {
        // A null or empty product id starts nothing: no popup and no callback.
        if (!string.IsNullOrEmpty(aProduct))
        {
            mTransactionStart(aCallback);

            if (_iap != null)
            {
                Debug.Log("About to purchase " + aProduct);
                _iap.purchase(aProduct);
            }
        }
    }

    //---
    public void mRestoreTransactions(Action<int> aCallback)
    {
        mTransactionStart(aCallback);

        if (_iap != null)
        {
            Debug.Log("About to restore");
            _iap.restore();
        }
    }

    //---
    public void mRestoreTransactions()
    {
        // Starts a restore with no popup and no callback of its own; its results still pass
        // through the shared handlers.
        if (_iap != null)
        {
            Debug.Log("About to restore");
            _iap.restore();
        }
    }

    //---
    private void mApplyPurchase(string aProduct)
    {
        // An ordinal, case-sensitive match; any other product name changes nothing.
        if (string.CompareOrdinal(aProduct, cPRODUCT_NOADS) == 0)
        {
            if (clGameRefs.pAdManager != null)
            {
                clGameRefs.pAdManager.mHideBanner();
            }

            clGameRefs.pProfileManager.mSetNoAds();
            // The no-ads flag is saved at once so it survives a restart.
            clGameRefs.pProfileManager.mSaveData();
            return;
        }
    }

    //---
    private void mTransactionStart(Action<int> aCallback)
    {
        pTransaction.pCallback = aCallback;
        pTransaction.pStatus = enTransaction.Purchasing;
        pTransaction.pMsg = cSTATUS_MSG_PURCHASING;

        // Update sees FadeIn on its next run and opens the popup.
        pPrgCtrl = enPrgCtrl.FadeIn;
    }

    //---
    private void mTransactionStatus(enTransaction aStatus, string aMsg)
    {
        pTransaction.pStatus = aStatus;
        pTransaction.pMsg = aMsg;
    }

    //---
    private void mTransactionEnd()
    {
        // The callback is cleared here, after mTransactionCallback has run, so handlers must call
        // back before ending.
        pTransaction.pCallback = null;
        pTransaction.pStatus = enTransaction.None;
        pTransaction.pMsg = string.Empty;
        pPrgCtrl = enPrgCtrl.FadeOut;
    }

    //---
    private void mTransactionCallback(int aResult)
    {
        if (pTransaction.pCallback != null)
        {
            pTransaction.pCallback(aResult);
        }
    }

    //---
    private void Awake()
    {
        // Registers this instance in Awake so other objects can reach it through clGameRefs from
        // their Start.
        clGameRefs.pIAPManager = this;
    }

    //---
    private void Start()
    {
        mInitiate();
    }

    //---
    private void Update()
    {
        switch (pPrgCtrl)
        {
            case enPrgCtrl.FadeIn:
                // Opens the wait popup; the localized title and message are chosen by
                // clGameData.pLocalization.pLanguageIdx.
                pPopUpID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons(
                    (int)clPopupManager.enID.PopWaiting,
                    clLocStrings.cLST_POPUP_TITLE_PLEASE_WAIT[clGameData.pLocalization.pLanguageIdx],
                    clLocStrings.cLST_POPUP_MSG_CONNECTING_TO_THE_STORE[clGameData.pLocalization.pLanguageIdx],
                    string.Empty,
                    false,
                    0f);

                pPrgCtrl = enPrgCtrl.PopUp;
                break;
            case enPrgCtrl.PopUp:
                // On Android the back key (Escape) abandons the wait and reports failure to the
                // caller.
                if (Application.platform == RuntimePlatform.Android)
                {
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        Debug.Log("IAPManager.Quit");
                        mTransactionStatus(enTransaction.Failed, cSTATUS_MSG_FAILED);
                        mTransactionCallback((int)cRESULT_FAILED);
                        mTransactionEnd();
                    }
                }
                break;
            case enPrgCtrl.FadeOut:
                clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(pPopUpID);
                pPrgCtrl = enPrgCtrl.Null;
                break;
        }
    }

    //---
    // for initialise
    public void onInitialized(bool status)
    {
        Debug.Log("PurchaseHandler.onInitialized " + status);
    }

    //---
    // for requesting products
    public void onProductRequestSuccess(Sdkbox.Product[] products)
    {
        foreach (Sdkbox.Product product in products)
        {
            Debug.Log("Product: " + product.name + " price: " + product.price);
        }
    }

    //---
    public void onProductRequestFailure(string message)
    {
        Debug.Log("IAPManager.onProductRequestFailure: " + message);
    }

    //---
    // event handler
    public void onSuccess(Sdkbox.Product product)
    {
        Debug.Log("PurchaseHandler.onSuccess: " + product.name);

        // The status is set first, then the product is applied, then the caller is told OK.
        mTransactionStatus(enTransaction.Purchased, cSTATUS_MSG_PURCHASED);
        mApplyPurchase(product.name);

        mTransactionCallback((int)cRESULT_OK);
        mTransactionEnd();
    }

    //---
    public void onFailure(Sdkbox.Product product, string message)
    {
        Debug.Log("PurchaseHandler.onFailure " + message);

        mTransactionStatus(enTransaction.Failed, cSTATUS_MSG_FAILED);
        mTransactionCallback((int)cRESULT_FAILED);
        mTransactionEnd();
    }

    //---
    public void onCanceled(Sdkbox.Product product)
    {
        Debug.Log("IAPManager.onCanceled product: " + product.name);

        // A user cancel reaches the caller the same way as a failure.
        mTransactionStatus(enTransaction.Failed, cSTATUS_MSG_FAILED);
        mTransactionCallback((int)cRESULT_FAILED);
        mTransactionEnd();
    }

    //---
    public void onRestored(Sdkbox.Product product)
    {
        pRestore = true;
        mApplyPurchase(product.name);
        Debug.Log("IAPManager.onRestored: " + product.name); 
    }

    //---
    // called when restore purchases is done
    public void onRestoreComplete(string message)
    {
        Debug.Log("IAPManager.onRestoreComplete: " + message);
        // Example: two onRestored calls and then completion report OK; completion with no
        // onRestored call reports FAILED.
        if (pRestore)
        {
            mTransactionStatus(enTransaction.Restored, cSTATUS_MSG_RESTORE);
            mTransactionCallback((int)cRESULT_OK);
            mTransactionEnd();
        }
        else
        {
            mTransactionStatus(enTransaction.Failed, cSTATUS_MSG_FAILED);
            mTransactionCallback((int)cRESULT_FAILED);
            mTransactionEnd();
        }
        // Reset so the next restore starts with nothing restored.
        pRestore = false;
    }
}
