/*
 * Holds one of a tool's four values: a display format, an optional default, and variations grouped
 * by their numeric value. The constructor also indexes every variation by its concept. Based on
 * the format, it picks calculateValueFunc, which returns either the variation's value, the
 * concept's long ID, or the value the caller passed in. ValueABCDVariation is the record stored
 * for each concept.
 */
using System;
using System.Collections.Generic;
using OntologyUmkb.Common;
using OntologyUmkb.Models.Enums;
using UMKBCoreAPI.Common;
using UMKBCoreAPI.Interfaces;

namespace OntologyUmkb.Models.External.OntologyTools
{
    public class ValueABCD
    {
        private readonly FormatField formatField;

        public FormatField FormatField => formatField;


        private readonly double? defaultValue;

        public double? DefaultValue => defaultValue;


        private readonly Dictionary<ILibId, ValueABCDVariation> conceptVariations;

        public Dictionary<ILibId, ValueABCDVariation> ConceptVariations => conceptVariations;


        private readonly Dictionary<double, List<ValueABCDVariation>> variations;

        public Dictionary<double, List<ValueABCDVariation>> Variations => variations;

        /// <summary>
        /// Takes a variation, a concept and an inserted value. It returns whether the format was
        /// recognised, together with the resulting value.
        /// </summary>
        internal readonly Func<ValueABCDVariation, ILibId, double?, (bool isCorrectData, double? value)> calculateValueFunc;

        public ValueABCD(FormatField formatField, double? defaultValue,
            Dictionary<double, List<ValueABCDVariation>> variations)
        {
            this.formatField = formatField;
            this.defaultValue = defaultValue;
            this.variations = variations;

            // The index uses a comparer for ILibId keys. Dictionary.Add throws if the same concept
            // appears under two variations, even under different value keys, so each concept may
            // occur only once.
            conceptVariations = new Dictionary<ILibId, ValueABCDVariation>(Consts.ILibIdEqualityComparer);
            foreach (KeyValuePair<double, List<ValueABCDVariation>> keyValuePair in variations)
            {
                foreach (ValueABCDVariation valueABCDVariation in keyValuePair.Value)
                {
                    conceptVariations.Add(valueABCDVariation.Concept, valueABCDVariation);
                }
            }
            
            // The choice is made once per instance, so callers never switch on the format
            // themselves.
            switch (formatField)
            {
                case FormatField.RangeValue:
                    calculateValueFunc = (variation, concept, insertedValue) => (true, variation.Value);
                    break;
                case FormatField.ValueDot:
                    calculateValueFunc = (variation, concept, insertedValue) => (true, variation.Value);
                    break;
                case FormatField.Percent:
                    calculateValueFunc = (variation, concept, insertedValue) => (true, variation.Value);
                    break;
                case FormatField.Unit:
                    // Unit and Concept formats ignore the variation's value and return the long ID
                    // that Converters builds from the concept's Lib and Id.
                    calculateValueFunc = (variation, concept, insertedValue) => (true, Converters.GetLongID(concept.Lib, concept.Id));
                    break;
                case FormatField.Concept:
                    calculateValueFunc = (variation, concept, insertedValue) => (true, Converters.GetLongID(concept.Lib, concept.Id));
                    break;
                case FormatField.Undefined:
                    // With an Undefined format the caller's inserted value passes straight
                    // through, and it may be null.
                    calculateValueFunc = (variation, concept, insertedValue) => (true, insertedValue);
                    break;
                default:
                    // Any other format reports false with no value.
                    calculateValueFunc = (variation, concept, insertedValue) => (false, null);
                    break;
            }
        }
    }

    public sealed class ValueABCDVariation
    {
        private readonly uint sort;

        public uint Sort => sort;


        private readonly ILibId concept;

        public ILibId Concept => concept;


        private readonly ElementTypeRightPoint type;

        public ElementTypeRightPoint Type => type;


        private readonly double value;

        public double Value => value;

        /// <summary>
        /// The parameter order is sort, concept, value, type, which differs from the field order,
        /// so callers must pass the value third.
        /// </summary>
        public ValueABCDVariation(uint sort, ILibId concept, double value, ElementTypeRightPoint type)
        {
            this.sort = sort;
            this.concept = concept;
            this.value = value;
            this.type = type;
        }
    }
}
