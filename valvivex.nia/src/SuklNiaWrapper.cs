/*
 * Runs the NIA login, logout, refresh and status calls through Sender and SuklNiaTenant, each
 * returning true or false. Each call first replaces xmlOutput with a fresh "<result />" document
 * and writes its outcome there. Login registers a new UUID with the server and gets back a URL. A
 * WaitForm dialog then finishes the login, and the token and its validity dates are copied out.
 * Non-200 statuses become Czech error text plus a statusCode element. Logout, Reload and Status
 * log exceptions and return false, while Login has no catch of its own.
 */
using valvivex.nia.extended;
using System;
using System.Runtime.InteropServices;
using valvivex.nia.logger;
using Newtonsoft.Json.Linq;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Xml;

namespace valvivex.nia
{
    internal class SuklNiaWrapper : IDisposable
    {
        /// <summary>
        /// The same object the caller passed in; every call builds its request from it.
        /// </summary>
        private Xml xmlUser { get; set; }
        /// <summary>
        /// Taken from the input's UUID element, which must parse as a Guid or the constructor
        /// throws; each Login replaces it.
        /// </summary>
        public Guid UUID { get; set; }
        /// <summary>
        /// Holds only the result of the latest call.
        /// </summary>
        public Xml xmlOutput { get; private set; }
        public SuklNiaWrapper(Xml xmlUser)
        {
            Logger.Method();
            this.xmlUser = xmlUser;

            if (xmlUser.SelectSingleNode("UUID") != null)
            {
                UUID = new Guid(xmlUser.SelectSingleValue("UUID"));
            }
        }

        public void Dispose()
        {
            // Empties the caller's own document, since xmlUser is the object that was passed in.
            xmlUser?.RemoveAll();
            Logger.Result();
        }

        public Boolean Login()
        {
            Logger.Method();

            // A new UUID for each attempt; the server answers 400 to a UUID it has already seen.
            UUID = Guid.NewGuid();
            xmlOutput = new Xml("<result />");

            Sender sender = new Sender();
            using (SuklNiaTenant request = new SuklNiaTenant(xmlUser))
            {
                // E.g. IDLekare 12345 gives "login/<uuid>/osoba/12345?redirect=false".
                request.ApiMethod = String.Format("login/{0}/osoba/{1}?redirect=false", UUID, xmlUser.SelectSingleValue("IDLekare"));
                request.RequestMethod = RequestMethod.GET;
                sender.Send(request);
            }

            if (sender.Response.StatusCode != 200)
            {
                String error;
                switch (sender.Response.StatusCode)
                {
                    case 400:
                        error = "Duplicitní UUID volání.";
                        break;
                    case 403:
                        error = "Neplatné oprávnění osoby nebo pracoviště, případně nebyl použit platný elektronický certifikát SÚKL (SSL).";
                        break;
                    case 404:
                        error = "Osoba neexistuje v Externích identitách nebo není ztotožněna.";
                        break;
                    default:
                        error = String.Format("Neočekávaná chyba {0}.", sender.Response.StatusCode);
                        break;
                }

                xmlOutput.InsertChild("error", error);
                xmlOutput.InsertChild("statusCode", sender.Response.StatusCode);
                Logger.Exception(new Exception(error), false);
                return false;
            }

            var loginDlg = new WaitForm(xmlUser);
            // On 200 the response body is the URL that WaitForm opens.
            String url = sender.Response.Message;
            // When Login fails, this message and LastErrorMessage below are both added, so the
            // output holds two error elements.
            if (loginDlg.Login(UUID, url))
            {
                // Any dialog result other than OK falls through to the error below.
                if (loginDlg.ShowDialog() == DialogResult.OK)
                {
                    // An OK dialog without a token still counts as a failed login.
                    if (loginDlg.Token == null)
                    {
                        xmlOutput.InsertChild("error", loginDlg.LastErrorMessage);
                        Logger.Exception(new Exception(loginDlg.LastErrorMessage), false);
                        return false;
                    }
                    xmlOutput.InsertChild("UUID", this.UUID);
                    xmlOutput.InsertChild("Token", loginDlg.Token.Token);
                    xmlOutput.InsertChild("PlatiOd", loginDlg.Token.PlatneOd);
                    xmlOutput.InsertChild("PlatiDo", loginDlg.Token.PlatneDo);
                    xmlOutput.InsertChild("StahovaniDo", loginDlg.Token?.StahovaniDo);
                    Logger.Result();
                    return true;
                }
            }
            else
            {
                xmlOutput.InsertChild("error", "Nepodařilo se inicializovat VALVIVEX Browser.");
            }
            xmlOutput.InsertChild("error", loginDlg.LastErrorMessage);
            Logger.Exception(new Exception(loginDlg.LastErrorMessage), false);
            return false;
        }

        public Boolean Logout()
        {
            Logger.Method();

            xmlOutput = new Xml("<result />");
            try
            {
                SuklNiaTenant request = new SuklNiaTenant(xmlUser);
                request.ApiMethod = "logout";
                request.RequestMethod = RequestMethod.GET;
                Sender sender = new Sender();
                sender.Send(request);
                SenderResponse response = sender.Response;
                if (response.StatusCode != 200)
                {
                    String error = null, innerError = null;
                    switch (sender.Response.StatusCode)
                    {
                        case 400:
                        case 403:
                            // For 400 and 403 the JSON body's popisChyby and kodChyby are used;
                            // without a parsed result a fixed message stands in.
                            var apiResponse = APIResponse.FromJson(response.Message);
                            error = apiResponse?.popisChyby ?? "Nevalidní data na vstupu.";
                            innerError = apiResponse?.kodChyby;
                            break;
                        default:
                            error = String.Format("Neočekávaná chyba {0}.", sender.Response.StatusCode);
                            break;
                    }
                    xmlOutput.InsertChild("error", error);
                    // kodChyby is written only when it is non-empty.
                    if (!innerError.IsNullOrEmpty())
                        xmlOutput.InsertChild("kodChyby", innerError);
                    xmlOutput.InsertChild("statusCode", sender.Response.StatusCode);
                    Logger.Exception(new Exception(error), false);

                    return false;
                }
                else
                {
                    // Success is marked in the output only here; Reload leaves its result empty on
                    // success.
                    xmlOutput.InsertChild("status", "logout");
                }

            }
            catch (Exception e)
            {
                Logger.Exception(e, true);
                return false;
            }

            Logger.Result();
            return true;
        }

        public Boolean Reload()
        {
            Logger.Method();

            xmlOutput = new Xml("<result />");
            try
            {
                SuklNiaTenant request = new SuklNiaTenant(xmlUser);
                // Uses the UUID from the input document or from the last Login.
                request.ApiMethod = String.Format("refresh/{0}", UUID);
                request.RequestMethod = RequestMethod.GET;
                Sender sender = new Sender();
                sender.Send(request);
                SenderResponse response = sender.Response;

                if (response.StatusCode != 200)
                {
                    String error;
                    switch (sender.Response.StatusCode)
                    {

                        case 400:
                            error = APIResponse.FromJson(response.Message)?.popisChyby ?? "Vzdálený server vrátil chybu: (400) Chybný požadavek";
                            break;
                        case 401:
                            error = "Neplatné UUID volání nebo token ještě nebyl vydán, token expiroval.";
                            break;
                        case 403:
                            // A 403 body must be JSON with Result.innerMessage; a body that is not
                            // JSON throws and is handled by the catch below, so no statusCode
                            // element is written.
                            JObject jObject = JObject.Parse(response.Message);
                            JToken result = jObject["Result"];
                            error = result?.SelectToken("innerMessage").ToString() ?? response.Message;
                            break;
                        default:
                            error = String.Format("Neočekávaná chyba {0}.", sender.Response.StatusCode);
                            break;
                    }

                    xmlOutput.InsertChild("error", error);
                    xmlOutput.InsertChild("statusCode", sender.Response.StatusCode);
                    Logger.Exception(new Exception(error), false);
                    return false;
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, true);
                return false;
            }
            Logger.Result();
            return true;
        }
        public Boolean Status()
        {
            Logger.Method();

            xmlOutput = new Xml("<result />");
            try
            {
                SuklNiaTenant request = new SuklNiaTenant(xmlUser);
                request.ApiMethod = "status";
                request.RequestMethod = RequestMethod.GET;
                Sender sender = new Sender();
                sender.Send(request);
                SenderResponse response = sender.Response;
                if (response.StatusCode != 200)
                {
                    String error;
                    switch (sender.Response.StatusCode)
                    {
                        case 400:
                            error = APIResponse.FromJson(response.Message)?.popisChyby ?? "Nevalidní data na vstupu";
                            break;
                        case 403:
                            JObject jObject = JObject.Parse(response.Message);
                            var result = jObject["Result"];
                            error = result?.SelectToken("innerMessage").ToString() ?? response.Message;
                            break;
                        case 500:
                            error = "Bad Gateway";
                            break;
                        case 502:
                            error = "Gateway Timeout";
                            break;
                        default:
                            error = String.Format("Neočekávaná chyba {0}.", sender.Response.StatusCode);
                            break;
                    }

                    xmlOutput.InsertChild("error", error);
                    xmlOutput.InsertChild("statusCode", sender.Response.StatusCode);
                    Logger.Exception(new Exception(error), false);
                    return false;
                }

                // A 200 reply with no body is treated as a failure through the catch below.
                if (response.Message.IsNullOrEmpty()) throw new Exception("Token je prázdný.");

                if (response.Message.StartsWith("{") || response.Message.StartsWith("[") && (response.Message.EndsWith("}") || response.Message.EndsWith("]")))
                {

                    JObject jObject = JObject.Parse(response.Message);
                    // The JSON fields "status" and "cas" are copied as status and timestamp.
                    xmlOutput.InsertChild("status", (String)jObject["status"]);
                    xmlOutput.InsertChild("timestamp", (String)jObject["cas"]);
                }
                else
                {
                    // A body that does not look like JSON is returned under exception and inner.
                    xmlOutput.InsertChild("exception", "Odpověď neobsahuje validní json řetězec.");
                    xmlOutput.InsertChild("inner", response.Message);
                    Logger.Exception(new Exception("Odpověd neobsahuje validní json řetězec.", new Exception(response.Message)), false);
                    return false;
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, true);
                return false;
            }

            Logger.Result();
            return true;
        }
    }
}
