/*
 * Request body that selects ontology tools by a set of plain numeric ids.
 */
using System.Collections.Generic;

namespace OntologyUmkb.Models.External.Requests
{
    public class RequestOntologyToolsById
    {
        public HashSet<uint> OntologyToolIds { get; set; }
    }
}
