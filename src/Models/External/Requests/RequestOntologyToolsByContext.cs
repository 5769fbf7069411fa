/*
 * Request body that lists the context keys used to look up ontology tools.
 */
using System.Collections.Generic;
using UMKBCoreAPI.Interfaces;

namespace OntologyUmkb.Models.External.Requests
{
    public class RequestOntologyToolsByContext
    {
        public ICollection<ILibId> Contexts { get; set; }
    }
}
