/*
 * Request body that lists the library levels whose ontology tools are wanted.
 */
using System.Collections.Generic;
using OntologyUmkb.Models.External.Shared;

namespace OntologyUmkb.Models.External.Requests
{
    public class RequestOntologyToolsByConcept
    {
        public ICollection<LibLevel> LibLevels { get; set; }
    }
}
