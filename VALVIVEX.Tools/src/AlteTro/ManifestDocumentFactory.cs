/*
 * Implements IManifestDocumentFactory by building a ManifestDocument for each archive path.
 */
using altetro;

namespace VALVIVEX.Tools.AlteTro
{
    public class ManifestDocumentFactory : IManifestDocumentFactory
    {
        public IManifestDocument Create(string archivePath) 
            => new ManifestDocument(archivePath);
    }
}
