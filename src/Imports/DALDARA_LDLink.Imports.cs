using System;

namespace sydaRio.Class.Utility
{
    public sealed partial class DALDARA_LDLink
    {
        /// <summary>
        /// Gets or sets the LD server folder read from the firm's link settings
        /// </summary>
        internal string ServerPath { get; set; }

        /// <summary>
        /// The SELVOTEC share service is a host that no working job reaches; it is not part of this
        /// source.
        /// </summary>
        internal void GetSELVOTECShareData(string CustomerShares)
        {
            throw new NotSupportedException("The SELVOTEC share service is not part of this source.");
        }
    }
}
