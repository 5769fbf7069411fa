// Stand-in for the UMKB core API client: only the members that OntologyUmkb calls.
using System.Collections.Generic;
using UMKBCoreAPI.Interfaces;

namespace UMKBCoreAPI.Models
{
    public class UmkbId : ILibId
    {
        public ushort Lib { get; }
        public uint Id { get; }

        public UmkbId(ushort lib, uint id)
        {
            Lib = lib;
            Id = id;
        }
    }
}

namespace UMKBCoreAPI.Models.Api.Requests.Umkb
{
    public class RequestGetBelList
    {
        public ushort Lib { get; set; }
    }

    public class RequestGetSemantic
    {
        public List<ushort> Lib { get; set; }
        public List<ushort> Level { get; set; }
        /// <summary>
        /// Long ids, as Converters.GetLongID gives them, in string form.
        /// </summary>
        public List<string> LibId { get; set; }
        public int Deep { get; set; }
        public int Binarization { get; set; }
        public int Route { get; set; }
    }
}

namespace UMKBCoreAPI.Models.Api.Responses
{
    public class Alert
    {
        public string Code { get; set; }
        public string Level { get; set; }
        public string Message { get; set; }
        public bool Show { get; set; }

        public static Alert GetOk(string message)
        {
            return new Alert() { Code = "200", Level = "success", Message = message };
        }

        public static Alert GetCode400(string message, bool show)
        {
            return new Alert() { Code = "400", Level = "error", Message = message, Show = show };
        }
    }
}

namespace UMKBCoreAPI.Models.Api.Responses.Umkb
{
    /// <summary>
    /// An entry of a lib.
    /// </summary>
    public class Belon
    {
        public ushort Lib { get; set; }
        public uint Id { get; set; }
        public uint? ParentId { get; set; }
        public ushort Level { get; set; }
        public uint Sort { get; set; }
        public double? ValueA { get; set; }
        public double? ValueB { get; set; }
        public double? ValueC { get; set; }
        public double? ValueD { get; set; }
    }

    /// <summary>
    /// A link from IdA to IdB; Id, ParentId, IdA and IdB are long ids.
    /// </summary>
    public class Plex
    {
        public long Id { get; set; }
        public long? ParentId { get; set; }
        public int Type { get; set; }
        public long IdA { get; set; }
        public long IdB { get; set; }
        public ushort Level { get; set; }
        public ushort LevelA { get; set; }
        public ushort LevelB { get; set; }
        public uint? Sort { get; set; }
        public double? ValueA { get; set; }
        public double? ValueB { get; set; }
        public double? ValueC { get; set; }
        public double? ValueD { get; set; }
    }

    public class ResponseGetBelList
    {
        public Alert Alert { get; set; }
        public List<Belon> Result { get; set; }
    }

    public class ResponseGetSemantic
    {
        public Alert Alert { get; set; }
        public List<Plex> Graph { get; set; }
    }
}
