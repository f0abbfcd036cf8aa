/*
 * Turns a leaderboard reply into parallel lists of display names and integer scores, which the
 * getters return once the SDK has called OnSuccess; result keeps the text of the last reply or
 * exception.
 */
using UnityEngine;
using System.Collections;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;
using System;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp.storage;
namespace AssemblyCSharp
{
		public class ScoreBoardResponse : App42CallBack
		{

				string quotedName;
				string result = string.Empty;
				ScoreBoardStorageResponse storageCallback = new ScoreBoardStorageResponse ();
				StorageService storageService = App42API.BuildStorageService ();
				List<string> playerNameList = new List<string>();
				List<int> playerScoreList = new List<int>();
				public void OnSuccess (System.Object response)
				{
						if (response is Game) {
								Game game = (Game)response;
								result = game.ToString ();
								if (game.GetScoreList () != null) {
										// The lists are cleared only when a score list came back,
										// so a reply without one keeps the previous entries.
										this.playerNameList.Clear();
										this.playerScoreList.Clear();
										IList<Game.Score> scoreList = game.GetScoreList ();
										for (int i = 0; i < scoreList.Count; i++) {
												Debug.Log ("UserName is  : " + scoreList [i].GetUserName ());
												Debug.Log ("CreatedOn is  : " + scoreList [i].GetCreatedOn ());
												Debug.Log ("ScoreId is  : " + scoreList [i].GetScoreId ());
												Debug.Log ("Value is  : " + scoreList [i].GetValue ());
												// Entries without a JSON document are skipped for
												// both lists, which keeps each name at the same
												// index as its score.
												if (scoreList [i].GetJsonDocList ().Count > 0) {
														JSONObject JsonResponse = new JSONObject (scoreList [i].GetJsonDocList () [0].GetJsonDoc ());
														Debug.Log ("Player Name : " + JsonResponse.GetField ("displayName"));
														quotedName = JsonResponse.GetField ("displayName").ToString();
														// Keeps the text between the first and last
														// characters, so a 7-character string gives 5.
														playerNameList.Add(quotedName.Substring(1,quotedName.Length-2));
														// The value passes through its string form, so 150
														// becomes "150" and parses back to 150.
														playerScoreList.Add(int.Parse(scoreList [i].GetValue().ToString()));
												}

										}
								}
						}
				}

				public void OnException (System.Exception ex)
				{
						result = ex.ToString ();
						Debug.Log ("EXCEPTION : " + ex);
					
				}

			
				public String getResult ()
				{
						return result;
				}

				/// <summary>
				/// Returns the live list, which the next reply clears and refills.
				/// </summary>
				public List<String> getNameList ()
				{
						return playerNameList;
				}

				public List<int> getScoreList ()
				{
						return playerScoreList;
				}




		}

	
}
