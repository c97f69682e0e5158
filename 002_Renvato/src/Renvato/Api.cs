using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Microsoft.FSharp.Core;

namespace Renvato
{
    /// <summary>
    /// An event's properties: one value, written to JSON as {"payload": value}.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class Payload<T>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal T payloadValue;

        public Payload(T payload)
        {
            this.payloadValue = payload;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public T payload { [DebuggerNonUserCode] get { return this.payloadValue; } }
    }

    /// <summary>
    /// The program's client for its results web API. The base address is the setting
    /// RENVATO_API_URL, read on each call; without it a call throws and its caller's error branch
    /// answers.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Api
    {
        [CompilationMapping(SourceConstructFlags.Value)]
        public static string baseAddress
        {
            get
            {
                return Environment.GetEnvironmentVariable("RENVATO_API_URL");
            }
        }

        internal static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// The signed-in account's id token, refreshed when it has expired (a renewed pair is
        /// stored), or null when no account is stored.
        /// </summary>
        internal static string token(FSharpResult<Account, string> account, RenvatoDbContext ctx)
        {
            switch (account.Tag)
            {
                case 1:
                    {
                        return null;
                    }

                default:
                    {
                        var stored = account.ResultValue;
                        var tokens = CognitoHelper.refreshTokensIfNeeded(stored.emailValue, stored.jwtValue, stored.refreshTokenValue, false);
                        if (tokens[0].Length > 0 && !string.Equals(tokens[0], stored.jwtValue))
                        {
                            AccountData.setAccount(tokens[0], tokens[1], ctx);
                        }

                        return tokens[0];
                    }
            }
        }

        /// <summary>
        /// Posts the value as JSON (the FSharpLu compact settings the program's own server uses) and
        /// throws unless the answer is a success.
        /// </summary>
        internal static void post<T>(string path, T value, string jwt)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(baseAddress), path));
            request.Content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(value, Extensions.SerializerSettings), Encoding.UTF8, "application/json");
            if (!string.IsNullOrEmpty(jwt))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", jwt);
            }

            client.Send(request).EnsureSuccessStatusCode();
        }

        /// <summary>
        /// Asks the API to send the address a new sign-in code.
        /// </summary>
        public static void resetPassword(string email)
        {
            post("password/reset", new { email = email }, null);
        }

        /// <summary>
        /// Sends the events held in the store, with the account's token when one is stored.
        /// </summary>
        public static void uploadEvents(FSharpResult<Account, string> account, RenvatoDbContext ctx)
        {
            post("events", State.store.GetState().Events.ToArray(), token(account, ctx));
        }

        /// <summary>
        /// Sends a finished result, with the account's token when one is stored.
        /// </summary>
        public static void submitResult(FSharpResult<Account, string> account, RenvatoDbContext ctx, Result result)
        {
            post("results", result, token(account, ctx));
        }
    }
}
