// Stand-in for the in-app purchase package (PaymentManagerExample, SA.Common.Pattern.Singleton,
// IOSInAppPurchaseManager), written for this project from how src/ calls it.
// Every request answers unpaid: nothing is bought or restored and no flag is set; it only logs.
using UnityEngine;

public static class PaymentManagerExample
{
    public static void buyItem(string productId)
    {
        Debug.Log("Store: buy '" + productId + "' asked; not paid");
    }
}

public class IOSInAppPurchaseManager
{
    public void RestorePurchases()
    {
        Debug.Log("Store: restore purchases asked; nothing restored");
    }
}

namespace SA.Common.Pattern
{
    public static class Singleton<T> where T : class, new()
    {
        static T instance;
        public static T Instance { get { return instance ?? (instance = new T()); } }
    }
}
