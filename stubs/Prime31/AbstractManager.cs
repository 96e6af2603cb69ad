// Stand-in for the Prime31 plugins (Google In-App Billing and Play Game Services for Unity): the
// manager object that hands the device's answers to the game on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class AbstractManager : MonoBehaviour
	{
		List<KeyValuePair<int, Action>> answers = new List<KeyValuePair<int, Action>>();

		internal static T Get<T>() where T : AbstractManager
		{
			T m = FindObjectOfType<T>();
			if (m == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				m = go.AddComponent<T>();
				DontDestroyOnLoad(go);
			}
			return m;
		}

		internal void Answer(Action a) { answers.Add(new KeyValuePair<int, Action>(Time.frameCount, a)); }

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

	public static class Utils
	{
		public static void logObject(object o)
		{
			string text = o.GetType().Name + ":";
			foreach (System.Reflection.FieldInfo f in o.GetType().GetFields()) text += " " + f.Name + "=" + f.GetValue(o);
			Debug.Log(text);
		}
	}
}
