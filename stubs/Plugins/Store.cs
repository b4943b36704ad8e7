// Stand-in for the phone store's in-app billing (real-money purchases), written for this project: every purchase is answered unpaid.
using System;

public static class Store
{
	static bool payNext;

	// For a test's own use only: the next purchase is answered paid.
	public static void PayNextPurchase()
	{
		payNext = true;
	}

	public static void Purchase(string productId, Action<bool> answered)
	{
		bool paid = payNext;
		payNext = false;
		answered(paid);
	}
}
