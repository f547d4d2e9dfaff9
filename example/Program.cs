using System;
using System.Configuration;
using System.Data;
using sydaRio.Class.Masters;
using sydaRio.Class.Utility;

namespace sydaRio.Example
{
    /// <summary>
    /// What a caller of the library writes: log in, then ask for the firm's branches.
    /// </summary>
    internal static class Program
    {
        private static int Main()
        {
            string dataString = ConfigurationManager.AppSettings["DataString"];
            string userName = ConfigurationManager.AppSettings["UserName"];
            string password = ConfigurationManager.AppSettings["Password"];
            // Convert.ToInt32 turns a missing setting into 0 and throws FormatException on text
            // that is not a number. This line runs outside the try below, so that exception ends
            // the program.
            int firmNumber = Convert.ToInt32(ConfigurationManager.AppSettings["FirmNumber"]);
            string message = string.Empty;

            var computer = new UserComputerDetails { Computername = Environment.MachineName, OSuser = Environment.UserName, OS = Environment.OSVersion.ToString(), Is64BitOS = Environment.Is64BitOperatingSystem ? 1 : 0 };
            bool loggedIn;
            try
            {
                // Any exception from the login is reported as a refused login, with the exception
                // text as the message.
                loggedIn = new DALDARA_Login().Login(userName, password, dataString, "RESPONSE", firmNumber, computer, ref message);
            }
            catch (Exception ex)
            {
                loggedIn = false;
                message = ex.Message;
            }
            Console.WriteLine("Login: " + (loggedIn ? "granted" : "refused") + " " + message);

            var branches = new DALDARA_BranchMaster();
            // The branch query runs whatever the login outcome. A null table is printed as 0 rows.
            DataTable table = branches.BranchMaster(userName, password, dataString, firmNumber, 0, "", "", "", "RESPONSE");
            Console.WriteLine("BranchMaster: " + (table == null ? 0 : table.Rows.Count) + " row(s). " + branches.BranchMaster_ErrorMessage);
            // The exit code depends only on the login: 0 when granted, 1 when refused.
            return loggedIn ? 0 : 1;
        }
    }
}
