/*
 * Response holding an alert and, for each requested library level, a list of the tool keys found.
 */
using System.Collections.Generic;
using OntologyUmkb.Models.External.Shared;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models.Api.Responses;

namespace OntologyUmkb.Models.External.Responses
{
    public class ResponseOntologyToolsByConcept
    {
        public Alert Alert { get; set; }

        public Dictionary<LibLevel, List<ILibId>> Result { get; set; }
    }
}
