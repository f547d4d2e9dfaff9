/*
 * Reads SMS message detail rows and sends delete requests for them through the inherited
 * DALDARA_Connection members. Each public method copies the caller's user name, password and data
 * string into the inherited connection fields and stores the firm number before any database call.
 * The read path must pass MethodCheck first. It then runs a query built from shared csCommonClass
 * fragments and checks the returned status prefix. Results reach the caller twice: as the return
 * value and through the ref error-message string. Failures on the read path give an empty
 * DataTable rather than null.
 */
using System;
using System.Linq;
using System.Collections;
using System.Data;
using sydaRio.Class.Utility;
using Oracle.ManagedDataAccess.Client;
using System.Security.Cryptography;






namespace sydaRio.Class.Masters
{
   public sealed class DALDARA_SMSMessageDetails : DALDARA_Connection
    {
       /// <summary>
       /// Holds the firm number from the most recent call on this instance, so concurrent calls on
       /// one instance overwrite each other's value.
       /// </summary>
       private int FirmNumber;
       public DALDARA_SMSMessageDetails()
       {

       }

       public DataTable SMSMessageDetails(string UserName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string SMSMessageDetails_ErrorMessge)
       {
           try
           {
               DataTable dtblResult = new DataTable();
               string Status = string.Empty;
               string QueryString = string.Empty;
               this.OraUserName = UserName;
               this.OraPassword = Password;
               this.OraDataString = DataString;
               this.FirmNumber = FirmNumber;

               // When the check fails, the message that MethodCheck wrote through the ref
               // parameter is left in place for the caller.
               if (!MethodCheck(FiredFrom, FirmNumber, ref SMSMessageDetails_ErrorMessge))
                   return (new DataTable());
                   // The query text is the three csCommonClass fragments joined in order with
                   // nothing between them; ExecuteQuery reports its outcome in Status.
                   QueryString = "";
                   QueryString = QueryString + csCommonClass.Flower1;
                   QueryString = QueryString + csCommonClass.Flower2;
                   QueryString = QueryString + csCommonClass.Flower3;
               dtblResult = ExecuteQuery(QueryString, ref Status);

               // Only the first csComplete.Length characters of Status are compared, ignoring
               // case, so a status that starts with the completion marker and carries extra text
               // still counts as success. A Status shorter than the marker makes Substring throw,
               // which falls to the catch block and yields an empty table.
               if (string.Compare(Status.Substring(0, csCommonClass.csComplete.Length), csCommonClass.csComplete, true) != 0)
               {
                   SMSMessageDetails_ErrorMessge = "There is problm to data from database " + Status + GetCurrectMethodName();
                   return (new DataTable());
               }
               else
               {
                SMSMessageDetails_ErrorMessge = csCommonClass.csComplete;
                // The STATUSDESC column is adjusted in place on dtblResult, so callers receive the
                // table after that change.
                DataSetComonMethod.SetDataColumnToComboBoxColumn(dtblResult, "STATUSDESC");

                return (dtblResult);

               }

           }
           catch (Exception ex)
           {
               // The class and method names are passed as literals, so renaming either one needs
               // this call updated by hand.
               SMSMessageDetails_ErrorMessge = BuildErrorMessage(ex, csCommonClass.ResourceId, "DALDARA_SMSMessageDetails", "SMSMessageDetails");
               return (new DataTable());
           }
       }

       /// <summary>
       /// Used To Delete SMS Message Details Data
       /// </summary>
       public string AddEditDelete(string UserName, string Password, string DataString, int FirmNumber, string EntryMode,int SMSOutPutType,
            string SMSMessage, ref string SMSMessageDetails_ErrorMessge)
       {
           try
           {
               string Status = string.Empty;
               string ReturnValue = string.Empty;

               this.OraUserName = UserName;
               this.OraPassword = Password;
               this.OraDataString = DataString;

               this.FirmNumber = FirmNumber;

               
               ArrayList alParameters = new ArrayList();
               // Each entry is the QueryParameter prefix followed by a name, and optionally
               // QueryEqual and a value, e.g. FirmNumber 5 gives prefix + "FirmNumber" +
               // QueryEqual + "5".
               alParameters.Add(csCommonClass.QueryParameter + "EntryMode");

               // Only the delete entry mode reaches the stored procedure; any other mode reports
               // csComplete without touching the database.
               if(EntryMode.Equals(csCommonClass.EnDelete))
               { alParameters.Add(csCommonClass.QueryParameter + "SMSOutPutType");
               }
               else
               {
                   SMSMessageDetails_ErrorMessge = csCommonClass.csComplete;
                   return  SMSMessageDetails_ErrorMessge;
               }
               alParameters.Add(csCommonClass.QueryParameter + "FirmNumber" + csCommonClass.QueryEqual + FirmNumber);
             alParameters.Add(csCommonClass.QueryParameter + "SMSOutPutType" + csCommonClass.QueryEqual + SMSOutPutType);
             alParameters.Add(csCommonClass.QueryParameter + "SMSMessage" + csCommonClass.QueryEqual + SMSMessage);

               // The procedure's Status becomes both the ref message and the return value.
               ReturnValue = ExecuteParameterizedQuery("SP_SMSMESSAGEDETAILSPRO_AED", alParameters, ref Status);

               SMSMessageDetails_ErrorMessge = Status;

               return SMSMessageDetails_ErrorMessge;
           }

           catch (Exception ex)
           {
               SMSMessageDetails_ErrorMessge = BuildErrorMessage(ex, csCommonClass.ResourceId, "DALDARA_SMSMessageDetails", "AddEditDelete");
               return SMSMessageDetails_ErrorMessge;
           }
       }
    }


}
