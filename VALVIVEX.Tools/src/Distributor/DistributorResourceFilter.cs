/*
 * A filter passed to version listing that turns only the fields the caller set into a JSON object
 * for the request.
 */
namespace VALVIVEX.Tools.Distributor
{
    using VALVIVEX.Tools.Helpers;
    using valvivex.lib.Distributor;
    using Newtonsoft.Json.Linq;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class DistributorResourceFilter : IDistributorListOfVersionParam
    {
        /// <summary>
        /// Kód produktu
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Verze, od které se mají vracet výsledky
        /// </summary>
        public string FromVersion { get; set; }

        /// <summary>
        /// Zohlednit historii údržby
        /// </summary>
        public bool? History { get; set; }

        /// <summary>
        /// Zohlednit značení diff
        /// </summary>
        public bool? Diff { get; set; }

        /// <summary>
        /// Nothing to release; the filter holds only strings and nullable flags.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Unset fields are left out entirely, and FromVersion is sent under the key "version". For
        /// example, History = false with Diff left null adds "history": false and no "diff" key.
        /// </summary>
        public JObject ToJsonToken()
        {
            JObject _block = new JObject();

            if (Code.IsNotNullOrEmpty())
                _block.Add(new JProperty("code", Code));

            if (FromVersion.IsNotNullOrEmpty())
                _block.Add(new JProperty("version", FromVersion));

            if (History.HasValue)
                _block.Add(new JProperty("history", History.Value));

            if (Diff.HasValue)
                _block.Add(new JProperty("diff", Diff.Value));

            return _block;
        }
    }
}
