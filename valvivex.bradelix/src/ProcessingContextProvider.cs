/*
 * Holds a contract configuration given at construction and exposes it through the
 * document-processing-context interface.
 */
using valvivex.bradelix.Interfaces;
using Newtonsoft.Json;

using Newtonsoft.Json.Serialization;

namespace valvivex.bradelix {
    internal class ProcessingContextProvider : valvivex.bradelix.DTO.IDokumentProcessingContext {
        public IContractConfig config { get; }

        public ProcessingContextProvider(IContractConfig config) {
            this.config = config;
        }
    }
}
