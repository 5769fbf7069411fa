/*
 * Computes a number for a concept from a ValueABCD. It looks up the concept's variation, then
 * hands it and the optional inserted value to the object's calculateValueFunc and returns that
 * function's status and value.
 */
using OntologyUmkb.Common;
using OntologyUmkb.Models.Enums;
using OntologyUmkb.Models.External.OntologyTools;
using OntologyUmkb.Models.External.Shared;
using UMKBCoreAPI.Interfaces;

namespace OntologyUmkb.Extensions.OntologyTool
{
    public static class ValueABCDExtensions
    {
        public static bool TryGetValue(this ValueABCD obj, ILibId concept, out double? result, double? insertedValue = null)
        {
            result = null;

            if(!obj.ConceptVariations.TryGetValue(concept,out var variation))
            {
                return false;
            }
            if (obj.calculateValueFunc != null)
            {
                var (status, value) = obj.calculateValueFunc(variation, concept,insertedValue);
                result = value;
                return status;
            }
            // Without a calculation function, result stays null and false is returned even though
            // a variation was found.
            return false;
        }

    }
}
