/*
 * Stores the text form of any storage reply, or of an exception, in result for getResult to
 * return; each later call overwrites it.
 */
using UnityEngine;
using System;
using System.Collections;
using com.shephertz.app42.paas.sdk.csharp;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp.storage;
namespace AssemblyCSharp
{
		public class ScoreBoardStorageResponse : App42CallBack
		{

				string result = string.Empty;
				public void OnSuccess (System.Object response)
				{
						result = response.ToString ();
						if (response is Storage) {
								Storage storage = (Storage)response;
								IList<Storage.JSONDocument> jsonDocList = storage.GetJsonDocList ();
						}	
				}
			


				public void OnException (System.Exception ex)
				{
						// The exception's text replaces any earlier reply, and it is also logged.
						result = ex.ToString (); 			
						Debug.Log ("Exception is : " + ex);
					
				}



				public String getResult ()
				{
						return result;
				}

		}

	
}
