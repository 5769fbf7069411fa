/*
 * Request body that lists concept ABCD type variations used to look up matching ontology tools.
 */
using System.Collections.Generic;
using OntologyUmkb.Models.External.Shared;

namespace OntologyUmkb.Models.External.Requests
{
    public class RequestOntologyToolsByVariationValueABCD
    {
        public ICollection<ConceptABCDTypeVariation> ConceptTypeVariations { get; set; }
    }
}
