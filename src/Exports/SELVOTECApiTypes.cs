/*
 * Declares a single enumeration with two members and no explicit values.
 */
namespace sydaRio.Class.Exports
{
    public enum SELVOTECApiTypes
    { 
        /// <summary>
        /// Implicit values make CLM 0 and uploadbene 1.
        /// </summary>
        CLM,
        uploadbene
    }
}
