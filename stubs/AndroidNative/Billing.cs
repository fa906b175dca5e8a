// Stand-in for the Android Native plugin's in-app billing (AndroidInAppPurchaseManager). There is no
// store here: every purchase ends unpaid (the store's "user cancelled" answer). Only a test's own call
// may set `paid`, which makes purchases succeed with a made-up order id.
using System;

public class BillingResult
{
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;
	public bool isSuccess { get { return response == 0; } }
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string orderId;
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static event Action<BillingResult> ActionProductPurchased;
	public static bool paid;
	static int orders;

	public void purchase(string SKU)
	{
		UnityEngine.Debug.Log("[store] purchase " + SKU + (paid ? " paid" : " unpaid"));
		BillingResult result = paid
			? new BillingResult { response = 0, message = "OK", purchase = new GooglePurchaseTemplate { SKU = SKU, orderId = "order-" + (++orders) } }
			: new BillingResult { response = 1, message = "User cancelled" };
		if (ActionProductPurchased != null) ActionProductPurchased(result);
	}
}
