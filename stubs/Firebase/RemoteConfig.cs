// Stand-in for Firebase Remote Config: fetched values come from the flat JSON object in the file
// named by FIREBASE_REMOTE_CONFIG_FILE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus { Success, Failure, Pending }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; } = LastFetchStatus.Pending;
    }

    public class ConfigValue
    {
        public string StringValue { get; internal set; }
        public bool BooleanValue => bool.TryParse(StringValue, out bool b) && b;
    }

    public class FirebaseRemoteConfig
    {
        private Dictionary<string, string> defaults = new();
        private Dictionary<string, string> active = new();
        private Dictionary<string, string> fetched;

        public static FirebaseRemoteConfig DefaultInstance { get; } = new();
        public ConfigInfo Info { get; } = new();

        public Task SetDefaultsAsync(IDictionary<string, object> values)
        {
            defaults = values.ToDictionary(kv => kv.Key, kv => kv.Value + "");
            return Task.CompletedTask;
        }

        public Task FetchAsync(TimeSpan cacheExpiration)
        {
            try
            {
                // Unlike Firebase, nothing is fetched over the network and cacheExpiration is
                // ignored; each call rereads the file, and an unset variable, a missing file or
                // bad JSON ends in Failure with the active values kept.
                string path = Environment.GetEnvironmentVariable("FIREBASE_REMOTE_CONFIG_FILE");
                using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path));
                fetched = doc.RootElement.EnumerateObject().ToDictionary(p => p.Name, p => p.Value.ToString());
                Info.LastFetchStatus = LastFetchStatus.Success;
            }
            catch (Exception)
            {
                Info.LastFetchStatus = LastFetchStatus.Failure;
            }
            return Task.CompletedTask;
        }

        public Task<bool> ActivateAsync()
        {
            bool any = fetched != null;
            active = fetched ?? active;
            fetched = null;
            return Task.FromResult(any);
        }

        public ConfigValue GetValue(string key) => new ConfigValue
        {
            StringValue = active.TryGetValue(key, out string v) || defaults.TryGetValue(key, out v) ? v : string.Empty,
        };
    }
}
