// Stand-in for the vendor's server on 127.0.0.1:12343 (nginx and its Java application in real life).
using System.Net;

namespace VendorServer
{
    /// <summary>
    /// The routes of one library under one path prefix, e.g. "/clickbox/". The program finds every
    /// class of this assembly that implements it (public, parameterless constructor) and hands it each
    /// request whose path starts with its prefix.
    /// </summary>
    public interface IRoutes
    {
        /// <summary>Path prefix, with leading and trailing slash.</summary>
        string Prefix { get; }

        /// <summary>
        /// Answers the request; rest is the path after the prefix. Returns false when no route fits
        /// (the program answers 404). What the routes keep, they keep in memory or under the data
        /// folder the program gives (Program.DataFolder; Http.ReadBody/Reply/DataPath help).
        /// </summary>
        bool Handle(HttpListenerContext context, string rest);
    }
}
