/*
 * Pairs a library identifier with a level as an immutable value that can act as a dictionary or
 * set key and be sorted. Equality, hashing and ordering all use exactly these two fields, with lib
 * taking precedence.
 */
using System;

namespace OntologyUmkb.Models.External.Shared
{
    /// <summary>
    /// Уровень в справочнике
    /// </summary>
    public readonly struct LibLevel : IEquatable<LibLevel>, IComparable<LibLevel>
    {
        private readonly ushort lib;
        private readonly uint level;
        /// <summary>Идентификатор справочника</summary>
        public ushort Lib => lib;
        /// <summary>Уровень</summary>
        public uint Level => level;

        /// <summary>
        /// Создание нового объекта с указанными данными
        /// </summary>
        /// <param name="lib">Идентификатор справочника</param>
        /// <param name="level">Уровень</param>
        public LibLevel(ushort lib, uint level)
        {
            this.lib = lib;
            this.level = level;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // The hash uses the same two fields that Equals compares, so values that are equal
            // always land in the same bucket.
            return HashCode.Combine(lib, level);
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            if (obj is LibLevel q)
            {
                return Equals(q);
            }
            return false;
        }

        /// <inheritdoc/>
        public bool Equals(LibLevel other)
        {
            return lib == other.lib && level == other.level;
        }

        /// <inheritdoc/>
        public int CompareTo(LibLevel other)
        {
            // Library decides first and level only breaks ties: (1, 500) sorts before (2, 0), and
            // (2, 3) sorts before (2, 7).
            int r = lib.CompareTo(other.lib);
            if (r != 0)
                return r;
            return level.CompareTo(other.level);
        }
    }
}
