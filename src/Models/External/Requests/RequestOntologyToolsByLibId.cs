/*
 * Request body that selects ontology tools by a set of library/id keys.
 */
using System.Collections.Generic;
using UMKBCoreAPI.Interfaces;

namespace OntologyUmkb.Models.External.Requests
{
    public class RequestOntologyToolsByLibId
    {
        public HashSet<ILibId> OntologyToolLibIds { get; set; }
    }
}
