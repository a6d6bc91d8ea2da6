using UnityEngine;
using System;

namespace LCD.Internal.Web
{
	/// <summary>
	/// Forwards callback messages to the named GameObject.
	/// </summary>
	[ExecuteInEditMode]
	internal class UnitySendMessageDispatcher 
	{
		/// <summary>
		/// Dispatch the specified name, method and message.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="method">Method.</param>
		/// <param name="message">Message.</param>
		public static void Dispatch(string name, string method, string message){
			// Finds the target by name, so the first active object with that name receives the
			// message.
			GameObject gameObject = GameObject.Find(name);
			// A missing object drops the message without any error.
			if (gameObject != null) {
				gameObject.SendMessage (method,message);
			}
		}
		
		/// <summary>
		/// Send bool message.
		/// </summary>
		/// <returns>The result of the invoked method, <c>false</c> if the GameObject was not found.</returns>
		/// <param name="name">Name.</param>
		/// <param name="method">Method.</param>
		/// <param name="message">Message.</param>
		public static bool BoolDispatch(string name, string method, string message){
			GameObject gameObject = GameObject.Find(name);
			if (gameObject != null) {
				LCDWebView component = gameObject.GetComponent<LCDWebView> ();

				// Reflection calls a public method on the object's LCDWebView; a missing component
				// or method throws.
				return ((bool)component.GetType ().GetMethod (method).Invoke (component, 
					new System.Object[]{ message }));
			}
			return false;
		}
	}
}
