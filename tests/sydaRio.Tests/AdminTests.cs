using sydaRio.Class.Admin;
using Xunit;

namespace sydaRio.Tests
{
    /// <summary>
    /// Every test class in this collection shares it, so xUnit runs them one after another and
    /// never in parallel. This matters because they clear and refill the same tables.
    /// </summary>
    [Collection("Behind the gate")]
    public class AdminTests
    {
        [Fact]
        public void UserDetailsBuildsEachOperatorsRightsRow()
        {
            // The OP2 row and firm 8's OP9 row must not come back. Only firm 7's two OP1 rows make
            // the result.
            StandIn.Execute("DELETE FROM EMS_FIRM.OPERATOR_RIGHTS_PARENT; INSERT INTO EMS_FIRM.OPERATOR_RIGHTS_PARENT (FIRMNO, OPERATOR_ID, PRIORITY, OPERATOR, LOGIN_FLAG, OPERATOR_FLAG) VALUES " +
                "(7, 'OP1', '1', 'Asha', 'Y', 'N'), (7, 'OP1', '2', 'Clerk', NULL, 'Y'), (7, 'OP2', '1', 'Ravi', 'N', 'N'), (8, 'OP9', '1', 'Other firm', 'Y', 'Y')");
            string message = string.Empty;
            var job = new DALDARA_UserDetails();

            var rights = job.UserDetails(StandIn.UserName, StandIn.Password, StandIn.DataSource, 7, "OP1", StandIn.FiredFrom, ref message);

            Assert.Equal("Success", message);
            Assert.Equal(2, rights.Rows.Count);
            Assert.Equal("OP1", rights.Rows[0]["Operator_ID"]);
            Assert.Equal("Asha", rights.Rows[0]["Operator_Name"]);
            // A LOGIN_FLAG 'Y' with OPERATOR_FLAG 'N' gives "L". A NULL login with OPERATOR_FLAG
            // 'Y' gives "O,U".
            Assert.Equal("L", rights.Rows[0]["Credit_Bs_Party_Code"]);
            Assert.Equal("Clerk", rights.Rows[1]["Reason_Description"]);
            Assert.Equal("O,U", rights.Rows[1]["Credit_Bs_Party_Code"]);

            // An operator with no rows gives null rather than an empty table.
            Assert.Null(job.UserDetails(StandIn.UserName, StandIn.Password, StandIn.DataSource, 7, "NOBODY", StandIn.FiredFrom, ref message));
            Assert.StartsWith("Invalid User Name/Password.", message);
        }
    }
}
