/*
 * Response holding an alert and a read-only list of the external ontology tools it returns.
 */
using System.Collections.Generic;
using OntologyUmkb.Models.External.OntologyTools;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models.Api.Responses;

namespace OntologyUmkb.Models.External.Responses
{
    public class ResponseOntologyTools
    {
        public Alert Alert { get; set; }

        public IReadOnlyList<OntologyTool> Result { get; set; }
    }
}
