/*
 * Holds COM-hidden settings for a FHIR conversion: a server id, an attachments switch and the
 * eZadanka part.
 */
using System.Runtime.InteropServices;

namespace valvivex.lib.Interfaces
{
    [ComVisible(false)]
    public interface IFhirConvertMetadata
    {
        int ServerId { get; set; }

        bool IncludeAttachments { get; set; }

        IFhirConvertMetadataZadanka eZadanka { get; set; }
    }
}
