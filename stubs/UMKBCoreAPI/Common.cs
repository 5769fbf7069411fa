// Stand-in for the UMKB core API client: only the members that OntologyUmkb calls.
using System;
using System.Collections.Generic;
using UMKBCoreAPI.Interfaces;

namespace UMKBCoreAPI.Common
{
    public static class Converters
    {
        /// <summary>
        /// The lib goes into the high 32 bits and the id into the low 32 bits.
        /// </summary>
        public static long GetLongID(ushort lib, uint id)
        {
            return ((long)lib << 32) | id;
        }

        public static void GetPairID(long longId, out ushort lib, out uint id)
        {
            lib = (ushort)(longId >> 32);
            id = (uint)longId;
        }
    }
}

namespace UMKBCoreAPI.Common.Comparers
{
    public class ILibIdEqualityComparer : IEqualityComparer<ILibId>
    {
        public bool Equals(ILibId x, ILibId y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;
            return x.Lib == y.Lib && x.Id == y.Id;
        }

        public int GetHashCode(ILibId obj)
        {
            return HashCode.Combine(obj.Lib, obj.Id);
        }
    }
}
