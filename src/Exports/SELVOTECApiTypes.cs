using Oracle.ManagedDataAccess.Client;
using System.Web.Script.Serialization;

namespace sydaRio.Class.Exports
{
    /// <summary>
    /// Lists the service interfaces callers may request; CLM is the only one.
    /// </summary>
    public enum SELVOTECApiTypes
    { 
        CLM
    }
}
