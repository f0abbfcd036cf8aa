/*
 * Keeps the server time of the last time reply; getResult is DateTime.MinValue before any reply and
 * after clear, so MissionScript and UIMissionBordScript poll it until the answer arrives.
 */
using UnityEngine;
using System;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.timer;
namespace AssemblyCSharp
{
		public class TimerResponse : App42CallBack
		{

				DateTime result = DateTime.MinValue;

				public void OnSuccess (System.Object response)
				{
						if (response is ServerTime) {
								result = ((ServerTime)response).GetCurrentTime ();
								Debug.Log ("Current time : " + result);
						}
				}

				/// <summary>
				/// The time stays as it was, so a caller waiting for it times out.
				/// </summary>
				public void OnException (System.Exception ex)
				{
						Debug.Log ("Exception is : " + ex);
				}

				public DateTime getResult ()
				{
						return result;
				}

				public void clear ()
				{
						result = DateTime.MinValue;
				}
		}
}
