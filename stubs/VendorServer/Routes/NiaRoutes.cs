// Stand-in for the vendor's server: the national identity (NIA) gateway that valvivex.nia calls under
// /sukl/nia/ (login/<uuid>/osoba/<id>, stav/<uuid>, token/<uuid>, refresh/<uuid>, logout, status).
// A login answers the address of the sign-in service (setting "nia", the stand-in stubs/NiaSignIn);
// the browser signs in there and comes back to navrat/<uuid> with the token that service issued.
// The logins are kept in memory, one per UUID.
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json.Linq;

namespace VendorServer.Routes
{
    public class NiaRoutes : IRoutes
    {
        /// <summary>How long a login may wait for the sign-in before it expires (stavID 7).</summary>
        private static readonly TimeSpan SignInTime = TimeSpan.FromMinutes(5);

        private class Login
        {
            public string Osoba;
            public DateTime Started = DateTime.Now;
            public JObject Token;
            public bool LoggedOut;
        }

        private static readonly Dictionary<string, Login> Logins = new Dictionary<string, Login>(StringComparer.OrdinalIgnoreCase);

        public string Prefix => "/sukl/nia/";

        public bool Handle(HttpListenerContext context, string rest)
        {
            var part = rest.Split('/');
            lock (Logins)
            {
                if (part.Length == 4 && part[0] == "login" && part[2] == "osoba")
                    StartLogin(context, part[1], part[3]);
                else if (part.Length == 2 && part[0] == "navrat")
                    SignedIn(context, part[1]);
                else if (part.Length == 2 && part[0] == "stav")
                    State(context, part[1]);
                else if (part.Length == 2 && part[0] == "token")
                    Token(context, part[1]);
                else if (part.Length == 2 && part[0] == "refresh")
                    Refresh(context, part[1]);
                else if (rest == "logout")
                    Logout(context);
                else if (rest == "status")
                    Http.ReplyJson(context, 200, new JObject { ["status"] = "OK", ["cas"] = DateTime.UtcNow.ToString("r") });
                else
                    return false;
            }
            return true;
        }

        private static void Error(HttpListenerContext context, int status, string code, string text)
        {
            Http.ReplyJson(context, status, new JObject { ["kodChyby"] = code, ["popisChyby"] = text });
        }

        /// <summary>A new UUID starts a login of the person; the answer is the sign-in address.</summary>
        private static void StartLogin(HttpListenerContext context, string uuid, string osoba)
        {
            if (Logins.ContainsKey(uuid))
            {
                Error(context, 400, "DUPLICITNI_UUID", "Duplicitní UUID volání.");
                return;
            }
            if (string.IsNullOrWhiteSpace(osoba))
            {
                Error(context, 404, "OSOBA", "Osoba neexistuje v Externích identitách.");
                return;
            }
            Logins[uuid] = new Login { Osoba = osoba };
            var back = string.Format("https://127.0.0.1:{0}{1}navrat/{2}", Program.Port, "/sukl/nia/", uuid);
            var signIn = string.Format("{0}/prihlaseni?uuid={1}&osoba={2}&navrat={3}", Program.Setting("nia", "http://127.0.0.1:12351").TrimEnd('/'),
                uuid, Uri.EscapeDataString(osoba), Uri.EscapeDataString(back));
            Http.Reply(context, 200, signIn);
        }

        /// <summary>The sign-in service sends the browser back here with the token it issued.</summary>
        private static void SignedIn(HttpListenerContext context, string uuid)
        {
            var query = context.Request.QueryString;
            if (!Logins.TryGetValue(uuid, out var login) || string.IsNullOrEmpty(query["token"]))
            {
                Http.Reply(context, 400, "<html><body>Neplatné přihlášení.</body></html>", "text/html; charset=utf-8");
                return;
            }
            login.Token = new JObject
            {
                ["token"] = query["token"],
                ["platOd"] = query["platOd"],
                ["platDo"] = query["platDo"],
                ["stahovaniOd"] = query["stahovaniOd"],
                ["stahovaniDo"] = query["stahovaniDo"],
            };
            Http.Reply(context, 200, "<html><body>Přihlášení proběhlo úspěšně, okno můžete zavřít.</body></html>", "text/html; charset=utf-8");
        }

        /// <summary>stavID 1 waiting, 3 signed in, 7 the sign-in time ran out.</summary>
        private static void State(HttpListenerContext context, string uuid)
        {
            if (!Logins.TryGetValue(uuid, out var login))
            {
                Error(context, 404, "UUID", "Neznámé UUID volání.");
                return;
            }
            if (login.Token != null)
                Http.ReplyJson(context, 200, new JObject { ["stavID"] = 3 });
            else if (DateTime.Now - login.Started > SignInTime)
                Http.ReplyJson(context, 200, new JObject { ["stavID"] = 7, ["popisChyby"] = "Vypršel čas na přihlášení." });
            else
                Http.ReplyJson(context, 200, new JObject { ["stavID"] = 1 });
        }

        private static void Token(HttpListenerContext context, string uuid)
        {
            if (!Logins.TryGetValue(uuid, out var login) || login.Token == null || login.LoggedOut)
            {
                Error(context, 401, "TOKEN", "Token nebyl vydán.");
                return;
            }
            Http.ReplyJson(context, 200, login.Token);
        }

        /// <summary>The token the client sends (X-VALVIVEX-TOKEN, else the bearer authorisation).</summary>
        private static string SentToken(HttpListenerContext context)
        {
            var token = context.Request.Headers["X-VALVIVEX-TOKEN"];
            if (!string.IsNullOrEmpty(token))
                return token;
            foreach (var value in (context.Request.Headers["Authorization"] ?? "").Split(','))
                if (value.Trim().StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                    return value.Trim().Substring("Bearer ".Length);
            return null;
        }

        /// <summary>A valid token of that login is prolonged by an hour.</summary>
        private static void Refresh(HttpListenerContext context, string uuid)
        {
            if (!Logins.TryGetValue(uuid, out var login) || login.Token == null || login.LoggedOut || (string)login.Token["token"] != SentToken(context))
            {
                Error(context, 401, "TOKEN", "Neplatné UUID volání nebo token ještě nebyl vydán, token expiroval.");
                return;
            }
            login.Token["platDo"] = DateTime.UtcNow.AddHours(1).ToString("r");
            Http.ReplyJson(context, 200, login.Token);
        }

        /// <summary>Ends the login whose token the client sends.</summary>
        private static void Logout(HttpListenerContext context)
        {
            var token = SentToken(context);
            foreach (var login in Logins.Values)
            {
                if (login.Token != null && !login.LoggedOut && (string)login.Token["token"] == token)
                {
                    login.LoggedOut = true;
                    Http.ReplyJson(context, 200, new JObject { ["stav"] = "odhlaseno" });
                    return;
                }
            }
            Error(context, 400, "TOKEN", "Token není platný.");
        }
    }
}
