/*
 * Declares one part of a sealed partial class extending DALDARA_Connection, with a private counter
 * and an empty constructor.
 */
using System.Data.OleDb;
using System.Data.SqlClient;
using sydaRio.Class.Utility;
using sydaRio.Class.Imports;

namespace sydaRio.Class.Imports
{
    public sealed partial class DALDARA_ImportMaster : DALDARA_Connection
    {
        /// <summary>
        /// Starts at zero, since the constructor shown does not set it.
        /// </summary>
        private int pendingCount;

        /// <summary>
        /// Construction adds nothing here beyond the implicit call to the base parameterless
        /// constructor.
        /// </summary>
        public DALDARA_ImportMaster()
        {
        }
    }
}
