/*
 * Runs every query of `OntologyToolsCached` against the shared knowledge base. It checks how a
 * stored tool's fields come from its links, and that each requested key gets an answer, null or
 * empty when nothing matches. It also checks that a null or empty request gets code 400. One test
 * shows that `OntologyToolsDirectlyCall` sees data added after it was created.
 */
using System.Collections.Generic;
using OntologyUmkb.Methods;
using OntologyUmkb.Models.Enums;
using OntologyUmkb.Models.External.Requests;
using OntologyUmkb.Models.External.Shared;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models;
using Xunit;
using static OntologyUmkb.Tests.KnowledgeBase;

namespace OntologyUmkb.Tests
{
    public class QueryTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets a fresh knowledge base and
        /// cache.
        /// </summary>
        readonly OntologyToolsCached tools = new OntologyToolsCached(Create());

        [Fact]
        public void ById_ReturnsStoredToolWhole_AndNullForUnknownId()
        {
            // Results follow the request order: index 0 answers id 1 and index 1 answers id 3,
            // which has no tool.
            var response = tools.GetOntologyToolsById(new RequestOntologyToolsById() { OntologyToolIds = new HashSet<uint>() { 1, 3 } });

            Assert.Equal("200", response.Alert.Code);
            Assert.Null(response.Result[1]);
            var tool = response.Result[0];
            Assert.Equal("913:1", Ids(new[] { tool }));
            // Tool 1's 1974 link points to `77:(100 + 1)`.
            Assert.Equal("77:101", Ids(new[] { tool.Beloid }));
            Assert.Equal("910:77", Ids(tool.BaseSeroids));
            Assert.Equal("910:78", Ids(tool.CrucialSeroids));
            // The 912:600 link of tool 1 has `ValueA` 0.
            Assert.Equal(EdgeDirection.BaseToCrucial, tool.Direction);
            // `EdgeType` is the id of that link's target, 600, not its `ValueA`.
            Assert.Equal(600u, tool.EdgeType);
            // Only 1976 and 1977 links with ValueA 1 are levels; a 1977 link outside lib 911 is a concept.
            Assert.Equal(new uint[] { 1 }, tool.LeftVertexLevels);
            Assert.Equal(new uint[] { 2 }, tool.RightVertexLevels);
            // The extra `78:21` link with `ValueA` 0 is not taken as a concept.
            Assert.Equal("78:20", Ids(tool.RightVertexConcept));
            Assert.Equal("77:30", Ids(tool.AccessContexts));
            // Keys come from `ValueB` of `77:40` (5) and `77:41` (6) under the 912:536 link.
            // `77:43` has no parent and is not among them.
            Assert.Equal(new double[] { 5, 6 }, tool.ValueA.Variations.Keys);
            Assert.Equal(new double[] { 30 }, tool.ValueC.Variations.Keys);
        }

        [Fact]
        public void ByLibId_FindsToolOnlyInItsLib()
        {
            var response = tools.GetOntologyToolsByLibId(new RequestOntologyToolsByLibId()
            {
                OntologyToolLibIds = new HashSet<ILibId>() { new UmkbId(913, 2), new UmkbId(910, 1) }
            });

            // The answer keeps one entry per requested lib id; `910:1` is not in lib 913 and gives
            // null.
            Assert.Equal("913:2,null", Ids(response.Result));
        }

        [Fact]
        public void ByConcept_MatchesBaseSeroidLibAndActiveBaseSideLevel()
        {
            var response = tools.GetOntologyToolsByConcept(new RequestOntologyToolsByConcept()
            {
                LibLevels = new List<LibLevel>() { new LibLevel(77, 1), new LibLevel(78, 1), new LibLevel(77, 3) }
            });

            // The key is a new `LibLevel`, so the lookup relies on `LibLevel` comparing by value.
            Assert.Equal("913:1,913:2", Ids(response.Result[new LibLevel(77, 1)]));
            // Lib 78 appears only as a right vertex concept, not as a base seroid, so it matches
            // nothing.
            Assert.Empty(response.Result[new LibLevel(78, 1)]);
            // No tool has level 3.
            Assert.Empty(response.Result[new LibLevel(77, 3)]);
        }

        [Fact]
        public void EdgeTypeOne_SwapsSides_AndConceptQueryMatchesToSerons()
        {
            var tool = Tool(tools, 2);

            Assert.Equal(EdgeDirection.CrucialToBase, tool.Direction);
            Assert.Equal("910:78", Ids(tool.FromSeroid));
            Assert.Equal("910:77", Ids(tool.ToSeroid));
            // With edge type 1, tool 2's from side is the crucial one, so `FromSerons` holds its
            // right level 2.
            Assert.Equal(new uint[] { 2 }, tool.FromSerons);
            Assert.Equal(new uint[] { 1 }, tool.ToSerons);
            // Level 2 is tool 2's from level, yet it matches nothing. With the sides swapped, base
            // seroid `910:77` is on the to side, and `ToSerons` level 1 is what put tool 2 under
            // 77/1 above.
            var response = tools.GetOntologyToolsByConcept(new RequestOntologyToolsByConcept() { LibLevels = new List<LibLevel>() { new LibLevel(77, 2) } });
            Assert.Empty(response.Result[new LibLevel(77, 2)]);
        }

        [Fact]
        public void ByContext_ListsToolsPerContext_AndEmptyForUnknown()
        {
            var known = new UmkbId(77, 30);
            var unknown = new UmkbId(77, 99);

            var response = tools.GetOntologyToolsByContext(new RequestOntologyToolsByContext() { Contexts = new List<ILibId>() { known, unknown } });

            // A new `UmkbId` finds the entry, so context keys compare by lib and id rather than by
            // reference.
            Assert.Equal("913:1", Ids(response.Result[new UmkbId(77, 30)]));
            // A context with no tools still gets a key, with an empty list.
            Assert.Empty(response.Result[unknown]);
        }

        [Fact]
        public void ByVariation_ListsToolsPerConceptAndSlot()
        {
            var concept = new UmkbId(77, 40);
            var slotA = new ConceptABCDTypeVariation(concept, ValueABCDType.A);
            var slotB = new ConceptABCDTypeVariation(concept, ValueABCDType.B);

            var response = tools.GetOntologyToolsByVariationValueABCD(new RequestOntologyToolsByVariationValueABCD()
            {
                ConceptTypeVariations = new List<ConceptABCDTypeVariation>() { slotA, slotB }
            });

            // Both tools have `77:40` under their slot A format link.
            Assert.Equal("913:1,913:2", Ids(response.Result[new ConceptABCDTypeVariation(new UmkbId(77, 40), ValueABCDType.A)]));
            // Slot B of both tools holds `77:42`, not `77:40`.
            Assert.Empty(response.Result[slotB]);
        }

        [Fact]
        public void DirectlyCall_AnswersFromCurrentApiData()
        {
            var api = Create();
            var direct = new OntologyToolsDirectlyCall(api);
            Assert.Null(Tool(direct, 3));

            // The direct caller sees tool 3 at once, while the cached service needs
            // `RebuildCache`.
            AddTool(api, 3, 0, 32);

            Assert.Equal("913:3", Ids(new[] { Tool(direct, 3) }));
        }

        [Fact]
        public void EveryQuery_AnswersCode400_ToNullAndEmptyRequest()
        {
            // Each query answers code 400 to a null request or an empty key set instead of
            // throwing.
            Assert.Equal("400", tools.GetOntologyToolsById(null).Alert.Code);
            Assert.Equal("400", tools.GetOntologyToolsById(new RequestOntologyToolsById() { OntologyToolIds = new HashSet<uint>() }).Alert.Code);
            Assert.Equal("400", tools.GetOntologyToolsByLibId(null).Alert.Code);
            Assert.Equal("400", tools.GetOntologyToolsByLibId(new RequestOntologyToolsByLibId() { OntologyToolLibIds = new HashSet<ILibId>() }).Alert.Code);
            Assert.Equal("400", tools.GetOntologyToolsByConcept(null).Alert.Code);
            Assert.Equal("400", tools.GetOntologyToolsByConcept(new RequestOntologyToolsByConcept() { LibLevels = new List<LibLevel>() }).Alert.Code);
            Assert.Equal("400", tools.GetOntologyToolsByContext(null).Alert.Code);
            Assert.Equal("400", tools.GetOntologyToolsByContext(new RequestOntologyToolsByContext() { Contexts = new List<ILibId>() }).Alert.Code);
            Assert.Equal("400", tools.GetOntologyToolsByVariationValueABCD(null).Alert.Code);
            Assert.Equal("400", tools.GetOntologyToolsByVariationValueABCD(new RequestOntologyToolsByVariationValueABCD() { ConceptTypeVariations = new List<ConceptABCDTypeVariation>() }).Alert.Code);
        }
    }
}
