/*
 * Holds details about the client machine, namely its name, IP address, OS, OS user, 64-bit flag
 * and processor, as plain settable fields with no validation. An instance is handed to
 * DALDARA_Login.Login, which forwards it unchanged to the base request.
 */
using System.Data.SqlClient;
using Microsoft.SqlServer.Server;
using System.Net.NetworkInformation;

namespace sydaRio.Class.Utility
{
    public sealed class UserComputerDetails
    {
        private string pc_name;
        private string ip_address;
        private string os_name;
        private string os_user;
        private int is_64_os;
        private string cpu;
        public string Computername
        {
            set
            {
                pc_name = value;
            }
            get
            {
                return pc_name;
            }
        }

        /// <summary>
        /// The address is kept as a string, so it is never parsed or checked, and any text,
        /// including null, is stored as given.
        /// </summary>
        public string Ipaddress
        {
            set
            {
                ip_address = value;
            }
            get
            {
                return ip_address;
            }
        }

        public string OS
        {
            set
            {
                os_name = value;
            }
            get
            {
                return os_name;
            }
        }

        public string OSuser
        {

            set
            {
                os_user = value;
            }
            get
            {
                return os_user;
            }
        }

        /// <summary>
        /// The flag is an int rather than a bool, so any value is accepted and nothing here
        /// restricts it to 0 or 1.
        /// </summary>
        public int Is64BitOS
        {
            set
            {
                is_64_os = value;
            }
            get
            {
                return is_64_os;
            }
        }

        public string Processor
        {
            set
            {
                cpu = value;
            }
            get
            {
                return cpu;
            }
        }
    }
}
