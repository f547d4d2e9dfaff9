/*
 * Reads link data from a database and refreshes link state for the current account. QueryLinkRow
 * builds SQL text from stored fragments around an account value and gets a DbConnection through
 * cached dynamic call sites. It then resets that connection's connection string, fills a DataTable
 * through a reflectively created adapter, and copies four columns of a row into the caller's ref
 * arguments. RefreshLinkState copies credential values into fields, tests a query, and on success
 * stores the result of a three-parameter query in cachedToken. Neither method rethrows:
 * QueryLinkRow logs failures, while RefreshLinkState records them in lastErrorMessage.
 */
namespace sydaRio.Class.Utility {
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.Common;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;
    using Support;

    public sealed partial class DALDARA_LDLink : DALDARA_Connection {
        /// <summary>
        /// The ref arguments keep the caller's values when too few rows come back or when anything
        /// throws before they are assigned.
        /// </summary>
        private void QueryLinkRow(ref string firstColumn, ref string secondColumn, ref string thirdColumn, ref int fourthColumn) {
            try {
                string s = string.Empty;
                DataTable query = new DataTable();
                s = "";
                // The account value is spliced directly into the command text between two stored
                // fragments.
                s = string.Concat(s, EmbeddedStringReader.ReadString(29344), AccountIdProvider.Invoke(this), EmbeddedStringReader.ReadString(29552));
                query = new DataTable();
                // Both call sites are bound once and kept in static fields, so later calls reuse
                // the same binding.
                if (DALDARA_LDLink.CallSiteCache.DbConnectionCallSite == null) {
                    DALDARA_LDLink.CallSiteCache.DbConnectionCallSite = CallSite<Func<CallSite, object, DbConnection>>.Create(Binder.Convert((CSharpBinderFlags)EmbeddedBlobReader.ReadInt(3096), typeof(DbConnection), typeof(DALDARA_LDLink)));
                }
                Func<CallSite, object, DbConnection> target = DALDARA_LDLink.CallSiteCache.DbConnectionCallSite.Target;
                CallSite<Func<CallSite, object, DbConnection>> site = DALDARA_LDLink.CallSiteCache.DbConnectionCallSite;
                if (DALDARA_LDLink.CallSiteCache.ObjectCallSite == null) {
                    int binderFlags = EmbeddedBlobReader.ReadInt(3100);
                    string memberName = EmbeddedStringReader.ReadString(3684);
                    Type context = typeof(DALDARA_LDLink);
                    CSharpArgumentInfo[] arguments = new CSharpArgumentInfo[EmbeddedBlobReader.ReadInt(3104)];
                    arguments[EmbeddedBlobReader.ReadInt(3108)] = CSharpArgumentInfo.Create((CSharpArgumentInfoFlags)EmbeddedBlobReader.ReadInt(3112), TextStore.Text);
                    DALDARA_LDLink.CallSiteCache.ObjectCallSite = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember((CSharpBinderFlags)binderFlags, memberName, null, context, arguments));
                }
                // The member bound above is invoked dynamically on the object from
                // InstanceHolder093, and the result is converted to DbConnection.
                DbConnection connection = target(site, DALDARA_LDLink.CallSiteCache.ObjectCallSite.Target(DALDARA_LDLink.CallSiteCache.ObjectCallSite, InstanceHolder093.InvokeStub(this)));
                // ADO.NET forbids setting ConnectionString on an open connection, so a connection
                // in the matching state is closed first.
                if ((int)connection.State == EmbeddedBlobReader.ReadInt(3116)) {
                    connection.Close();
                }
                DbCommand command = connection.CreateCommand();
                connection.ConnectionString = string.Format(EmbeddedStringReader.ReadString(9097), InstanceHolder094.Invoke(this));
                connection.Open();
                command.CommandText = s;
                command.CommandType = (CommandType)EmbeddedBlobReader.ReadInt(3120);
                command.Connection = connection;
                // The adapter type is found by rewriting part of the connection's type name and
                // loading it from the same assembly, so it matches whichever provider supplied the
                // connection.
                DbDataAdapter adapter = (DbDataAdapter)Activator.CreateInstance(connection.GetType().Assembly.FullName, connection.GetType().FullName.Replace(EmbeddedStringReader.ReadString(9294), EmbeddedStringReader.ReadString(9315))).Unwrap();
                adapter.SelectCommand = command;
                int rowCount = adapter.Fill(query);
                connection.Close();
                // If the row count does not exceed the stored threshold, no ref argument is
                // written.
                if (query.Rows.Count > EmbeddedBlobReader.ReadInt(3124)) {
                    firstColumn = query.Rows[EmbeddedBlobReader.ReadInt(3128)][EmbeddedStringReader.ReadString(29555)].ToString().Trim();
                    secondColumn = query.Rows[EmbeddedBlobReader.ReadInt(3132)][EmbeddedStringReader.ReadString(29574)].ToString().Trim();
                    thirdColumn = query.Rows[EmbeddedBlobReader.ReadInt(3136)][EmbeddedStringReader.ReadString(29595)].ToString().Trim();
                    // Convert.ToInt32 throws on non-integer text, and the catch below then runs
                    // after the first three arguments were already set.
                    fourthColumn = Convert.ToInt32(query.Rows[EmbeddedBlobReader.ReadInt(3140)][EmbeddedStringReader.ReadString(29624)].ToString());
                }
            } catch (Exception exception) {
                // The exception is only logged, so a caller cannot tell a failure apart from an
                // empty result.
                ErrorLogger.Log(InstanceHolder077.Invoke(InstanceHolder002.Invoke()) + EmbeddedStringReader.ReadString(29315), exception.Message + SingletonHolder96.Current());
            }
        }

        internal void RefreshLinkState() {
            try {
                // An empty connection value skips everything and leaves lastErrorMessage as it
                // was.
                if (string.IsNullOrEmpty(InstanceHolder094.Invoke(this))) {
                    return;
                }
                // These fields are set before the test query runs.
                this.OraDataString = SingletonHolder011.Invoke(this);
                this.OraPassword = StaticHolder087.Invoke(this);
                this.OraUserName = SingletonHolder51.Invoke(this);
                // lastErrorMessage is passed by ref so TryRunQuery can write its own message
                // there.
                if (this.TryRunQuery(InstanceHolder094.Invoke(this), ref this.lastErrorMessage)) {
                    ArrayList ns_table = new ArrayList();
                    ns_table.Clear();
                    int nyear = ns_table.Add(EmbeddedStringReader.ReadString(29647));
                    int nyearp = ns_table.Add(EmbeddedStringReader.ReadString(29672));
                    ArrayList list2 = ns_table;
                    string str2 = EmbeddedStringReader.ReadString(29695);
                    int index = ClientAddress.Invoke(this);
                    // The third parameter joins a stored prefix with the number from
                    // ClientAddress, converted to text.
                    int beg = list2.Add(str2 + Convert.ToString(index));
                    // cachedToken goes in by ref but is then overwritten by the return value.
                    this.cachedToken = this.ExecuteParameterizedQuery(EmbeddedStringReader.ReadString(29730), ns_table, ref this.cachedToken);
                } else {
                    this.lastErrorMessage = EmbeddedStringReader.ReadString(1692) + this.FailureText;
                }
            } catch (Exception exception) {
                this.lastErrorMessage = exception.Message;
            }
        }
    }
}
