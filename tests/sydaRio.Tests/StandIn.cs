using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using HarmonyLib;
using MySqlConnector;
using sydaRio.Class.Utility;
using Xunit;

// The gate patch is process-wide, so collections run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace sydaRio.Tests
{
    /// <summary>
    /// The stand-in database, as the settings that stubs/start-services.sh reads point at it.
    /// </summary>
    public static class StandIn
    {
        public static readonly string DataSource = Setting("SYDARIO_DB_HOST", "localhost") + ":" + Setting("SYDARIO_DB_PORT", "3306");
        public static readonly string UserName = Setting("SYDARIO_DB_USER", "sydario");
        public static readonly string Password = Setting("SYDARIO_DB_PASSWORD", "sydario");
        public const string FiredFrom = "RESPONSE";
        public static readonly string FtpServerPath = "ftp://" + Setting("SYDARIO_DB_HOST", "localhost") + ":" + Setting("SYDARIO_FTP_PORT", "2121") + "/";
        public static readonly string FtpRoot = Setting("SYDARIO_FTP_ROOT", "/tmp/sydario-ftp-" + Setting("SYDARIO_FTP_PORT", "2121"));

        private static string Setting(string name, string fallback)
        {
            return Environment.GetEnvironmentVariable(name) ?? fallback;
        }

        private static string ConnectionString
        {
            get
            {
                string[] hostPort = DataSource.Split(':');
                return new MySqlConnectionStringBuilder { Server = hostPort[0], Port = uint.Parse(hostPort[1]), UserID = UserName, Password = Password, Database = UserName }.ConnectionString;
            }
        }

        /// <summary>Runs SQL on the stand-in to write or clear a test's rows.</summary>
        public static void Execute(string sql)
        {
            using (var connection = new MySqlConnection(ConnectionString))
            using (var command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public static DataTable Query(string sql)
        {
            var table = new DataTable();
            using (var connection = new MySqlConnection(ConnectionString))
            using (var adapter = new MySqlDataAdapter(sql, connection))
            {
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>A column's values as text, in order.</summary>
        public static string[] Column(DataTable table, string column)
        {
            return table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).OrderBy(v => v).ToArray();
        }

        /// <summary>A local folder for a job's download; the jobs end it with "\" before joining the file name.</summary>
        public static string LocalFolder(string name)
        {
            return Path.Combine(Path.GetTempPath(), "sydario-" + name) + "\\";
        }

        /// <summary>Points the firm's FTP server row of p4056 at the stand-in FTP server.</summary>
        public static void FtpServerOf(int firm)
        {
            Execute(string.Format("DELETE FROM p4056 WHERE Company_Code = {0}; INSERT INTO p4056 (Company_Code, FTPServerPath, FTPUserName, FTPPassword) VALUES ({0}, '{1}', '', '')", firm, FtpServerPath));
        }

        /// <summary>For the jobs that take no credentials: the connection's own fields, set as a caller inside the library would.</summary>
        public static T Connected<T>(T job) where T : DALDARA_Connection
        {
            foreach (var pair in new[] { ("OraUserName", UserName), ("OraPassword", Password), ("OraDataString", DataSource) })
                typeof(DALDARA_Connection).GetProperty(pair.Item1, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(job, pair.Item2);
            return job;
        }
    }

    /// <summary>
    /// Tests begin behind the licence gate: MethodCheck is patched, in this test process only, to let
    /// the call through. The licence check itself stays as it is in the library.
    /// </summary>
    public sealed class BehindGate : IDisposable
    {
        private static readonly Harmony harmony = new Harmony("sydaRio.Tests.BehindGate");
        private static readonly MethodInfo methodCheck = typeof(DALDARA_Connection).GetMethod("MethodCheck", BindingFlags.Instance | BindingFlags.NonPublic);

        public BehindGate()
        {
            harmony.Patch(methodCheck, prefix: new HarmonyMethod(typeof(BehindGate).GetMethod(nameof(Pass), BindingFlags.Static | BindingFlags.NonPublic)));
        }

        private static bool Pass(ref bool __result)
        {
            __result = true;
            return false;
        }

        public void Dispose()
        {
            harmony.Unpatch(methodCheck, HarmonyPatchType.Prefix, harmony.Id);
        }
    }

    [CollectionDefinition("Behind the gate")]
    public sealed class BehindGateCollection : ICollectionFixture<BehindGate> { }

}
