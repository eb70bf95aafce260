// Stand-in for the store (GSSAndroidInApp), which can't be had here: every purchase stays unpaid
// unless a test's own call sets paid.
using System;

namespace GSSAndroidInApp
{
	public interface IinAppPurchaseEvents
	{
		void PurchaseSuccessful (string Id);
	}

	public static class AndroidInAppPurchases
	{
		public static bool paid;

		public static void PurchaseItem (string id, IinAppPurchaseEvents listener)
		{
			Console.WriteLine ("[Store] PurchaseItem " + id + (paid ? ": paid" : ": unpaid"));
			if (paid)
				listener.PurchaseSuccessful (id);
		}
	}
}
