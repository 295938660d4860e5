// Stand-in for the vendor's server: the ad service ADEL that it passes on under /ncc/ (server id 3
// and -3 of VALVIVEX.Tools). As nginx does, /ncc/adel/… goes on to the ADEL server's /adel/…: the
// ADEL stand-in (stubs/AdelServer, setting adel=, http://127.0.0.1:12347 by default), which keeps
// what it is sent and answers from it.
using System.Net;

namespace VendorServer.Routes
{
    public class AdelRoutes : IRoutes
    {
        public string Prefix => "/ncc/adel/";

        public bool Handle(HttpListenerContext context, string rest)
        {
            Program.Forward(context, Program.Setting("adel", "http://127.0.0.1:12347").TrimEnd('/') + "/adel/" + rest + context.Request.Url.Query);
            return true;
        }
    }
}
