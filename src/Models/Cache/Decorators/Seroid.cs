/*
 * Wraps a cached seroid belon together with the set of ontology tools linked to it, and hashes by
 * that belon.
 */
using System.Collections.Generic;
using UMKBCoreAPI.Interfaces;

namespace OntologyUmkb.Models.Cache.Decorators
{
    internal class Seroid
    {
        internal CacheBelon Belon { get; private set; }
        internal HashSet<OntologyTool> OntologyTools { get; private set; }

        internal Seroid(CacheBelon belon)
        {

            Belon = belon;
            // Uses OntologyTool's equality, so a tool equal by belon to one already present is not
            // added again.
            OntologyTools = new HashSet<OntologyTool>();
        }

        // Переопределение метода GetHashCode
        public override int GetHashCode()
        {
            // Генерация хэш-кода на основе ключевых полей
            return Belon.GetHashCode();
        }
    }
}
