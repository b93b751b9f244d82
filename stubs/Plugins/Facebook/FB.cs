// Stand-in for the Facebook SDK's sign-in (not Facebook's code): there is no Facebook here, so logging in answers
// cancelled, unless a test's own call (SetTestUserForTest) gives it a user; then the Graph API's "/me" answers that
// user's id, names and email. The project's own result interfaces (Facebook/Unity/*.cs) are used, not redefined.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public class AccessToken
    {
        public string TokenString { get; internal set; }
        public string UserId { get; internal set; }
        public DateTime ExpirationTime { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
    }

    /// <summary>The SDK's raw result as it arrives from the platform.</summary>
    public class ResultContainer
    {
    }

    public interface IFacebookCallbackHandler { }
    public interface IFacebookResultHandler { }

    class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public string RawResult { get; set; } = "";
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }
        public IList<object> ResultList { get; set; } = new List<object>();
        public Texture2D Texture { get; set; }
    }

    public static class FB
    {
        class TestUser
        {
            public string id, firstName, lastName, email;
        }

        static TestUser testUser;
        static AccessToken token;

        public static bool IsLoggedIn { get { return token != null; } }

        /// <summary>For tests only: the user the next login signs in as (email may be null).</summary>
        public static void SetTestUserForTest(string id, string firstName, string lastName, string email)
        {
            testUser = new TestUser { id = id, firstName = firstName, lastName = lastName, email = email };
        }

        /// <summary>Forgets the test user and the login (a new run).</summary>
        public static void Reset()
        {
            testUser = null;
            token = null;
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Engine.NextFrame(() =>
            {
                var result = new Result();
                if (testUser == null) result.Cancelled = true;
                else
                {
                    token = new AccessToken { TokenString = Guid.NewGuid().ToString("N"), UserId = testUser.id, ExpirationTime = DateTime.UtcNow.AddHours(1), Permissions = permissions };
                    result.AccessToken = token;
                }
                callback?.Invoke(result);
            });
        }

        /// <summary>The Graph API: "/me" with the fields asked for (?fields=a,b) gives the signed-in user's values.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Engine.NextFrame(() =>
            {
                var result = new Result();
                if (!IsLoggedIn || !query.StartsWith("/me")) result.Error = IsLoggedIn ? "Unsupported query " + query : "Not logged in";
                else
                {
                    var fields = query.Contains("fields=") ? query.Substring(query.IndexOf("fields=") + 7).Split(',') : new string[0];
                    result.ResultDictionary["id"] = testUser.id;
                    foreach (var field in fields)
                    {
                        if (field == "first_name") result.ResultDictionary[field] = testUser.firstName;
                        else if (field == "last_name") result.ResultDictionary[field] = testUser.lastName;
                        else if (field == "email" && testUser.email != null) result.ResultDictionary[field] = testUser.email;
                    }
                }
                callback?.Invoke(result);
            });
        }
    }
}
