/*
 * Keeps the id of the first document of the last storage reply, or "Error" after an exception;
 * getResult is empty until the first reply. RankingClientScript and GameMainScript poll it for the
 * profile document's id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
namespace AssemblyCSharp
{
		public class StorageResponse : App42CallBack
		{

				string result = string.Empty;

				public void OnSuccess (System.Object response)
				{
						if (response is Storage) {
								IList<Storage.JSONDocument> jsonDocList = ((Storage)response).GetJsonDocList ();
								if (jsonDocList.Count > 0)
										result = jsonDocList [0].GetDocId ();
								Debug.Log ("Storage reply : " + response);
						}
				}

				public void OnException (System.Exception ex)
				{
						result = "Error";
						Debug.Log ("Exception is : " + ex);
				}

				public String getResult ()
				{
						return result;
				}
		}
}
