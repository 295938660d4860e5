/*
 * Lists the two transfer schemes, HTTP and HTTPS, whose default underlying values are 0 and 1; the
 * enum is hidden from COM.
 */
using valvivex.bradelix.HttpSender;
using valvivex.bradelix.logger;
using valvivex.lib;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.bradelix.Common.ServerClient.Sender
{
    [ComVisible(false)]
    enum TransferProtokol
    {
        HTTP,
        HTTPS
    }
}
