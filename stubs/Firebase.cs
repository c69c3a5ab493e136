// Stand-in for the Firebase Unity SDK: the app, Google sign-in auth, and a small working realtime
// database kept in "FirebaseDatabase.json" in the working directory, so the data outlives the run.
// Every task it returns is already completed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available
    }

    public class FirebaseApp
    {
        internal static readonly FirebaseApp DefaultInstance = new FirebaseApp();

        public string DatabaseUrl { get; internal set; }

        /// <summary>
        /// Always reports Available at once, while the real SDK checks, and on Android may try to
        /// fix, Google Play services first.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        /// <summary>Runs the continuation on the engine's main thread, in the frame after the task ends.</summary>
        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation)
        {
            return task.ContinueWith(continuation, UnityEngine.Engine.MainThread);
        }

        public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation)
        {
            return task.ContinueWith(continuation, UnityEngine.Engine.MainThread);
        }
    }
}

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string url)
        {
            app.DatabaseUrl = url;
        }
    }
}

namespace Firebase.Auth
{
    public class Credential
    {
        internal Credential(string idToken)
        {
            IdToken = idToken;
        }

        internal string IdToken { get; }
    }

    public static class GoogleAuthProvider
    {
        /// <summary>
        /// The access token is ignored here; only the ID token reaches the sign-in check, unlike
        /// Firebase, which takes both.
        /// </summary>
        public static Credential GetCredential(string idToken, string accessToken)
        {
            return new Credential(idToken);
        }
    }

    public class FirebaseUser
    {
        internal FirebaseUser(string userId, string email)
        {
            UserId = userId;
            Email = email;
        }

        public string UserId { get; }
        public string Email { get; }
    }

    public class FirebaseAuth
    {
        public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();

        /// <summary>
        /// Accepts the Play Games stand-in's tokens, "account.hash" with hash the hex SHA-256 of
        /// the account; the user id and email follow from that account. Any other token faults.
        /// </summary>
        public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
        {
            string token = credential == null || credential.IdToken == null ? "" : credential.IdToken;
            int dot = token.LastIndexOf('.');
            string account = dot > 0 ? token.Substring(0, dot) : "";
            string hash = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(account)));
            // The token is checked locally with no call to Firebase Authentication; an account of
            // "alice" needs the token "alice." followed by that account's SHA-256 hex.
            if (account.Length == 0 || token.Substring(dot + 1) != hash)
            {
                return Task.FromException<FirebaseUser>(new ArgumentException("The ID token is not valid."));
            }
            return Task.FromResult(new FirebaseUser(hash.Substring(0, 28), account + "@localhost"));
        }
    }
}

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        public FirebaseApp App
        {
            get { return FirebaseApp.DefaultInstance; }
        }

        public DatabaseReference RootReference { get; } = new DatabaseReference(new string[0]);
    }

    public class DatabaseReference
    {
        private const string StoreFile = "FirebaseDatabase.json";

        private readonly string[] path;

        internal DatabaseReference(string[] path)
        {
            this.path = path;
        }

        public DatabaseReference Child(string pathString)
        {
            var parts = new List<string>(path);
            parts.AddRange(pathString.Split('/', StringSplitOptions.RemoveEmptyEntries));
            return new DatabaseReference(parts.ToArray());
        }

        /// <summary>
        /// Reads and rewrites the whole file before returning an already completed task, where
        /// Firebase sends the write to its server and completes later.
        /// </summary>
        public Task SetRawJsonValueAsync(string json)
        {
            try
            {
                JsonNode value = JsonNode.Parse(json);
                JsonNode root = ReadStore();
                if (path.Length == 0)
                {
                    root = value;
                }
                else
                {
                    if (!(root is JsonObject))
                    {
                        root = new JsonObject();
                    }
                    JsonObject parent = (JsonObject)root;
                    for (int i = 0; i < path.Length - 1; i++)
                    {
                        JsonObject next = parent[path[i]] as JsonObject;
                        if (next == null)
                        {
                            next = new JsonObject();
                            parent[path[i]] = next;
                        }
                        parent = next;
                    }
                    // Setting null removes the value, as in Firebase.
                    parent.Remove(path[path.Length - 1]);
                    if (value != null)
                    {
                        parent[path[path.Length - 1]] = value;
                    }
                }
                string text = root == null ? "null" : root.ToJsonString(new JsonSerializerOptions { WriteIndented = true });
                File.WriteAllText(StoreFile, text);
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }

        /// <summary>
        /// Reads the file on every call, with none of Firebase's offline cache or listeners.
        /// </summary>
        public Task<DataSnapshot> GetValueAsync()
        {
            try
            {
                JsonNode node = ReadStore();
                foreach (string key in path)
                {
                    node = node is JsonObject obj ? obj[key] : null;
                }
                return Task.FromResult(new DataSnapshot(node));
            }
            catch (Exception e)
            {
                return Task.FromException<DataSnapshot>(e);
            }
        }

        // The whole database; null when nothing is stored yet. Throws if the file can't be read.
        private static JsonNode ReadStore()
        {
            if (!File.Exists(StoreFile))
            {
                return null;
            }
            return JsonNode.Parse(File.ReadAllText(StoreFile));
        }
    }

    public class DataSnapshot
    {
        private readonly JsonNode node;

        internal DataSnapshot(JsonNode node)
        {
            this.node = node;
        }

        public bool Exists
        {
            get { return node != null; }
        }

        /// <summary>
        /// The stored value: string, long, double, bool, Dictionary&lt;string, object&gt; or
        /// List&lt;object&gt;; null when nothing is there.
        /// </summary>
        public object Value
        {
            get { return ToValue(node); }
        }

        public DataSnapshot Child(string pathString)
        {
            JsonNode child = node;
            foreach (string key in pathString.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                child = child is JsonObject obj ? obj[key] : null;
            }
            return new DataSnapshot(child);
        }

        /// <summary>
        /// Only JSON arrays become lists here; an object keyed 0, 1, 2 stays a dictionary, where
        /// Firebase would give a list.
        /// </summary>
        private static object ToValue(JsonNode n)
        {
            if (n is JsonObject obj)
            {
                var result = new Dictionary<string, object>();
                foreach (KeyValuePair<string, JsonNode> entry in obj)
                {
                    result[entry.Key] = ToValue(entry.Value);
                }
                return result;
            }
            if (n is JsonArray array)
            {
                var result = new List<object>();
                foreach (JsonNode item in array)
                {
                    result.Add(ToValue(item));
                }
                return result;
            }
            if (n is JsonValue value)
            {
                switch (value.GetValueKind())
                {
                    case JsonValueKind.String:
                        return value.GetValue<string>();
                    case JsonValueKind.Number:
                        long whole;
                        if (value.TryGetValue(out whole))
                        {
                            return whole;
                        }
                        return value.GetValue<double>();
                    case JsonValueKind.True:
                        return true;
                    case JsonValueKind.False:
                        return false;
                }
            }
            return null;
        }
    }
}
