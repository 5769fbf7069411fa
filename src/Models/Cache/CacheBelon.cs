/*
 * A cache record keyed by a library/id pair, carrying settable links (IdA, IdB, Parent), a level,
 * a sort key and four optional numeric values. Hashing, equality and ordering read only Lib and
 * Id, so two records with the same pair match as dictionary keys or in sorted sets even when their
 * other fields differ.
 */
using System;
using UMKBCoreAPI.Interfaces;

namespace OntologyUmkb.Models.Cache
{
    internal class CacheBelon : ILibId, IEquatable<CacheBelon>, IComparable<CacheBelon>
    {
        private readonly ushort lib;

        private readonly uint id;

        public ushort Lib => lib;

        public uint Id => id;


        public ushort Level
        {
            get;
            set;
        }

        public ILibId IdA
        {
            get;
            set;
        }

        public ILibId IdB
        {
            get;
            set;
        }

        public ILibId Parent
        {
            get;
            set;
        }

        public uint Sort
        {
            get;
            set;
        }

        public double? ValueA
        {
            get;
            set;
        }

        public double? ValueB
        {
            get;
            set;
        }

        public double? ValueC
        {
            get;
            set;
        }

        public double? ValueD
        {
            get;
            set;
        }

        public CacheBelon(ushort lib, uint id)
        {
            this.lib = lib;
            this.id = id;
        }

        /// <summary>
        /// Copies the pair out of the given key, so this record keeps no reference to that object.
        /// </summary>
        public CacheBelon(ILibId libId)
        {
            lib = libId.Lib;
            id = libId.Id;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Lib, Id);
        }

        public override bool Equals(object obj)
        {
            return obj is CacheBelon other && Equals(other);
        }

        public bool Equals(CacheBelon other)
        {
            return Lib == other.Lib && Id == other.Id;
        }

        /// <summary>
        /// Orders by Lib first and uses Id only to break ties, for example (1, 9) sorts before (2,
        /// 0), and (2, 3) before (2, 5).
        /// </summary>
        public int CompareTo(CacheBelon other)
        {
            var c = Lib.CompareTo(other.Lib);
            return c != 0 ? c : Id.CompareTo(other.Id);
        }

        public override string ToString()
        {
            return $"Lib: {Lib} | Id: {Id}";
        }
    }
}
