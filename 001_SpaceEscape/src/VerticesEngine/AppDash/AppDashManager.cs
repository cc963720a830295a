/*
 * Client for a remote service that logs analytics events, serves cloud configuration values and
 * stores leaderboard scores. CloudConfig keeps typed key/value entries as text. Game code
 * registers defaults with RegisterConfig and reads them with the TryGetConfig overloads.
 * RefreshCloudConfig merges the cached JSON copy into the shared static instance, then replaces
 * that instance with the server's copy and saves it back to the cache. AppDashManager is a lazily
 * created singleton whose HttpClient exists only after InitClient, so InitClient must run before
 * any request method. Each public request method is async void and hands its HTTP work to
 * Task.Run.
 */
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using VerticesEngine;
using VerticesEngine.UI.Controls;
using VerticesEngine.Utilities;
using VerticesEngine.Profile;
using VerticesEngine.Diagnostics;

namespace VerticesEngine.AppDash
{
    /// <summary>
    /// One configuration value. typ is "bool", "float" or "unknown" as set by RegisterConfig, and
    /// val holds the value as text. The field names are also the JSON property names read from the
    /// server response and the cache file.
    /// </summary>
    public class CloudConfigEntry
    {
        public string key;
        public string typ;
        public string val;
    }

    public class CloudConfig
    {
        public List<CloudConfigEntry> entries = new List<CloudConfigEntry>();

        /// <summary>
        /// Adds a default entry only when no entry has the same key string and type tag, so the
        /// first default registered wins and later calls are ignored. The key is keyObj.ToString(),
        /// so an enum member registers under its name. Only bool and float get a real type tag; any
        /// other T is stored as "unknown", which neither TryGetConfig overload matches. Example:
        /// RegisterConfig(k, 0.5f) stores typ "float" and val "0.5".
        /// </summary>
        public void RegisterConfig<T>(object keyObj, T defaultValue)
        {
            string key = keyObj.ToString();
            string typ = "unknown";
            if (typeof(T) == typeof(bool))
            {
                typ = "bool";
            }

            if (typeof(T) == typeof(float))
            {
                typ = "float";
            }

            foreach (var item in entries)
            {
                if (item.key == key && item.typ == typ)
                {
                    return;//already registered
                }
            }

            // The value is kept as text in the invariant culture's format, the same format the
            // server and cache supply and float.TryParse reads back later.
            entries.Add(new CloudConfigEntry() { key = key, typ = typ, val = Convert.ToString(defaultValue, CultureInfo.InvariantCulture) });
        }

        /// <summary>
        /// Returns the first entry with this key and type "bool" whose text parses; an entry that
        /// fails to parse is skipped and the search goes on. When nothing matches, result is false
        /// and so is the return value. bool.TryParse ignores case, so both the "True" written by
        /// RegisterConfig and a server's "true" read back.
        /// </summary>
        public bool TryGetConfig(object keyObj, out bool result)
        {
            string key = keyObj.ToString();
            result =false;
            foreach (var item in entries)
            {
                if (item.key == key && item.typ == "bool")
                {
                    if(bool.TryParse(item.val,out bool b))
                    {
                        result = b;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same search over "float" entries. Parsing uses the invariant culture, so "0.5" reads as
        /// one half whatever the device's locale. result stays 0 when nothing matches.
        /// </summary>
        public bool TryGetConfig(string keyObj, out float result)
        {
            string key = keyObj.ToString();
            result = 0;
            foreach (var item in entries)
            {
                if (item.key == key && item.typ == "float")
                {
                    if (float.TryParse(item.val, NumberStyles.Float, CultureInfo.InvariantCulture, out float b))
                    {
                        result = b;
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Lazily created singleton; the private constructor makes Instance the only way to obtain it.
    /// </summary>
    public class AppDashManager
    {
        /// <summary>
        /// Shared by all callers through the static CloudConfig property. RefreshCloudConfig and
        /// RefreshCloudConfigAsync reassign this field, so a reference taken earlier can stop being
        /// the live instance.
        /// </summary>
        static CloudConfig _cloudConfig = new CloudConfig();
        private static AppDashManager _instance;

        public static AppDashManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AppDashManager();
                }
                return _instance;
            }
        }
        private string m_serverURL = "https://service.example/";

        string apiKey = "YOUR_API_KEY";
        string appID = String.Empty;
        /// <summary>
        /// Recomputed at the start of every RefreshCloudConfig, so it follows
        /// vxIO.PathToCacheFolder at that moment.
        /// </summary>
        string _cloudConfigPath = Path.Combine(VerticesEngine.Utilities.vxIO.PathToCacheFolder, "cloudconfig.json");

        private AppDashManager() { }

        /// <summary>
        /// Setups up exsisting and new games/apps. You must register your app on the AppDash website. Best to create some debug/build variables
        /// so you can have seperate app ids for debug and relase versions.
        /// </summary>
        /// <param name="appID">The app guid provided by AppDash</param>
        /// <param name="apiKey">A key that must be provided to actually access the appdash service 
        /// in the future may act as a security feature to deny untrusted devices from accessing the appdash backend</param>
        public void InitClient(string appID, string appKey, string apiKey)
        {
            this.appID = appID;
            this.apiKey = apiKey;
            this.appKey = appKey;
            // Creates the client that every request method uses. The base address comes from the
            // APPDASH_URL environment variable when it is set, otherwise from the built-in server
            // address. The api key header is attached to all requests.
            client = new HttpClient();
            client.BaseAddress = new Uri(Environment.GetEnvironmentVariable("APPDASH_URL") ?? m_serverURL);
            client.DefaultRequestHeaders.Add("apikey", apiKey);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        public bool IsLoggedIn
        {
            get
            {
                return vxPlatform.Player.IsSignedIn;
            }
        }

        string appKey;

        //send data back to appdash for game analytcs or whatever other random thing it does
        public async void LogEvent(string evtTag, object evt)
        {
            try
            {
                // The task is awaited inside the try, so an exception from serialization or the
                // post is caught and only printed. This includes the one raised when InitClient
                // has not yet created the client. The server's reply is never read.
                await Task.Run(() => LogEventTask(evtTag, evt));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        private async Task LogEventTask(string evtTag, object evt)
        {
            // Events are addressed by appKey and the tag, with the event object serialized as the
            // JSON body.
            string createString = $"/api/v1/events/log/{appKey}/{evtTag}";
            var evtObj = new StringContent(JsonConvert.SerializeObject(evt), Encoding.UTF8, "application/json"); ;
            var result = await client.PostAsync(createString, evtObj);
        }

        HttpClient client;

        /// <summary>
        /// Never returns null: an empty config is created when the field is null.
        /// </summary>
        public static CloudConfig CloudConfig
        {
            get
            {
                if (_cloudConfig == null)
                {
                    _cloudConfig = new CloudConfig();
                }
                return _cloudConfig;
            }
        }

        public async void RefreshCloudConfig()
        {
            _cloudConfigPath = Path.Combine(vxIO.PathToCacheFolder, "cloudconfig.json");

            try
            {
                // Cached values are merged first, so the last known server values are available
                // even if the network request below fails. Each cached entry overwrites val on
                // every local entry with the same key and type, and cached entries with no local
                // match are appended. Without a cache file, the shared config is replaced by an
                // empty one, and the registered defaults go with it.
                if (File.Exists(_cloudConfigPath))
                {
                    string local = File.ReadAllText(_cloudConfigPath);

                    var remote = JsonConvert.DeserializeObject<CloudConfig>(local);

                    foreach (var item in remote.entries)
                    {
                        bool found = false;
                        for (int i = 0; i < _cloudConfig.entries.Count; i++)
                        {
                            if (_cloudConfig.entries[i].key == item.key && _cloudConfig.entries[i].typ == item.typ)
                            {
                                found = true;
                                _cloudConfig.entries[i].val = item.val;
                            }
                        }

                        if (!found)
                        {
                            _cloudConfig.entries.Add(item);
                        }
                    }
                }
                else
                    _cloudConfig = new CloudConfig();

                // The server copy is fetched after the merge. Exceptions from reading the cache or
                // from the request are shown as a red notification.
                await Task.Run(() => RefreshCloudConfigAsync());
            }
            catch (Exception ex)
            {
                vxNotificationManager.Show(ex.Message, Color.Red);
            }
        }

        private async Task RefreshCloudConfigAsync()
        {
            string createString = $"/api/v1/cloudconfig/{this.appID}";
            var result = await client.GetAsync(createString);
            // On success the response replaces the shared config outright instead of merging into
            // it. The raw text is also written to the cache file for the next RefreshCloudConfig
            // to merge. On a non-success status, the current config and the cache file are left
            // unchanged.
            if (result.IsSuccessStatusCode)
            {
                string content = result.Content.ReadAsStringAsync().Result;
                _cloudConfig = JsonConvert.DeserializeObject<CloudConfig>(content);
                vxDebug.LogNet(new { m_serverURL, result.StatusCode, _cloudConfig.entries.Count }, "RefreshCloudConfigAsync");
                File.WriteAllText(_cloudConfigPath, content);
            }
            else
            {
                vxConsole.WriteError($"Error Refreshing Cloud Config. Error Code {result.StatusCode}");
            }
        }

        public async void GetLeaderboard(string id, string gameMode, Action<List<LeaderboardEntry>> callback)
        {
            try
            {
                await Task.Run(() => GetLeaderboardAsync(id, gameMode, callback));
            }
            catch (Exception ex)
            {
                vxNotificationManager.Show(ex.Message, Color.Red);
            }
        }

        private async Task GetLeaderboardAsync(string id, string gameMode, Action<List<LeaderboardEntry>> callback)
        {
            // Unlike the event and cloud config routes, leaderboard routes carry no /api/v1
            // prefix; this one is addressed by appID.
            string createString = $"/leaderboard/get/{appID}/{id}/{gameMode}";
            var result = await client.GetAsync(createString);
            if (result.IsSuccessStatusCode)
            {
                string content = result.Content.ReadAsStringAsync().Result;
                var leaderBoards = JsonConvert.DeserializeObject<List<LeaderboardEntry>>(content);
                vxDebug.LogNet(new { m_serverURL, result.StatusCode, leaderBoards.Count }, "GetLeaderboardAsync");
                // callback runs only on a success status, and it runs on a thread-pool thread
                // rather than on the caller's thread.
                callback?.Invoke(leaderBoards);
            }
            else
            {
                vxConsole.WriteError($"Error Logging In. Error Code {result.StatusCode}");
            }
        }

        public async void AddNewLeaderboardStat(string id, string mode, long score, Action<LeaderboardResponse> callback)
        {
            try
            {
                // The shorter overloads pass an auxscore of 0 and an empty icon key, so all three
                // send the same request shape.
                await Task.Run(() => AddNewLeaderboardStatAsync(id, mode, score, 0, string.Empty, callback));
            }
            catch (Exception ex)
            {
                vxNotificationManager.Show(ex.Message, Color.Red);
            }
        }

        public async void AddNewLeaderboardStat(string id, string mode, long score, long auxscore, Action<LeaderboardResponse> callback)
        {
            try
            {
                await Task.Run(() => AddNewLeaderboardStatAsync(id, mode, score, auxscore, string.Empty, callback));
            }
            catch (Exception ex)
            {
                vxNotificationManager.Show(ex.Message, Color.Red);
            }
        }

        public async void AddNewLeaderboardStat(string id, string mode, long score, long auxscore, string iconKey, Action<LeaderboardResponse> callback)
        {
            try
            {
                await Task.Run(() => AddNewLeaderboardStatAsync(id, mode, score, auxscore, iconKey, callback));
            }
            catch (Exception ex)
            {
                vxNotificationManager.Show(ex.Message, Color.Red);
            }
        }

        private async Task AddNewLeaderboardStatAsync(string id, string mode, long score, long auxscore, string iconKey, Action<LeaderboardResponse> callback)
        {
            // When the platform player is not signed in, nothing is sent and callback never runs.
            // The entry carries the game's app GUID and the player's platform id, name and
            // platform name alongside the score values.
            if (IsLoggedIn)
            {
                StringContent content = new StringContent(JsonConvert.SerializeObject(
                    new LeaderboardEntry()
                    {
                        appId = vxEngine.Instance.Game.GetAppGuid(),
                        score = score,
                        icon = iconKey,
                        auxscore = auxscore,
                        gameMode = mode,
                        leaderboard = id,
                        id = vxPlatform.Player.Id,
                        name = vxPlatform.Player.Name,
                        platform = vxPlatform.Platform.ToString()
                    }), Encoding.UTF8, "application/json");


                string createString = $"/leaderboard/update";
                var result = await client.PostAsync(createString, content);
                // On success the reply is deserialized and handed to callback on the background
                // thread. A failed status only writes to the console.
                if (result.IsSuccessStatusCode)
                {
                    string str = result.Content.ReadAsStringAsync().Result;
                    LeaderboardResponse response = JsonConvert.DeserializeObject<LeaderboardResponse>(str);
                    vxDebug.LogNet(new { m_serverURL, result.StatusCode, response.IsNewHightScore, response.msg }, "AddNewLeaderboardStatAsync");
                    callback?.Invoke(response); ;
                }
                else
                {
                    vxConsole.WriteError($"Error Logging In. Error Code {result.StatusCode}");
                }
            }
        }
    }
}
