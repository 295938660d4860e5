/*
 * Pairs an intro-screen config with its data; both start as default objects and are disposed
 * together.
 */
using valvivex.lib.Adel;
using System;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ADEL.Advert.DTO
{
    [Serializable()]
    [ComVisible(false)]
    public class AdelIntroScreen : IAdelIntroScreen, IDisposable
    {
        public void Dispose()
        {
            // Either part may have been set to null.
            this.Config?.Dispose();
            this.Data?.Dispose();
        }

        /// <summary>
        /// IntroScreenContainer.FromString overwrites both defaults, and writes null when the XML
        /// lacks the matching node.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("data")]
        public IAdelIntroScreenData Data
        {
            get;
            set;
        } = new IntroScreenData();

        [Newtonsoft.Json.JsonProperty("config")]
        public IAdelConfig Config
        {
            get;
            set;
        } = new AdelConfig();
    }
}
