/*
 * Holds account, customer and report-title text for an ageing-analysis class that inherits from
 * DALDARA_Connection, with every value starting as an empty string rather than null.
 */
using System;
using sydaRio.Class.Utility;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;

namespace sydaRio.Class.Reports.MIS
{
    public sealed partial class DALDARA_DebitorsCreditorsAgeingAnalysis : DALDARA_Connection
    {
        internal String AccountCode = String.Empty;
        internal String AccountName = String.Empty;
        internal String CustomerCode = String.Empty;
        internal String CustomerName = String.Empty;
        internal String ReportTitle = String.Empty;

        /// <summary>
        /// Adds no setup of its own, so the fields keep their empty-string defaults until code in
        /// the same assembly assigns them.
        /// </summary>
        public DALDARA_DebitorsCreditorsAgeingAnalysis()
        {

        }
    }
}
