// Stand-in for the Facebook SDK (sign-in and billing): log-ins succeed, purchases answer unpaid,
// tournaments are read from the file named by FB_TOURNAMENTS_FILE (no response when unset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IPayResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface ISubscribableCatalogResult : IResult { }
    public interface IGetTournamentsResult : IResult { }

    internal class Result : ILoginResult, IPayResult, IGraphResult, ISubscribableCatalogResult, IGetTournamentsResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public string RawResult => JsonSerializer.Serialize(ResultDictionary);
    }

    public static class FB
    {
        /// <summary>
        /// The callback runs at once with the asked permissions echoed back and no error, unlike
        /// the Facebook SDK, which first shows its sign-in dialog.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> perms, FacebookDelegate<ILoginResult> cb)
            => cb?.Invoke(new Result { ResultDictionary = { ["permissions"] = perms } });

        public static void LogInWithPublishPermissions(IEnumerable<string> perms, FacebookDelegate<ILoginResult> cb)
            => LogInWithReadPermissions(perms, cb);

        public static class Mobile
        {
            public static string LastPurchaseProduct { get; private set; }

            public static void Purchase(string productID, FacebookDelegate<IPayResult> callback = null, string payload = "")
            {
                Debug.Log("Purchase requested: " + productID);
                LastPurchaseProduct = productID;
                PurchaseSubscription(productID, payload, callback);
            }

            public static void PurchaseSubscription(string productID, string payload, FacebookDelegate<IPayResult> cb)
                => cb?.Invoke(new Result { ResultDictionary = { ["product_id"] = productID }, Cancelled = true });

            public static void GetUserSubscriptions(string fields, FacebookDelegate<IGraphResult> cb)
                => cb?.Invoke(new Result { ResultDictionary = { ["data"] = new List<object>() } });

            public static void CancelUserSubscription(string productID, string payload, FacebookDelegate<IGraphResult> cb)
                => cb?.Invoke(new Result { Error = "No subscription to cancel: " + productID });

            public static void GetSubscribableCatalog(FacebookDelegate<ISubscribableCatalogResult> cb)
                => cb?.Invoke(new Result { ResultDictionary = { ["products"] = new List<object>() } });
        }

        public static class Canvas
        {
            public static void GetTournaments(FacebookDelegate<IGetTournamentsResult> cb)
            {
                string path = Environment.GetEnvironmentVariable("FB_TOURNAMENTS_FILE");
                Result result;
                try
                {
                    result = path == null ? null : new Result { ResultDictionary = (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(path)) };
                }
                catch (Exception e)
                {
                    result = new Result { Error = e.Message };
                }
                cb?.Invoke(result);
            }
        }
    }
}
