/*
 * Keeps the text of the last user reply (a sign-in or a new account) or of the last exception;
 * getResult is empty until the first reply, so callers poll it to know the user service answered.
 */
using UnityEngine;
using System;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;
namespace AssemblyCSharp
{
		public class UserResponse : App42CallBack
		{

				string result = string.Empty;

				public void OnSuccess (System.Object response)
				{
						result = response.ToString ();
						Debug.Log ("User reply : " + result);
				}

				public void OnException (System.Exception ex)
				{
						result = ex.ToString ();
						Debug.Log ("Exception is : " + ex);
				}

				public String getResult ()
				{
						return result;
				}
		}
}
