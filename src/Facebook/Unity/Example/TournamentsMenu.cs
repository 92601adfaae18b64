/*
 * Test menu that fetches tournaments from the platform canvas API and keeps the ID of the first
 * one returned. GetGui draws a score field and a fetch button, and the handler logs the result,
 * then reads the "data" list.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using Facebook.MiniJSON;

namespace Facebook.Unity.Example
{
    using UnityEngine;

    internal class TournamentsMenu : MenuBase
    {
        /// <summary>
        /// The text field updates this on each GUI pass; nothing else in this class reads it.
        /// </summary>
        private string score;

        private string tournamentID;

        protected override void GetGui()
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label("Score");
            this.score = GUILayout.TextField(this.score);
            GUILayout.EndHorizontal();

            if (this.Button("Get Tournaments"))
            {
                FB.Canvas.GetTournaments(this.GetTournamentsHandleResult);
            }
        }

        private void GetTournamentsHandleResult(IGetTournamentsResult result)
        {
            // A null result only sets LastResponse, so logging and parsing are skipped.
            if (result == null)
            {
                this.LastResponse = "Null Response\n";
                return;
            }

            this.LogResult(result);

            // TryGetValue overwrites this placeholder object; if "data" is absent, tournamentID
            // keeps its earlier value.
            object tournamentsObj = new object();
            if (result.ResultDictionary.TryGetValue("data", out tournamentsObj))
            {
                List<object> tournamentsList = (List<object>)tournamentsObj;
                // An empty list leaves tournamentID unchanged; with three tournaments, only index
                // 0 is read.
                if (tournamentsList == null || tournamentsList.Count == 0)
                {
                    return;
                }

                var firstTournament = (Dictionary<string, object>)tournamentsList[0];
                this.tournamentID = (string)firstTournament["id"];
            }
        }
    }
}
