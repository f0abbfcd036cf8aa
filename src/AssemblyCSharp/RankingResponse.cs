/*
 * Holds the rank and score of the first entry in a game reply, which GetRank and GetScore then
 * return.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;
using System;
namespace AssemblyCSharp
{
		public class RankingResponse : App42CallBack
		{

				double score;
				string rank = string.Empty;
			
				public void OnSuccess (System.Object response)
				{
						// Resets first, so a reply that is not a Game, or that has no scores,
						// leaves an empty rank and a zero score.
						rank = string.Empty;
						score = 0;
						if (response is Game) {
								Game game = (Game)response;
								if (game.GetScoreList ().Count > 0) {
										rank = game.GetScoreList () [0].GetRank ();
										score = game.GetScoreList () [0].GetValue ();
								} else {
										rank = string.Empty;
										score = 0;
								}
								
								
						}
				}
			
				/// <summary>
				/// Rank and score keep their previous values on error.
				/// </summary>
				public void OnException (System.Exception ex)
				{
						Debug.Log ("Exception is : " + ex);
					
				}

				public String GetRank ()
				{
						return rank;
				}

				public double GetScore ()
				{

						return score;
				}

				public void clear ()
				{
						rank = string.Empty;
						score = 0;
				}
		}
}
