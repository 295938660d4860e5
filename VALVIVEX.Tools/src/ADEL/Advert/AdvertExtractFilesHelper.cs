using valvivex.lib.Interfaces;
using VALVIVEX.Tools.ADEL.Advert.Containers;
using VALVIVEX.Tools.ADEL.Advert.DTO;
using VALVIVEX.Tools.ADEL.Core;
using valvivex.lib;

namespace VALVIVEX.Tools.ADEL.Advert
{
    /// <summary>
    /// The constructor itself unpacks "valvivex_introscreen.xml" from the store in the given folder
    /// and disposes the factory straight away.
    /// </summary>
    class AdvertExtractFilesHelper
    {
        public AdvertExtractFilesHelper(string advertDbFolder)
        {
            using (var advert = new AdvertFactory(advertDbFolder))
            {
                advert.ExtractFiles("valvivex_introscreen.xml");
            }
        }
    }
}
