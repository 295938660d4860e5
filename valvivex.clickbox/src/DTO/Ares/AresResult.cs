/*
 * Builds its single Zaznam record from the given XML at construction; Zaznam stays read-only.
 */
using valvivex.Tools;

namespace valvivex.clickbox.DTO.Ares
{
    public class AresResult
    {
        public AresResult(Tools.Xml xml)
        {
            Zaznam = new dto.ares.Ares.AresZaznam(xml);
        }

        public dto.ares.Ares.AresZaznam Zaznam { get; private set; }
    }
}
