// Stand-in for the UMKB core API client: only the members that OntologyUmkb calls.
using UMKBCoreAPI.Models.Api.Requests.Umkb;
using UMKBCoreAPI.Models.Api.Responses.Umkb;

namespace UMKBCoreAPI.Interfaces
{
    public interface ILibId
    {
        ushort Lib { get; }
        uint Id { get; }
    }

    public interface IUmkbApiInterface
    {
        IUmkb Umkb { get; }
    }

    public interface IUmkb
    {
        ResponseGetBelList GetBelList(RequestGetBelList request);
        ResponseGetSemantic GetSemantic(RequestGetSemantic request);
    }
}
