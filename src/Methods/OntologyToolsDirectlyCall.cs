/*
 * Implements IOntologyTools by creating a new OntologyToolsCached on every call, with its own
 * cache manager built from the stored API interface, and returning that instance's answer
 * unchanged. Validation and result shape therefore match OntologyToolsCached exactly. Nothing is
 * kept between calls, so even a repeated query creates a new cache.
 */
using OntologyUmkb.Interfaces;
using OntologyUmkb.Models.External.Requests;
using OntologyUmkb.Models.External.Responses;
using UMKBCoreAPI.Interfaces;

namespace OntologyUmkb.Methods
{
    /// <summary>
    /// Answers each query from a cache built anew from the API for that request, so every answer
    /// reflects the API's current data.
    /// </summary>
    public class OntologyToolsDirectlyCall : IOntologyTools
    {
        /// <summary>
        /// The only state; every call passes it into a new OntologyToolsCached.
        /// </summary>
        IUmkbApiInterface _umkbApiInterface;
        public OntologyToolsDirectlyCall(IUmkbApiInterface umkbApiInterface)
        {
            _umkbApiInterface = umkbApiInterface;
        }

        public ResponseOntologyTools GetOntologyToolsById(RequestOntologyToolsById request)
        {
            // The temporary instance and its cache are dropped once this call returns.
            return new OntologyToolsCached(_umkbApiInterface).GetOntologyToolsById(request);
        }

        public ResponseOntologyTools GetOntologyToolsByLibId(RequestOntologyToolsByLibId request)
        {
            return new OntologyToolsCached(_umkbApiInterface).GetOntologyToolsByLibId(request);
        }

        public ResponseOntologyToolsByConcept GetOntologyToolsByConcept(RequestOntologyToolsByConcept request)
        {
            return new OntologyToolsCached(_umkbApiInterface).GetOntologyToolsByConcept(request);
        }

        public ResponseOntologyToolsByContext GetOntologyToolsByContext(RequestOntologyToolsByContext request)
        {
            return new OntologyToolsCached(_umkbApiInterface).GetOntologyToolsByContext(request);
        }

        public ResponseOntologyToolsByVariationValueABCD GetOntologyToolsByVariationValueABCD(RequestOntologyToolsByVariationValueABCD request)
        {
            return new OntologyToolsCached(_umkbApiInterface).GetOntologyToolsByVariationValueABCD(request);
        }
    }
}
