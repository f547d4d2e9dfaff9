/*
 * Produces the payment report by running the receipt query with TransactionType set to "P", so
 * payments get the same filters, columns, grouping and ordering as receipts. All arguments,
 * including credentials and the ref message, are forwarded unchanged, and the receipt method fills
 * the message.
 */
using System;
using System.Web;
using System.Data;
using Oracle.ManagedDataAccess.Client;

using sydaRio.Class.Utility;

using System.Data.SqlClient;
 
namespace sydaRio.Class.Reports
{
    public sealed class DALDARA_CashBankPayment : DALDARA_Connection
    {
        #region CashBankPayment()
        public DataTable CashBankPayment(
                                        string UserName,
                                        string Password,
                                        string DataString,
                                        int FirmNumber,
                                        DateTime FromCBDate,
                                        DateTime ToCBDate,
                                        string FromAccountNumber,
                                        string ToAccountNumber,
                                        string FromAccountName,
                                        string ToAccountName,
                                        string FromVoucherNumber,
                                        string ToVoucherNumber,
                                        string UDSAccountNumber,
                                        string FinancialYear,
                                        string FiredFrom,
                                        ref string CashBankPayment_ErrorMessage)
        {
            DataTable quiResult = new DataTable();            
            try
            {                         
                // TransactionType must be set before the call, because CashBankReceipt reads it
                // while building the CB_TYPE condition.
                DALDARA_CashBankReceipt rcptTranFactory = new DALDARA_CashBankReceipt();
                rcptTranFactory.TransactionType = "P";
                quiResult = rcptTranFactory.CashBankReceipt(UserName, Password, DataString, FirmNumber, FromCBDate,ToCBDate, FromAccountNumber, ToAccountNumber, FromAccountName, ToAccountName,
                    FromVoucherNumber, ToVoucherNumber, UDSAccountNumber,FinancialYear, FiredFrom, ref CashBankPayment_ErrorMessage);                
                // Any message other than exactly "SUCCESS" is returned as is, together with the
                // receipt method's table, which is empty after a validation or query failure.
                if (CashBankPayment_ErrorMessage != "SUCCESS") return quiResult;
                quiResult.TableName = "SUCCESS";                
                CashBankPayment_ErrorMessage = "SUCCESS";
                return quiResult;
            }
            catch (Exception ex)
            {
                // An exception raised at this level is reported under this method's name.
                CashBankPayment_ErrorMessage = this.BuildErrorMessage(ex, 0, "CashBankPayment", "SUCCESS");
                return quiResult;
            }
        }
        #endregion CashBankPayment() --
    }
}
