/*
 * Tests that `OntologyUmkbCacheManager` reads the knowledge base when it is built and keeps
 * answering from that snapshot until `RebuildCache` runs. Building fails when an alert is missing
 * or failed, and a failed rebuild keeps the previous cache. `AlertingApi` answers with the shared
 * knowledge base's data but swaps in whatever alert a test sets.
 */
using System;
using OntologyUmkb.Cache;
using OntologyUmkb.Methods;
using UMKBCoreAPI;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models.Api.Requests.Umkb;
using UMKBCoreAPI.Models.Api.Responses;
using UMKBCoreAPI.Models.Api.Responses.Umkb;
using Xunit;
using static OntologyUmkb.Tests.KnowledgeBase;

namespace OntologyUmkb.Tests
{
    public class CacheTests
    {
        /// <summary>
        /// Answers from the shared knowledge base with the alerts that a test sets.
        /// </summary>
        sealed class AlertingApi : IUmkbApiInterface, IUmkb
        {
            /// <summary>
            /// Each instance builds its own knowledge base, so alerts and data set by one test
            /// reach no other test.
            /// </summary>
            readonly InMemoryUmkbApi data = Create();
            internal Alert BelListAlert { get; set; } = Alert.GetOk("");
            internal Alert SemanticAlert { get; set; } = Alert.GetOk("");

            public IUmkb Umkb => this;

            public ResponseGetBelList GetBelList(RequestGetBelList request)
            {
                var response = data.GetBelList(request);
                // The data is kept and only the alert is replaced, so a test can fail a call that
                // still returns records. A null alert is passed on as it is.
                response.Alert = BelListAlert;
                return response;
            }

            public ResponseGetSemantic GetSemantic(RequestGetSemantic request)
            {
                var response = data.GetSemantic(request);
                response.Alert = SemanticAlert;
                return response;
            }
        }

        [Fact]
        public void Cache_IsBuiltFromKnowledgeBase_AndRebuildPicksUpChanges()
        {
            var api = Create();
            var manager = new OntologyUmkbCacheManager(new OntologyUmkbCacheBuilder(api));
            // Passing the manager makes the queries read its cache rather than the API.
            var tools = new OntologyToolsCached(api, manager);
            Assert.Equal("913:1", Ids(new[] { Tool(tools, 1) }));

            AddTool(api, 3, 0, 32);
            // Tool 3 exists in the API but not in the cache until the rebuild.
            Assert.Null(Tool(tools, 3));
            manager.RebuildCache();

            Assert.Equal("913:3", Ids(new[] { Tool(tools, 3) }));
        }

        /// <summary>
        /// A throw is expected for a null alert, or for code 500 with level error, on either call.
        /// Code 200 with level error, or code 500 with level success, is not expected to throw.
        /// </summary>
        [Theory]
        [InlineData(true, null, null, true)]
        [InlineData(true, "500", "error", true)]
        [InlineData(false, null, null, true)]
        [InlineData(false, "500", "error", true)]
        [InlineData(true, "200", "error", false)]
        [InlineData(false, "500", "success", false)]
        public void Build_ThrowsOnMissingOrFailedAlert(bool inBelList, string code, string level, bool throws)
        {
            var api = new AlertingApi();
            var alert = code == null ? null : new Alert() { Code = code, Level = level };
            if (inBelList)
                api.BelListAlert = alert;
            else
                api.SemanticAlert = alert;

            // `Record.Exception` returns null when nothing throws, so `error != null` tells
            // whether building threw.
            var error = Record.Exception(() => new OntologyUmkbCacheManager(new OntologyUmkbCacheBuilder(api)));

            Assert.Equal(throws, error != null);
        }

        [Fact]
        public void FailedRebuild_LeavesPreviousCacheAnswering()
        {
            var api = new AlertingApi();
            var manager = new OntologyUmkbCacheManager(new OntologyUmkbCacheBuilder(api));
            var tools = new OntologyToolsCached(api, manager);

            api.SemanticAlert = null;

            Assert.ThrowsAny<Exception>(() => manager.RebuildCache());
            // The cache from the successful first build still answers after the rebuild throws.
            Assert.Equal("913:1", Ids(new[] { Tool(tools, 1) }));
        }
    }
}
