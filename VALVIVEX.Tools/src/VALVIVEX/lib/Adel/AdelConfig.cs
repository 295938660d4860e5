/*
 * Declares contracts only: a disposable intro screen pairs a config with per-display data, and a
 * get-enabled request pairs a config with data holding a SAP id.
 */
using System;
using VALVIVEX.Tools.XML;
using altetro;

namespace valvivex.lib.Adel
{
    public interface IAdelIntroScreen : IDisposable
    {
        IAdelConfig Config { get;  set; }
        IAdelIntroScreenData Data { get;  set; }
    }

    public interface IAdelIntroScreenData : IDisposable
    {
        String Ais { get; }
        int? SapId { get; }
        String UserId { get; }
        String SpecialtyCode { get; }
        String PostalCode { get; }
        String AdvertDbFolder { get; }
        /// <summary>
        /// CampaignId and DisplayedForDay are the only settable data members, so implementers must
        /// allow both to change after creation.
        /// </summary>
        String CampaignId { get; set; }
        String DisplayedAt { get;  }
        DateTime? DisplayedForDay { get; set; }
    }

    public interface IAdelGetEnabled
    {
        IAdelConfig config { get; }
        IAdelGetEnabledData data { get; }
    }

    public interface IAdelGetEnabledData
    {
        /// <summary>
        /// Typed as a string here but as a nullable int in IAdelIntroScreenData.
        /// </summary>
        String SapId { get; }
    }

    public interface IAdelConfig : IDisposable
    {
        int ServerId { get; }
        String AisType { get; }
        String AisUrl { get; }
        String ServerName { get; }
        String ServerPort { get; }
        String Token { get; }
    }
}
