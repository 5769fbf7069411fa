/*
 * Response holding an alert and, for each concept ABCD type variation, a list of the tool keys
 * that match it.
 */
using System.Collections.Generic;
using OntologyUmkb.Models.External.Shared;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models.Api.Responses;

namespace OntologyUmkb.Models.External.Responses
{
    public class ResponseOntologyToolsByVariationValueABCD
    {
        public Alert Alert { get; set; }

        public Dictionary<ConceptABCDTypeVariation, List<ILibId>> Result { get; set; }
    }
}
