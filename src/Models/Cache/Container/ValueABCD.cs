/*
 * Holds one value field of a cached tool: an optional default, plus the distinct numbers found on
 * edges, each mapped to the concepts whose edges carry it.
 */
using OntologyUmkb.Models.Enums;
using System.Collections.Generic;

namespace OntologyUmkb.Models.Cache.Container
{
    internal class ValueABCD
    {
        internal FormatField FormatField { get; set; }
        internal double? DefaultValue { get; set; }

        internal void TrySetDefaultValue(double? defaultStatus, double? defaultValue)
        {
            // Only a status of exactly 1 sets the default; null or any other status leaves
            // DefaultValue as it was, e.g. (0, 3.5) changes nothing.
            if (defaultStatus.HasValue && defaultStatus.Value == 1)
            {
                DefaultValue = defaultValue;
            }
        }

        internal void TryAddVariation(double? value, CacheBelon edgeBelon, double? type)
        {
            // A null value discards the whole call, including its edge and type.
            if (value.HasValue)
            {
                // Values are grouped by exact double equality, so two edges carrying 1.0 share one
                // variation.
                if (!ValueVariations.TryGetValue(value.Value, out var variation))
                {
                    variation = new ValueABCDVariation()
                    {
                        Value = value.Value,
                    };
                    ValueVariations.Add(value.Value, variation);
                }
                // A second edge with an equal IdB for the same value makes Add throw.
                variation.Concepts.Add(edgeBelon.IdB, edgeBelon);
                if (type != null)
                {
                    // A later non-null type overwrites the stored one, and the number is cast
                    // straight to ElementTypeRightPoint, e.g. 2.0 becomes the enum value 2.
                    variation.Type = (ElementTypeRightPoint)type.Value;
                }
            }
        }

        internal Dictionary<double, ValueABCDVariation> ValueVariations { get; private set; } = new Dictionary<double, ValueABCDVariation>();

    }
    internal class ValueABCDVariation
    {
        internal ElementTypeRightPoint Type { get; set; }

        internal double Value { get; set; }

        internal Dictionary<UMKBCoreAPI.Interfaces.ILibId, CacheBelon> Concepts { get; private set; } = new Dictionary<UMKBCoreAPI.Interfaces.ILibId, CacheBelon>();
    }
}
