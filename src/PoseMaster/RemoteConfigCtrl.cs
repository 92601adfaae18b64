/*
 * Waits for the loading controller to report scene 0, then checks Firebase dependencies, sets a
 * force_update default, fetches Remote Config and activates it. Each handled outcome ends by
 * calling LoadingController.JumpToMenuDirectly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase;
using Firebase.Analytics;
using Firebase.Extensions;
using Firebase.RemoteConfig;
using UnityEngine;

namespace PoseMaster
{
    public class RemoteConfigCtrl : MonoBehaviour
    {
        public FirebaseApp app;
        DependencyStatus dependencyStatus;
        void Awake()
        {

        }
        void Start()
        {
            StartCoroutine(IELoadConfig());
        }
        IEnumerator IELoadConfig()
        {
            // Polls once per frame until HasCallScene0 is true, so AfterLoadBundle and the
            // Firebase check never run before that.
            while (!LoadingController.Instance.HasCallScene0)
            {
                yield return null;
            }
            LoadingController.Instance.AfterLoadBundle();
            // The continuation runs on Unity's main thread, so it can call LoadingController. If
            // dependencies are not available, the fetch is skipped and the menu opens at once.
            FirebaseApp.CheckAndFixDependenciesAsync().ContinueWithOnMainThread(task => {
                dependencyStatus = task.Result;
                if (dependencyStatus == DependencyStatus.Available)
                {
                    InitializeFirebase();
                    FetchFirebase();
                }
                else
                {
                    LoadingController.Instance.JumpToMenuDirectly();
                }
            });
        }
        void InitializeFirebase()
        {
            // force_update reads as false whenever no fetched value has been activated.
            var defaults = new System.Collections.Generic.Dictionary<string, object>(){
        { "force_update", false }
            
            };
            // This task is not awaited, and FetchFirebase starts as soon as InitializeFirebase
            // returns.
            FirebaseRemoteConfig.DefaultInstance.SetDefaultsAsync(defaults).ContinueWithOnMainThread(task => {
            });
        }

        public void DisplayData()
        {
        }
        #region Fetch From Firebase
        public void FetchFirebase() {
            FetchDataAsync();
        }
        public Task FetchDataAsync() {
            // A zero cache expiration makes every fetch ask the server for fresh values instead of
            // reusing cached ones.
            System.Threading.Tasks.Task fetchTask =
                FirebaseRemoteConfig.DefaultInstance.FetchAsync(
                    System.TimeSpan.Zero);
            return fetchTask.ContinueWithOnMainThread(FetchComplete);
        }

        /// <summary>
        /// Every branch reaches JumpToMenuDirectly. On Success it first waits for ActivateAsync, so
        /// fetched values are live before the menu opens.
        /// </summary>
        void FetchComplete(Task fetchTask) {
            if (!fetchTask.IsCompleted)
            {
                LoadingController.Instance.JumpToMenuDirectly();
                return;
            }
            if (fetchTask == null)
            {
                LoadingController.Instance.JumpToMenuDirectly();
                return;
            }
            // The outcome is read from the Remote Config Info status, not from the task itself.
            var info = FirebaseRemoteConfig.DefaultInstance.Info;
            switch (info.LastFetchStatus)
            {
                case LastFetchStatus.Success:
                    FirebaseRemoteConfig.DefaultInstance.ActivateAsync()
                      .ContinueWithOnMainThread(task => {
                          LoadingController.Instance.JumpToMenuDirectly();
                      });
                    break;
                case LastFetchStatus.Failure:
                    LoadingController.Instance.JumpToMenuDirectly();
                    break;
                case LastFetchStatus.Pending:
                    LoadingController.Instance.JumpToMenuDirectly();
                    break;
            }
        }
        #endregion
    }
}
