/*
 * Hides a two-string contract, Kod and Id, from COM.
 */
namespace valvivex.lib.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IFhirConvertMetadataZadanka
    {
        string Kod { get; set; }
        string Id { get; set; }
    }
}
