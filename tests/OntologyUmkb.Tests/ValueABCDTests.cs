/*
 * Checks the four value slots A to D of a tool. Each slot's format is set by a 912:536 to 912:539
 * link, and its concept variations are that link's children. The tests cover the default value and
 * what `TryGetValue` returns under each format.
 */
using System.Collections.Generic;
using OntologyUmkb.Extensions.OntologyTool;
using OntologyUmkb.Methods;
using OntologyUmkb.Models.Enums;
using OntologyUmkb.Models.External.Requests;
using OntologyUmkb.Models.External.Shared;
using UMKBCoreAPI.Common;
using UMKBCoreAPI.Models;
using Xunit;
using static OntologyUmkb.Tests.KnowledgeBase;

namespace OntologyUmkb.Tests
{
    public class ValueABCDTests
    {
        readonly OntologyToolsCached tools = new OntologyToolsCached(Create());
        readonly UmkbId concept40 = new UmkbId(77, 40);
        readonly UmkbId concept42 = new UmkbId(77, 42);

        [Fact]
        public void TryGetValue_GivesConceptValueInSlot()
        {
            Assert.True(Tool(tools, 1).ValueA.TryGetValue(concept40, out var value));
            // 5 is `ValueB` of the `77:40` link under slot A's format link.
            Assert.Equal(5, value);
        }

        [Fact]
        public void TryGetValue_FollowsSlotFormat_AndRefusesUnknownConcept()
        {
            var tool1 = Tool(tools, 1);
            var tool2 = Tool(tools, 2);

            Assert.True(tool2.ValueA.TryGetValue(concept40, out var valueDot));
            Assert.Equal(7, valueDot);
            Assert.True(tool1.ValueC.TryGetValue(concept40, out var percent));
            Assert.Equal(30, percent);
            Assert.True(tool1.ValueB.TryGetValue(concept42, out var unit));
            // Unit and Concept formats give the concept's long id, `(77 << 32) | 42`, not the
            // stored `ValueB` (2 or 3).
            Assert.Equal(Converters.GetLongID(77, 42), unit);
            Assert.True(tool2.ValueB.TryGetValue(concept42, out var concept));
            Assert.Equal(Converters.GetLongID(77, 42), concept);
            // Slot D's format link has no `ValueA`, so its format is `Undefined`. `TryGetValue`
            // then gives the passed 11 instead of the stored 9.
            Assert.True(tool1.ValueD.TryGetValue(concept40, out var undefined, 11));
            Assert.Equal(11, undefined);
            // A concept that is not in the slot gives false and a null value.
            Assert.False(tool1.ValueA.TryGetValue(new UmkbId(77, 99), out var missing));
            Assert.Null(missing);
        }

        [Fact]
        public void FormatLinksSetSlots_DefaultNeedsValueDOne_AndVariationWithoutParentIsDropped()
        {
            var tool = Tool(tools, 1);
            var orphan = new UmkbId(77, 43);

            Assert.Equal(new[] { FormatField.RangeValue, FormatField.Unit, FormatField.Percent, FormatField.Undefined },
                new[] { tool.ValueA.FormatField, tool.ValueB.FormatField, tool.ValueC.FormatField, tool.ValueD.FormatField });
            // The default is 5 because `77:40` has `ValueD` 1, while `77:41` has `ValueD` 0. Slot
            // B's only link has no `ValueD`, so it has no default.
            Assert.Equal(5, tool.ValueA.DefaultValue);
            Assert.Null(tool.ValueB.DefaultValue);
            foreach (var slot in new[] { tool.ValueA, tool.ValueB, tool.ValueC, tool.ValueD })
                Assert.False(slot.ConceptVariations.ContainsKey(orphan));
            var variation = new ConceptABCDTypeVariation(orphan, ValueABCDType.A);
            var response = tools.GetOntologyToolsByVariationValueABCD(new RequestOntologyToolsByVariationValueABCD()
            {
                ConceptTypeVariations = new List<ConceptABCDTypeVariation>() { variation }
            });
            // As it is in no slot, the variation query lists no tool for it.
            Assert.Empty(response.Result[variation]);
        }
    }
}
