using System.Collections.Generic;
using System.Linq;
using OntologyUmkb.Interfaces;
using OntologyUmkb.Models.External.Requests;
using UMKBCoreAPI;
using UMKBCoreAPI.Common;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models.Api.Responses.Umkb;

namespace OntologyUmkb.Tests
{
    /// <summary>
    /// The shared knowledge base: tool 913:1 goes from base to crucial, tool 913:2 from crucial to
    /// base; both have base seroid 910:77, crucial seroid 910:78, left level 1 and right level 2.
    /// </summary>
    internal static class KnowledgeBase
    {
        internal static long Link(InMemoryUmkbApi api, ushort level, uint tool, ushort lib, uint id,
            double? valueA = null, double? valueB = null, double? valueD = null, long? parentId = null)
        {
            var plex = new Plex()
            {
                Id = Converters.GetLongID(914, (uint)api.Graph.Count + 1),
                ParentId = parentId,
                IdA = Converters.GetLongID(913, tool),
                IdB = Converters.GetLongID(lib, id),
                Level = level,
                ValueA = valueA,
                ValueB = valueB,
                ValueD = valueD
            };
            api.Graph.Add(plex);
            return plex.Id;
        }

        internal static void AddTool(InMemoryUmkbApi api, uint tool, double edgeType, uint context)
        {
            api.Belons.Add(new Belon() { Lib = 913, Id = tool });
            Link(api, 1974, tool, 77, 100 + tool);
            Link(api, 1972, tool, 910, 77);
            Link(api, 1973, tool, 910, 78);
            Link(api, 1975, tool, 912, 600, edgeType);
            Link(api, 1976, tool, 911, 1, 1);
            Link(api, 1977, tool, 911, 2, 1);
            Link(api, 1977, tool, 78, 20, 1);
            Link(api, 1969, tool, 77, context);
        }

        /// <summary>
        /// Tool 1 slots: A RangeValue (77:40 = 5 as default, 77:41 = 6), B Unit (77:42), C Percent
        /// (77:40 = 30), D with no format (77:40 = 9). Tool 2 slots: A ValueDot (77:40 = 7), B
        /// Concept (77:42).
        /// </summary>
        internal static InMemoryUmkbApi Create()
        {
            var api = new InMemoryUmkbApi();
            AddTool(api, 1, 0, 30);
            // Vertex links that are not levels: ValueA 0, no ValueA, and a right concept with ValueA 0.
            Link(api, 1976, 1, 911, 3, 0);
            Link(api, 1977, 1, 911, 4);
            Link(api, 1977, 1, 78, 21, 0);
            var slotA = Link(api, 1990, 1, 912, 536, 1);
            Link(api, 1990, 1, 77, 40, valueB: 5, valueD: 1, parentId: slotA);
            Link(api, 1990, 1, 77, 41, valueB: 6, valueD: 0, parentId: slotA);
            Link(api, 1990, 1, 77, 42, valueB: 2, parentId: Link(api, 1990, 1, 912, 537, 4));
            Link(api, 1990, 1, 77, 40, valueB: 30, parentId: Link(api, 1990, 1, 912, 538, 3));
            Link(api, 1990, 1, 77, 40, valueB: 9, parentId: Link(api, 1990, 1, 912, 539));
            // A variation with no parent.
            Link(api, 1990, 1, 77, 43, valueB: 1);

            AddTool(api, 2, 1, 31);
            Link(api, 1990, 2, 77, 40, valueB: 7, valueD: 1, parentId: Link(api, 1990, 2, 912, 536, 2));
            Link(api, 1990, 2, 77, 42, valueB: 3, parentId: Link(api, 1990, 2, 912, 537, 5));
            return api;
        }

        internal static Models.External.OntologyTools.OntologyTool Tool(IOntologyTools tools, uint id)
        {
            return tools.GetOntologyToolsById(new RequestOntologyToolsById() { OntologyToolIds = new HashSet<uint>() { id } }).Result[0];
        }

        internal static string Ids<T>(IEnumerable<T> ids) where T : ILibId
        {
            return string.Join(",", ids.Select(i => i == null ? "null" : $"{i.Lib}:{i.Id}"));
        }
    }
}
