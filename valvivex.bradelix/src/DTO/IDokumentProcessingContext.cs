/*
 * Exposes the contract configuration that document processing reads.
 */
using valvivex.bradelix.Interfaces;

namespace valvivex.bradelix.DTO
{
    interface IDokumentProcessingContext
    {
        IContractConfig config { get; }

    }
}
