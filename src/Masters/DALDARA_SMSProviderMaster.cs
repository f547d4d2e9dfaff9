/*
 * Lists SMS providers and adds, edits or deletes provider rows through the inherited
 * DALDARA_Connection members. Both methods load the caller's credentials into the inherited
 * connection fields and must pass MethodCheck before any query runs. AddEditDelete encodes the
 * change as a command string whose shape depends on the entry mode. Every string field in that
 * command goes through EscapeLiteral. The Status from ExecuteQuery is returned and also written to
 * the ref message. Read failures return an empty DataTable, and write failures return the message
 * built from the exception.
 */
using System;
using System.Linq;
using System.Data;
using sydaRio.Class.Utility;
using Oracle.ManagedDataAccess.Client;
using System.Security.Cryptography;






namespace sydaRio.Class.Masters
{
   public sealed class DALDARA_SMSProviderMaster : DALDARA_Connection
    {
       
       public DALDARA_SMSProviderMaster()
       {

       }

       public DataTable SMSProviderMaster(string UserName, string Password, string DataString, int FirmNumber, string FiredFrom, ref string SMSProviderMaster_ErrorMessage)
       {
           try
           {
               DataTable dtblResult = new DataTable();
               string Status = string.Empty;
               string QueryString = string.Empty;
               this.OraUserName = UserName;
               this.OraPassword = Password;
               this.OraDataString = DataString;

               // A failed check returns an empty table and keeps the message that MethodCheck set
               // through the ref parameter.
               if (!MethodCheck(FiredFrom, FirmNumber, ref SMSProviderMaster_ErrorMessage))
                   return (new DataTable());
                   // The provider table name sits between the shared Flower1 and Flower3
                   // fragments.
                   QueryString = "";
                   QueryString = QueryString + csCommonClass.Flower1;
                   QueryString = QueryString + "SMSPROVIDER";
                   QueryString = QueryString + csCommonClass.Flower3;
               dtblResult = ExecuteQuery(QueryString, ref Status);

               // A case-insensitive prefix match against csComplete decides success. A Status
               // shorter than csComplete makes Substring throw into the catch block.
               if (string.Compare(Status.Substring(0, csCommonClass.csComplete.Length), csCommonClass.csComplete, true) != 0)
               {
                   SMSProviderMaster_ErrorMessage = "There is problm to data from database " + Status + GetCurrectMethodName();
                   return (new DataTable());
               }
               else
               {
                SMSProviderMaster_ErrorMessage = csCommonClass.csComplete;
                #region DataTableConvarted
                // The SMSPROVIDERDESC column is adjusted in place before the table is returned.
                DataSetComonMethod.SetDataColumnToComboBoxColumn(dtblResult, "SMSPROVIDERDESC");
                #endregion
                return (dtblResult);

               }

           }
           catch (Exception ex)
           {
               SMSProviderMaster_ErrorMessage = BuildErrorMessage(ex, csCommonClass.ResourceId, "DALDARA_SMSProviderMaster", "SMSProviderMaster");
               return (new DataTable());
           }
       }

       /// <summary>
       /// Used To Add Edit  And Delete ,SMS Provider Master Data
       /// </summary>
       public string AddEditDelete(string UserName, string Password, string DataString, int FirmNumber, string EntryMode,
    int SMSProvider, string SMSProviderLink, string SMSUseridCaption, string SMSUserID, string SMSUserPwdCaption, string SMSUserPwd, string PhonenoCaption,
    string TextCaption, string Messagesender, string Feedid,
     string FiredFrom, ref string SMSProviderMaster_ErrorMessage)
       {
           try
           {
               string Status = string.Empty;
               string AddEditDeleteData = string.Empty;

               this.OraUserName = UserName;
               this.OraPassword = Password;
               this.OraDataString = DataString;

               // When this check fails, the method returns an empty string, not a status, while
               // the ref message carries MethodCheck's text.
               if (!MethodCheck(FiredFrom, FirmNumber, ref SMSProviderMaster_ErrorMessage))
                   return (string.Empty);

               // An unrecognised mode reports csComplete and skips the database entirely.
               if (EntryMode.Equals(csCommonClass.EnAdd) ||
                   EntryMode.Equals(csCommonClass.EnEdit) ||
                   EntryMode.Equals(csCommonClass.EnDelete))
               {

                   // The add command lists the column names, then " IN ", then a parenthesised
                   // list of quoted values in the same column order. For example, provider 3 with
                   // link a'b gives ('3','a''b',...).
                   if (EntryMode.Equals(csCommonClass.EnAdd))
                   {
                       AddEditDeleteData = string.Empty;
                       AddEditDeleteData = AddEditDeleteData + "&SMSPROVIDERDATA=SMSPROVIDER";
                       AddEditDeleteData = AddEditDeleteData + ",SMSPROVIDERLINK,SMSUSERIDCAPTION,SMSUSERID";
                       AddEditDeleteData = AddEditDeleteData + ",SMSUSERPWDCAPTION,SMSUSERPWD,PHONENOCAPTION,TEXTCAPTION,MESSAGESENDER,FEEDID";
                       AddEditDeleteData = AddEditDeleteData + " IN ";
                       AddEditDeleteData = AddEditDeleteData + String.Format("('{0}','{1}','{2}','{3}',", SMSProvider,
EscapeLiteral(SMSProviderLink),
EscapeLiteral(SMSUseridCaption),EscapeLiteral(SMSUserID));
                       AddEditDeleteData = AddEditDeleteData + String.Format("'{0}','{1}','{2}','{3}','{4}','{5}')",
EscapeLiteral(SMSUserPwdCaption),EscapeLiteral(SMSUserPwd),EscapeLiteral(PhonenoCaption),EscapeLiteral(TextCaption),EscapeLiteral(Messagesender),EscapeLiteral(Feedid)
                            );

                   }
                   else if (EntryMode.Equals(csCommonClass.EnEdit))
                   {
                       // The edit command is a comma-separated list of quoted assignments,
                       // followed by "~SMSPROVIDER=" and the unquoted provider number that selects
                       // the row.
                       AddEditDeleteData = string.Empty;

                       AddEditDeleteData = AddEditDeleteData + "&SMSPROVIDERDATA=";
                       AddEditDeleteData = AddEditDeleteData + String.Format("SMSPROVIDERLINK='{0}',SMSUSERIDCAPTION='{1}',SMSUSERID='{2}',", EscapeLiteral(SMSProviderLink), EscapeLiteral(SMSUseridCaption), EscapeLiteral(SMSUserID));
                       AddEditDeleteData = AddEditDeleteData + String.Format("SMSUSERPWDCAPTION='{0}',SMSUSERPWD='{1}',PHONENOCAPTION='{2}',", EscapeLiteral(SMSUserPwdCaption), EscapeLiteral(SMSUserPwd), EscapeLiteral(PhonenoCaption));
                       AddEditDeleteData = AddEditDeleteData + String.Format("TEXTCAPTION='{0}',MESSAGESENDER='{1}',FEEDID='{2}'", EscapeLiteral(TextCaption), EscapeLiteral(Messagesender), EscapeLiteral(Feedid));
                       AddEditDeleteData = AddEditDeleteData + String.Format("~SMSPROVIDER={0}", SMSProvider);
                   }

                   else if (EntryMode.Equals(csCommonClass.EnDelete))
                   {
                       // The delete command carries no assignments, only the "~SMSPROVIDER=" key
                       // part.
                       AddEditDeleteData = string.Empty;
                       AddEditDeleteData = AddEditDeleteData + "&SMSPROVIDERDATA=";
                       AddEditDeleteData = AddEditDeleteData + String.Format("~SMSPROVIDER={0}", SMSProvider);

                   }
               }
               else
               {
                   SMSProviderMaster_ErrorMessage = csCommonClass.csComplete;
                   return SMSProviderMaster_ErrorMessage;
               }
      // All three modes go through ExecuteQuery. The returned table is not read further, and
      // Status alone carries the outcome.
      DataTable ReturnValue = ExecuteQuery(AddEditDeleteData, ref Status);

      SMSProviderMaster_ErrorMessage = Status;

               return SMSProviderMaster_ErrorMessage;

           }

           catch (Exception ex)
           {
               SMSProviderMaster_ErrorMessage = BuildErrorMessage(ex, csCommonClass.ResourceId, "DALDARA_SMSProviderMaster", "AddEditDelete");
               return SMSProviderMaster_ErrorMessage;
           }
       }

       /// <summary>
       /// Doubles each single quote so that it does not end the surrounding '...' literal in the
       /// built command, e.g. O'Neil becomes O''Neil. A null value becomes an empty string, which
       /// is then written as ''.
       /// </summary>
       private static string EscapeLiteral(string value)
       {
           return value == null ? string.Empty : value.Replace("'", "''");
       }

   

    }

}
