/*
 * Extends IAdelClient with the ADEL advert operations and a server test. Every operation except
 * GetFilesFromAdvert comes in two forms: an Xml form taking a COM IStream and a Str form taking a
 * string, so a host can pass either a stream or plain text. The asynchronous calls
 * (ParametryKampaneAsyc, DownloadAdvertAsync) return a string straight away. The PickupMessage
 * pair takes a uuid string to collect an asynchronous result. DownloadAdvertWin is the synchronous
 * download, reporting through a bool and an output parameter.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace valvivex.lib.ADEL
{
    /// <summary>
    /// If this interface is exposed to COM, its member order fixes the vtable slots that
    /// early-bound clients call through. New members therefore belong at the end, and existing ones
    /// must not be reordered or removed.
    /// </summary>
    [Description("Rozšiřující Interface pro práci s ADEL (AdelComStarter). První modifikace.")]
    public interface IAdelClient_v1 : IAdelClient, IAdel
    {
        /// <summary>
        /// Typed as object, so callers must cast it to the implementation's type, and nothing
        /// checks that cast at compile time.
        /// </summary>
        [Description("Objekt uchovávající třídu pro komunikaci přes IObservable<string>")]
        object Monitor { get; }

        [Description("Odeslání informací o kliknutí na reklamu.")]
        bool SendInformaceOKliknutiXml([MarshalAs(UnmanagedType.Interface), In] System.Runtime.InteropServices.ComTypes.IStream inputStream);

        /// <summary>
        /// Every Str form marshals its strings as LPStr, which is ANSI and null-terminated, so on
        /// the COM path text outside the system code page can be altered.
        /// </summary>
        [Description("Odeslání informací o kliknutí na reklamu.")]
        bool SendInformaceOKliknutiStr([MarshalAs(UnmanagedType.LPStr), In] string inputStream);

        /// <summary>
        /// PickupMessageXml writes its result into a stream the caller supplies, while
        /// PickupMessageStr hands back a new string through its out parameter.
        /// </summary>
        [Description("Metoda pro potvrzení přijetí asychroního výsledku volání.")]
        bool PickupMessageXml([MarshalAs(UnmanagedType.LPStr), In] string uuid, [MarshalAs(UnmanagedType.Interface), In, Out]System.Runtime.InteropServices.ComTypes.IStream outputMessage);

        [Description("Metoda pro potvrzení přijetí asychroního výsledku volání.")]
        bool PickupMessageStr([MarshalAs(UnmanagedType.LPStr), In] string uuid, [MarshalAs(UnmanagedType.LPStr), Out] out string outputMessage);

        [Description("Asychronní volání pro získání parametrů kampaně.")]
        [return: MarshalAs(UnmanagedType.LPStr)]
        string ParametryKampaneAsycXml([MarshalAs(UnmanagedType.Interface), In] System.Runtime.InteropServices.ComTypes.IStream inputStream);

        [Description("Asychronní volání pro získání parametrů kampaně.")]
        [return: MarshalAs(UnmanagedType.LPStr)]
        string ParametryKampaneAsycStr([MarshalAs(UnmanagedType.LPStr), In] string inputStream);

        [Description("Zavolá testovací webapi serveru ADEL.")]
        bool TestServiceXml([MarshalAs(UnmanagedType.Interface), In] System.Runtime.InteropServices.ComTypes.IStream inputStream,
                            [MarshalAs(UnmanagedType.Interface), Out] System.Runtime.InteropServices.ComTypes.IStream outputStream);

        [Description("Zavolá testovací webapi serveru ADEL.")]
        bool TestServiceStr([MarshalAs(UnmanagedType.LPStr), In] string inputStream,
                            [MarshalAs(UnmanagedType.LPStr), Out] out string outputStream);

        [Description("Zjištění aktuální verze reklamy.")]
        string AdvertVersionXml([MarshalAs(UnmanagedType.Interface), In] System.Runtime.InteropServices.ComTypes.IStream inputStream);
        [return: MarshalAs(UnmanagedType.LPStr)]
        string AdvertVersionStr([MarshalAs(UnmanagedType.LPStr), In] string inputStream);

        [Description("Stažení aktuální verze reklamy do určeného adresáře.")]
        string DownloadAdvertAsyncXml([MarshalAs(UnmanagedType.Interface), In] System.Runtime.InteropServices.ComTypes.IStream inputStream);

        [Description("Stažení aktuální verze reklamy do určeného adresáře.")]
        string DownloadAdvertAsyncStr([MarshalAs(UnmanagedType.LPStr), In] string inputStream);

        /// <summary>
        /// Blocks the caller until the download ends, then returns a bool together with output
        /// data, written into a caller-supplied stream here or returned through an out string in
        /// the Str form.
        /// </summary>
        [Description("Synchronní stažení aktuální verze reklamy do určeného adresáře s Wait Formulářem.")]
        bool DownloadAdvertWinXml([MarshalAs(UnmanagedType.Interface), In] System.Runtime.InteropServices.ComTypes.IStream inputStream,
                                  [MarshalAs(UnmanagedType.Interface), In, Out] System.Runtime.InteropServices.ComTypes.IStream outputData);

        [Description("Synchronní stažení aktuální verze reklamy do určeného adresáře s Wait Formulářem.")]
        bool DownloadAdvertWinStr([MarshalAs(UnmanagedType.LPStr), In] string inputStream,
                                  [MarshalAs(UnmanagedType.LPStr), Out] out string outputData);


        /// <summary>
        /// fileMask is optional and defaults to null. C# compiles that default into each call site,
        /// so changing it affects only callers rebuilt afterwards.
        /// </summary>
        [Description("Vytažení souborů z advert.db3 na disk")]
        string GetFilesFromAdvert(string pathToAdvertDb, string sourceName, string fileMask = null);

        [Description("Vrátí identifikátor úvodní obrazovky")]
        string GetIntroScreenXml([MarshalAs(UnmanagedType.Interface), In] System.Runtime.InteropServices.ComTypes.IStream inputStream);

        [Description("Vrátí identifikátor úvodní obrazovky")]
        string GetIntroScreenStr([MarshalAs(UnmanagedType.LPStr), In] string inputStream);

        [Description("Vrací true/false jestli pro dané sapId se má použít ADEL Online")]
        bool GetEnabledStr([MarshalAs(UnmanagedType.LPStr), In] string inputStream, bool defaultValue);

        [Description("Vrací true/false jestli pro dané sapId se má použít ADEL Online")]
        bool GetEnabledXml([MarshalAs(UnmanagedType.Interface), In] System.Runtime.InteropServices.ComTypes.IStream inputStream, bool defaultValue);
    }
}
