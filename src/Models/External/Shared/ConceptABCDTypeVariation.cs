using System;
using OntologyUmkb.Models.Enums;
using UMKBCoreAPI.Interfaces;

namespace OntologyUmkb.Models.External.Shared
{
    /// <summary>
    /// Значение определенного типа АБКД для заданного понятия
    /// </summary>
    public readonly struct ConceptABCDTypeVariation : IEquatable<ConceptABCDTypeVariation>, IComparable<ConceptABCDTypeVariation>
    {
        private readonly ILibId concept;
        private readonly ValueABCDType type;
        /// <summary>Понятие</summary>
        public ILibId Concept => concept;
        /// <summary>Тип</summary>
        public ValueABCDType Type => type;

        /// <summary>
        /// Создание нового объекта, содержащего ссылки на переданные объекты
        /// </summary>
        /// <param name="concept">Понятие</param>
        /// <param name="type">Тип</param>
        public ConceptABCDTypeVariation(ILibId concept, ValueABCDType type)
        {
            this.concept = concept;
            this.type = type;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Hashing the concept's Lib and Id, not the instance, keeps equal values in the same bucket.
            return HashCode.Combine(concept?.Lib, concept?.Id, type);
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            if (obj is ConceptABCDTypeVariation q)
            {
                return Equals(q);
            }
            return false;
        }

        /// <inheritdoc/>
        public bool Equals(ConceptABCDTypeVariation other)
        {
            // Concepts match by Lib and Id, so two distinct objects with equal Lib and Id are the
            // same key; two default values, with null concepts, are equal.
            return Common.Consts.ILibIdEqualityComparer.Equals(concept, other.concept) && type == other.type;
        }

        /// <inheritdoc/>
        public int CompareTo(ConceptABCDTypeVariation other)
        {
            // Sort order is Lib, then Id, then type. A null concept, as in a default value, throws
            // here.
            int r = concept.Lib.CompareTo(other.concept.Lib);
            if (r == 0)
                r = concept.Id.CompareTo(other.concept.Id);
            if (r != 0)
                return r;
            return type.CompareTo(other.type);
        }
    }
}
