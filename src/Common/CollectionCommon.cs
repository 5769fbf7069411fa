/*
 * Adds TryGetValue overloads that write into a ref argument, so a miss leaves the caller's
 * variable unchanged. It also holds the library, level and field identifiers used by the cache
 * code, and the one ILibId comparer that the ILibId-keyed collections share.
 */
using OntologyUmkb.Models.External.Shared;
using System.Collections.Generic;
using UMKBCoreAPI.Common.Comparers;

namespace OntologyUmkb.Common
{
    public static class CollectionCommon
    {
        /// <summary>
        /// Unlike Dictionary.TryGetValue with out, a miss returns false without overwriting value,
        /// so a default set by the caller survives; e.g. value = 5 with an absent key still holds 5
        /// afterwards.
        /// </summary>
        public static bool TryGetValue<TKey, TValue>(this Dictionary<TKey, TValue> obj, TKey key, ref TValue value)
        {
            if (!obj.TryGetValue(key, out var result))
            {
                return false;
            }

            value = result;
            return true;
        }

        /// <summary>
        /// Hands back the element stored in the set that equals key, which can be a different
        /// instance when the set uses a custom comparer; on a miss value keeps its prior content.
        /// </summary>
        public static bool TryGetValue<TValue>(this HashSet<TValue> obj, TValue key, ref TValue value)
        {
            if (!obj.TryGetValue(key, out var result))
            {
                return false;
            }

            value = result;
            return true;
        }
    }
    internal static class Consts
    {
        internal const ushort Lib_ElementarConcepts = 77;

        internal const ushort Lib_Libs = 910;
        internal const ushort Lib_Levels = 911;
        internal const ushort Lib_Fields = 912;
        internal const ushort Lib_OntologyTools = 913;
        internal const ushort Lib_OntoLink = 914;

        internal const ushort Level_ConceptGroup = 1;

        internal const ushort Level_ParentChields = 1051;

        internal const ushort Level_AccessContext = 1969;

        internal const ushort Level_BaseSeroid = 1972;
        internal const ushort Level_CrucialSeroid = 1973;

        internal const ushort Level_Beloid = 1974;
        internal const ushort Level_EdgeType = 1975;

        internal const ushort Level_LeftVertex = 1976;
        internal const ushort Level_RightVertex = 1977;

        internal const ushort Level_ValueABCD = 1990;

        internal const uint Field_ValueA = 536;
        internal const uint Field_ValueB = 537;
        internal const uint Field_ValueC = 538;
        internal const uint Field_ValueD = 539;

        /// <summary>
        /// One shared instance is passed to the ILibId-keyed dictionaries and sets, so every such
        /// collection matches identifiers the same way.
        /// </summary>
        internal static readonly ILibIdEqualityComparer ILibIdEqualityComparer = new ILibIdEqualityComparer();
    }
}
