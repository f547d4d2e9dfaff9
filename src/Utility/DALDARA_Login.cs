/*
 * Provides a login call plus read-only branch, licence, maintenance-day and signature flags, each
 * of which passes straight through to members inherited from DALDARA_Connection. A caller runs
 * Login first and then reads the properties, which report whatever state the base holds after that
 * call.
 */
using System;
using Microsoft.SqlServer.Server;
using System.Net.NetworkInformation;
using System.Data.SqlClient;
using Oracle.ManagedDataAccess.Client;

namespace sydaRio.Class.Utility
{
    /// <summary>
    /// Login facade over DALDARA_Connection; every branch and licence value below is read from
    /// M_PauserUtility, so it reflects the last Login call.
    /// </summary>
    public sealed class DALDARA_Login : DALDARA_Connection
    {
        public DALDARA_Login()
        {
        }

        /// <summary>
        /// Returns the result of the base ExecuteRequest unchanged, and passes ErrorMsg by ref so
        /// the base can write a message back to the caller.
        /// </summary>
        public Boolean Login(String UserName, String Password, String DataString, String FiredFrom,Int32 FirmNumber, UserComputerDetails usercomputerdetails,ref String ErrorMsg)
        {
            return ExecuteRequest(UserName, Password, DataString, FiredFrom, FirmNumber, usercomputerdetails, ref ErrorMsg);
        }

        // BRANCH RELATED CODE 

        public Boolean IsBranchLogin
        {
            get
            {
                return (IsBranchUser);
            }
        }

        public Boolean IsViewOnlyBranch
        {
            get
            {
                return (IsViewOnly);
            }
        }

        public String[] UserBranchList
        {
            get
            {
                return (UserBranch);
            }
        }
        public Int32 TotalBranchLicenses
        {
            get
            {
                return (TotalBranchLicense);
            }
        }
        /// <summary>
        /// The inherited day count is passed through with no clamping or check, so a zero or
        /// negative value reaches the caller as it is.
        /// </summary>
        public Int32 AMCRemainingDays
        {
            get
            {
                return (AMCRemainingDay);
            }
        }

        public Boolean IsShowSignatureToUser
        {
            get
            {
                return (IsShowSignature);
            }
        }
    }
}
