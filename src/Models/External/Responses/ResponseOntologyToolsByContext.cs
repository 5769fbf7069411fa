/*
 * Response holding an alert and, for each context key, a list of the tool keys that match it.
 */
using System.Collections.Generic;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models.Api.Responses;

namespace OntologyUmkb.Models.External.Responses
{
    public class ResponseOntologyToolsByContext
    {
        public Alert Alert { get; set; }

        public Dictionary<ILibId, List<ILibId>> Result { get; set; }
    }
}
