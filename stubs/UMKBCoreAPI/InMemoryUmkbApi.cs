// Stand-in for the UMKB knowledge-base server: an in-memory store that its caller fills.
using System.Collections.Generic;
using System.Linq;
using UMKBCoreAPI.Common;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models.Api.Requests.Umkb;
using UMKBCoreAPI.Models.Api.Responses;
using UMKBCoreAPI.Models.Api.Responses.Umkb;

namespace UMKBCoreAPI
{
    public class InMemoryUmkbApi : IUmkbApiInterface, IUmkb
    {
        public List<Belon> Belons { get; } = new List<Belon>();
        public List<Plex> Graph { get; } = new List<Plex>();

        public IUmkb Umkb => this;

        public ResponseGetBelList GetBelList(RequestGetBelList request)
        {
            return new ResponseGetBelList()
            {
                Alert = Alert.GetOk("OK"),
                Result = Belons.Where(b => b.Lib == request.Lib).ToList()
            };
        }

        /// <summary>
        /// Answers one step deep: the stored links of the requested levels and libs that start at
        /// one of the requested ids.
        /// </summary>
        public ResponseGetSemantic GetSemantic(RequestGetSemantic request)
        {
            var starts = new HashSet<long>(request.LibId.Select(long.Parse));
            return new ResponseGetSemantic()
            {
                Alert = Alert.GetOk("OK"),
                Graph = Graph.Where(p =>
                {
                    Converters.GetPairID(p.Id, out var lib, out _);
                    return request.Level.Contains(p.Level) && request.Lib.Contains(lib) && starts.Contains(p.IdA);
                }).ToList()
            };
        }
    }
}
