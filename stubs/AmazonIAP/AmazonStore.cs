// Stand-in for Amazon's in-app purchasing service: it becomes ready, and every purchase answers unpaid
// unless a test's own call says paid. Answers come on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AmazonIAP
{
	public class AmazonStore : MonoBehaviour
	{
		static bool paid;
		List<KeyValuePair<int, Action>> answers = new List<KeyValuePair<int, Action>>();

		/// <summary>For a test's own use only: later purchases answer paid.</summary>
		public static void SetPaidForTest(bool value) { paid = value; }

		static AmazonStore Get()
		{
			AmazonStore s = FindObjectOfType<AmazonStore>();
			if (s == null)
			{
				GameObject go = new GameObject("AmazonStore");
				s = go.AddComponent<AmazonStore>();
				DontDestroyOnLoad(go);
			}
			return s;
		}

		public static void Initialize(Action onReady) { Get().Answer(onReady); }

		public static void Purchase(string sku, Action<string> onSuccess, Action<string> onFailure)
		{
			bool ok = paid;
			Get().Answer(() => { if (ok) onSuccess(sku); else onFailure(sku); });
		}

		void Answer(Action a) { answers.Add(new KeyValuePair<int, Action>(Time.frameCount, a)); }

		void Update()
		{
			foreach (KeyValuePair<int, Action> a in answers.ToArray())
				if (a.Key < Time.frameCount)
				{
					answers.Remove(a);
					a.Value();
				}
		}
	}
}
