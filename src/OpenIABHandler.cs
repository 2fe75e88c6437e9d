/*
 * Holds purchase callbacks behind a static Instance set in Awake. purchaseFailedEvent logs the
 * error message and invokes OnPurchaseFailed only when a listener is attached. PurchaseProduct
 * writes log lines for the given price, logging an error first when the price is zero or negative.
 * Start calls mapSku.
 */
using UnityEngine;
using System;

public class OpenIABHandler : MonoBehaviour
{
    /// <summary>
    /// Plain delegate fields: assigning with = replaces every existing listener, while += adds one.
    /// </summary>
    public Action OnPurchaseSucceeded;
    public Action OnPurchaseFailed;

    public static OpenIABHandler Instance;

    private int count;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
    }
    
    void OnDisable()
    {
    }

    void Start()
    {
        mapSku();
    }

    #region PurchaseFailedEvent implamentation

    /// <summary>
    /// Sent when a purchase fails.
    /// </summary>
    void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        Debug.Log("purchaseFailedEvent: " + errorMessage);
        if (OnPurchaseFailed != null)
        {
            OnPurchaseFailed();
        }
    }

    #endregion

    public void PurchaseProduct(int price)
    {
       
        if (price <= 0)
        {
            Debug.LogError("Price must be bigger than 0");
        }

        Debug.Log("PurchaseProduct price: " + price);
        int number = price;
        Debug.Log("The price does match with no product");
    }

    private void mapSku()
    {

    }
}
