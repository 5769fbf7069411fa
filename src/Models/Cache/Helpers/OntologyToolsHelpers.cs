/*
 * Turns a cached decorator tool into the external OntologyTool. For the left levels, right levels
 * and right concepts it keeps only those edges whose cached record has ValueA equal to 1. Access
 * contexts are copied without filtering. Each of the four value groups goes through
 * ConvertToValueABCD, which regroups the cached variations by their numeric key.
 */
using System.Collections.Generic;
using System.Linq;
using OntologyUmkb.Models.External.OntologyTools;
using UMKBCoreAPI.Interfaces;
using OntologyTool = OntologyUmkb.Models.Cache.Decorators.OntologyTool;

namespace OntologyUmkb.Models.Cache.Helpers
{
    internal static class OntologyToolsHelpers
    {
        internal static External.OntologyTools.OntologyTool ConvertToOntologyTool(OntologyTool obj)
        {
            var rightPointLevels = new List<uint>();
            var leftPointLevels = new List<uint>();
            var rightPointConcepts = new List<ILibId>();
            var accessContexts = new List<ILibId>();

            // A lifted comparison on a double? is false for null, so an edge whose ValueA is null
            // is dropped just like one holding any value other than 1.
            foreach (KeyValuePair<ILibId, CacheBelon> kv in obj.RightVertexEdges.Where(kv => kv.Value.ValueA == 1))
            {
                // Only the key's Id is kept here, and its Lib is discarded, because the level
                // lists hold plain uint values.
                rightPointLevels.Add(kv.Key.Id);
            }

            foreach (KeyValuePair<ILibId, CacheBelon> kv in obj.LeftVertexEdges.Where(kv => kv.Value.ValueA == 1))
            {
                leftPointLevels.Add(kv.Key.Id);
            }

            foreach (KeyValuePair<ILibId, CacheBelon> kv in obj.RightVertexConceptEdges.Where(kv => kv.Value.ValueA == 1))
            {
                rightPointConcepts.Add(kv.Key);
            }

            foreach (KeyValuePair<ILibId, CacheBelon> kv in obj.AccessContextEdges)
            {
                accessContexts.Add(kv.Key);
            }
            
            // The tool's key is the cached Belon, its beloid comes from Beloid.IdB, and the edge
            // type is only the Id of EdgeTypeEdge.IdB.
            return new External.OntologyTools.OntologyTool(
                obj.Belon, 
                obj.Beloid.IdB,
                obj.BaseSeroids.Keys.ToList(), 
                obj.CrucialSeroids.Keys.ToList(),
                obj.Direction, 
                obj.EdgeTypeEdge.IdB.Id, 
                leftPointLevels, 
                rightPointLevels,
                rightPointConcepts,
                accessContexts,
                ConvertToValueABCD(obj.ValueA),
                ConvertToValueABCD(obj.ValueB),
                ConvertToValueABCD(obj.ValueC),
                ConvertToValueABCD(obj.ValueD)
            );
        }

        /// <summary>
        /// Builds a list for each value key and adds one external variation per concept. That
        /// variation takes its Sort from the cached record, its Concept from the dictionary key,
        /// its Value from the outer key and its Type from the container variation.
        /// </summary>
        internal static External.OntologyTools.ValueABCD ConvertToValueABCD(Container.ValueABCD obj)
        {
            var variations = new Dictionary<double, List<ValueABCDVariation>>();

            foreach (KeyValuePair<double, Container.ValueABCDVariation> valueVariation in obj.ValueVariations)
            {
                // Reuses the list if this value key is already present; otherwise it creates an
                // empty list and stores it under the key.
                if (!variations.TryGetValue(valueVariation.Key, out var list))
                {
                    variations.Add(valueVariation.Key, list = new List<ValueABCDVariation>());
                }

                foreach (KeyValuePair<ILibId,CacheBelon> conceptVariation in valueVariation.Value.Concepts)
                {
                    list.Add(new ValueABCDVariation(conceptVariation.Value.Sort, conceptVariation.Key, valueVariation.Key, valueVariation.Value.Type));
                }
            }

            return new External.OntologyTools.ValueABCD(obj.FormatField, obj.DefaultValue, variations);
        }
    }
}
