using OntologyUmkb.Interfaces;
using UMKBCoreAPI.Interfaces;

namespace OntologyUmkb.Methods
{
    /// <summary>
    /// Has no query members of its own; it only stores the API interface.
    /// </summary>
    public class OntologyToolsDirectlyCall : IOntologyTools
    {
        IUmkbApiInterface _umkbApiInterface;
        public OntologyToolsDirectlyCall(IUmkbApiInterface umkbApiInterface)
        {
            _umkbApiInterface = umkbApiInterface;
        }
    }
}
