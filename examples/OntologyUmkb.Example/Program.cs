/*
 * Builds a small in-memory knowledge base for two tools, wraps it in `OntologyToolsCached` and
 * prints what each query kind answers. Every record is a link from the tool's long id `913:tool`
 * to some `lib:id`, at a level that says what the link means. `AddTool` writes one tool's entry
 * and links, and each link is numbered from the current graph size. So the records exist before
 * the cached service is created, and the queries then read them back through that service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OntologyUmkb.Extensions.OntologyTool;
using OntologyUmkb.Methods;
using OntologyUmkb.Models.Enums;
using OntologyUmkb.Models.External.Requests;
using OntologyUmkb.Models.External.Shared;
using UMKBCoreAPI;
using UMKBCoreAPI.Common;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models;
using UMKBCoreAPI.Models.Api.Responses.Umkb;

namespace OntologyUmkb.Example
{
    /// <summary>
    /// Fills the in-memory knowledge base with two tools and prints the answers of every query.
    /// Tool 913:1 goes from base to crucial, tool 913:2 from crucial to base.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Appends one link from `913:tool` to `lib:id` and returns its long id. The id is lib 914
        /// with the graph count plus one, so the first link gets `GetLongID(914, 1)` = `(914
        /// &lt;&lt; 32) | 1`. Ids stay distinct only while links are appended and never removed.
        /// </summary>
        static long Link(InMemoryUmkbApi api, ushort level, uint tool, ushort lib, uint id,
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

        /// <summary>
        /// Registers the tool as entry `913:tool`, then writes its links. The last link is a child
        /// of the `912:536` link, which carries the format in its `ValueA`. That child stores
        /// `value` in `ValueB` for concept `77:40` with `ValueD` 1, the shape that the tests expect
        /// to set the slot A default.
        /// </summary>
        static void AddTool(InMemoryUmkbApi api, uint tool, double edgeType, uint context, double format, double value)
        {
            api.Belons.Add(new Belon() { Lib = 913, Id = tool });
            Link(api, 1974, tool, 77, 100 + tool);
            Link(api, 1972, tool, 910, 77);
            Link(api, 1973, tool, 910, 78);
            // `edgeType` goes into `ValueA` here. In the tests, 0 gives `BaseToCrucial` and 1
            // gives `CrucialToBase`, with the from and to sides swapped.
            Link(api, 1975, tool, 912, 600, edgeType);
            // `ValueA` 1 is what makes a 1976 or 1977 link count as a level. In the tests, links
            // with `ValueA` 0 or none are left out.
            Link(api, 1976, tool, 911, 1, 1);
            Link(api, 1977, tool, 911, 2, 1);
            Link(api, 1977, tool, 78, 20, 1);
            Link(api, 1969, tool, 77, context);
            var format536 = Link(api, 1990, tool, 912, 536, format);
            Link(api, 1990, tool, 77, 40, valueB: value, valueD: 1, parentId: format536);
        }

        static string Ids(IEnumerable<ILibId> ids)
        {
            // An unknown id gives a null entry in the result, printed as `"null"`, so a miss still
            // keeps its place in the list.
            return string.Join(", ", ids.Select(i => i == null ? "null" : $"{i.Lib}:{i.Id}"));
        }

        static void Main()
        {
            var api = new InMemoryUmkbApi();
            AddTool(api, 1, 0, 30, (double)FormatField.RangeValue, 5);
            AddTool(api, 2, 1, 31, (double)FormatField.ValueDot, 7);

            var tools = new OntologyToolsCached(api);

            // Id 3 has no tool, so the third entry prints null.
            var byId = tools.GetOntologyToolsById(new RequestOntologyToolsById() { OntologyToolIds = new HashSet<uint>() { 1, 2, 3 } });
            Console.WriteLine($"By id 1, 2, 3: {Ids(byId.Result)}");

            // Only lib 913 holds tools, so `910:1` gives null next to `913:2`.
            var byLibId = tools.GetOntologyToolsByLibId(new RequestOntologyToolsByLibId()
            {
                OntologyToolLibIds = new HashSet<ILibId>() { new UmkbId(913, 2), new UmkbId(910, 1) }
            });
            Console.WriteLine($"By lib id 913:2, 910:1: {Ids(byLibId.Result)}");

            // With these links, the tests list both tools under lib 77 level 1 and none under
            // level 2.
            var byConcept = tools.GetOntologyToolsByConcept(new RequestOntologyToolsByConcept()
            {
                LibLevels = new List<LibLevel>() { new LibLevel(77, 1), new LibLevel(77, 2) }
            });
            foreach (var kv in byConcept.Result)
                Console.WriteLine($"By concept lib {kv.Key.Lib} level {kv.Key.Level}: {Ids(kv.Value)}");

            var context30 = new UmkbId(77, 30);
            var byContext = tools.GetOntologyToolsByContext(new RequestOntologyToolsByContext() { Contexts = new List<ILibId>() { context30 } });
            Console.WriteLine($"By context 77:30: {Ids(byContext.Result[context30])}");

            var concept40 = new UmkbId(77, 40);
            var byVariation = tools.GetOntologyToolsByVariationValueABCD(new RequestOntologyToolsByVariationValueABCD()
            {
                ConceptTypeVariations = new List<ConceptABCDTypeVariation>() { new ConceptABCDTypeVariation(concept40, ValueABCDType.A) }
            });
            foreach (var kv in byVariation.Result)
                Console.WriteLine($"By variation 77:40 in slot {kv.Key.Type}: {Ids(kv.Value)}");

            // Index 1 is the answer for id 2, because results follow the request order, as the
            // tests check. Tool 2's slot A holds `77:40` = 7, so this prints `True 7`.
            var found = byId.Result[1].ValueA.TryGetValue(concept40, out var value);
            Console.WriteLine($"Value of 77:40 in slot A of 913:2: {found} {value}");
        }
    }
}
