/*
 * Runs the debtor and creditor ageing report for a family code range by handing the work to
 * DALDARA_DebitorsCreditorsAgeingAnalysis. After its own MethodCheck, it copies the family range
 * values into properties of a new report object and passes this instance to SetLoginProperty. It
 * then calls the report with the date, the twelve limits, DrCr, year and amount, and leaves the
 * customer range string arguments empty. The error message flows through by ref, and an empty
 * message means success.
 */
using System;
using System.Data;
namespace sydaRio.Class.Reports.MIS
{
    public sealed class DALDARA_FamilywiseDebitorsCreditorsAgeingAnalysis : Utility.DALDARA_Connection
    {
        /// <summary>
        /// Works as a wrapper around DALDARA_DebitorsCreditorsAgeingAnalysis with twelve ageing bucket
        /// limits passed through unchanged.
        /// </summary>
        public DataTable FamilywiseDebitorsCreditorsAgeingAnalysis(string UserName, string Password, string DataString, int FirmNumber, DateTime AgeingDate, int AgeingNumber1, int AgeingNumber2, int AgeingNumber3, int AgeingNumber4, int AgeingNumber5, int AgeingNumber6, int AgeingNumber7, int AgeingNumber8, int AgeingNumber9, int AgeingNumber10, int AgeingNumber11, int AgeingNumber12, string DrCr, string FinancialYear, string FromFamilyCode, string ToFamilyCode, string FromFamilyName, string ToFamilyName, string UDSFamilyCode, decimal Amount, string FiredFrom, ref string FamilywiseDebitorsCreditorsAgeingAnalysis_ErrorMessage)
        {
            DataTable dtb = new DataTable();
            try
            {
                // Seting Propertise
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;

                // Check Authantication
                if (!MethodCheck(FiredFrom, FirmNumber, ref FamilywiseDebitorsCreditorsAgeingAnalysis_ErrorMessage))
                {
                    return new DataTable();
                }
                // Seting Propertise
                DALDARA_DebitorsCreditorsAgeingAnalysis P = new DALDARA_DebitorsCreditorsAgeingAnalysis();
                // The family range goes in through these properties, not through the range
                // arguments of the call below, which are empty; FromFamilyCode feeds CustomerCode,
                // ToFamilyCode feeds CustomerName, ToFamilyName feeds AccountName and
                // FromFamilyName feeds AccountCode.
                P.CustomerCode = FromFamilyCode;
                P.CustomerName = ToFamilyCode;
                P.AccountName = ToFamilyName;
                P.AccountCode = FromFamilyName;
                P.ReportTitle = UDSFamilyCode;

                // This must come after the properties above and before the report call; it
                // receives this instance, whose login fields were set at the top.
                P.SetLoginProperty(this);

                // Caling Method
                dtb = P.DebitorsCreditorsAgeingAnalysis(UserName, Password, DataString, FirmNumber, AgeingDate, AgeingNumber1, AgeingNumber2, AgeingNumber3, AgeingNumber4, AgeingNumber5, AgeingNumber6, AgeingNumber7, AgeingNumber8, AgeingNumber9, AgeingNumber10, AgeingNumber11, AgeingNumber12, DrCr, FinancialYear, string.Empty, string.Empty, string.Empty, string.Empty, Amount, FiredFrom, false, null, null, ref FamilywiseDebitorsCreditorsAgeingAnalysis_ErrorMessage);
                // Check Error
                if (string.Equals(FamilywiseDebitorsCreditorsAgeingAnalysis_ErrorMessage, string.Empty))
                {
                    dtb.TableName = "FamilywiseDebitorsCreditorsAgeingAnalysis";
                    FamilywiseDebitorsCreditorsAgeingAnalysis_ErrorMessage = string.Empty;
                }
                return dtb;
            }
            catch (Exception err)
            {
                // The table returned here is the empty one made at the start unless the inner call
                // had already replaced it.
                FamilywiseDebitorsCreditorsAgeingAnalysis_ErrorMessage = BuildErrorMessage(err, 0, "Class_Reports_MIS_FamilywiseDebitorsCreditorsAgeingAnalysis", "FamilywiseDebitorsCreditorsAgeingAnalysis");
                return dtb;
            }
        }
    }
}
