// Stand-in for the Sdkbox in-app purchase plugin: the Sdkbox.IAP component (placed in a prefab)
// and Sdkbox.Product. It answers on a later frame through the callbacks (onInitialized,
// onProductRequestSuccess/Failure, onSuccess, onFailure, onRestored, onRestoreComplete) of the
// behaviours on its own GameObject. The store answers unpaid: a purchase fails and a restore
// restores nothing, unless a test's own call to MarkPaid marked that product paid.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

namespace Sdkbox
{
	[Serializable]
	public class ProductDescription
	{
		public string name;
		public string id;
	}

	public class Product
	{
		public string name;
		public string id;
		public string price = "";
	}

	public class IAP : MonoBehaviour
	{
		public ProductDescription[] androidProducts = new ProductDescription[0];

		static readonly List<string> sPaid = new List<string>();
		// A purchase or restore answers after the store's own screens, half a second later.
		const int cSTORE_FRAMES = 30;

		// For tests only: the store has taken payment for this product.
		public static void MarkPaid(string productName)
		{
			if (!sPaid.Contains(productName)) sPaid.Add(productName);
		}

		internal static void Reset() { sPaid.Clear(); }

		void Start()
		{
			Player.Later(() => Answer("onInitialized", Device.Connected));
		}

		public void getProducts()
		{
			Player.Print("Sdkbox IAP: products requested");
			Player.Later(() =>
			{
				if (!Device.Connected)
				{
					Answer("onProductRequestFailure", "no connection");
					return;
				}
				List<Product> lProducts = new List<Product>();
				foreach (ProductDescription d in androidProducts) lProducts.Add(Make(d.name));
				Answer("onProductRequestSuccess", new object[] { lProducts.ToArray() });
			});
		}

		public void purchase(string name)
		{
			Player.Print("Sdkbox IAP: purchase " + name);
			Player.Later(() =>
			{
				if (!Device.Connected)
				{
					Player.Print("Sdkbox IAP: purchase " + name + " failed (no connection)");
					Answer("onFailure", Make(name), "no connection");
				}
				else if (sPaid.Contains(name))
				{
					Player.Print("Sdkbox IAP: purchase " + name + " paid");
					Answer("onSuccess", Make(name));
				}
				else
				{
					Player.Print("Sdkbox IAP: purchase " + name + " failed (not paid)");
					Answer("onFailure", Make(name), "payment not made");
				}
			}, cSTORE_FRAMES);
		}

		public void restore()
		{
			Player.Print("Sdkbox IAP: restore");
			Player.Later(() =>
			{
				if (Device.Connected)
				{
					foreach (string lName in sPaid.ToArray())
					{
						Player.Print("Sdkbox IAP: restored " + lName);
						Answer("onRestored", Make(lName));
					}
				}
				Player.Print("Sdkbox IAP: restore complete");
				Answer("onRestoreComplete", Device.Connected ? "restore complete" : "no connection");
			}, cSTORE_FRAMES);
		}

		Product Make(string aName)
		{
			Product lProduct = new Product { name = aName, id = "" };
			foreach (ProductDescription d in androidProducts) if (d.name == aName) lProduct.id = d.id;
			return lProduct;
		}

		// Calls the method of that name on the behaviours of this GameObject.
		void Answer(string aMethod, params object[] aArgs)
		{
			if (this == null) return;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
			{
				MethodInfo m = b.GetType().GetMethod(aMethod, BindingFlags.Public | BindingFlags.Instance);
				if (m != null && m.GetParameters().Length == aArgs.Length)
					m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, aArgs, null);
			}
		}
	}
}
