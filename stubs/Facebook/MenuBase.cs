// Stand-in for the Facebook SDK's example menu base: draws a menu, then the last response.
using System;
using UnityEngine;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        protected string LastResponse { get; set; } = string.Empty;

        protected abstract void GetGui();

        private void OnGUI()
        {
            GetGui();
            GUILayout.Label(LastResponse);
        }

        protected void LabelAndTextField(string label, ref string text)
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label(label);
            text = GUILayout.TextField(text);
            GUILayout.EndHorizontal();
        }

        protected bool Button(string label) => GUILayout.Button(label);

        protected void CallFBLogin(Action onLoggedIn)
            => FB.LogInWithPublishPermissions(new[] { "publish_actions" }, r => AfterLogin(r, onLoggedIn));

        protected void CallFBLoginForRead(Action onLoggedIn)
            => FB.LogInWithReadPermissions(new[] { "public_profile" }, r => AfterLogin(r, onLoggedIn));

        private void AfterLogin(ILoginResult result, Action onLoggedIn)
        {
            HandleResult(result);
            if (result != null && result.Error == null && !result.Cancelled)
            {
                onLoggedIn();
            }
        }

        protected void HandleResult(IResult result)
        {
            // Any non-null Error counts as an error here; the SDK example's MenuBase tests Error
            // with string.IsNullOrEmpty and reports an empty RawResult as an empty response.
            LastResponse = result == null ? "Null Response\n"
                : result.Error != null ? "Error Response:\n" + result.Error
                : result.Cancelled ? "Cancelled Response:\n" + result.RawResult
                : "Success Response:\n" + result.RawResult;
        }

        protected void LogResult(IResult result)
        {
            HandleResult(result);
            Debug.Log(LastResponse);
        }

        protected void ProcessPayResult(IResult result) => HandleResult(result);
    }
}
