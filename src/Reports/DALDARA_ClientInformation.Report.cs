/*
 * Builds a DataSet of client information by storing the connection and request values on the
 * instance, checking them with MethodCheck, and then running up to ten worker methods on separate
 * threads. The workers and this method share the instance's DataTable fields and message strings.
 * This method polls until every worker thread has stopped, been aborted or never been started, or
 * until any shared message string becomes non-empty. It then aborts all threads and joins the
 * messages; any text means an empty DataSet is returned, otherwise copies of the ten tables are
 * returned. An exception at any point is logged, turned into a message by BuildErrorMessage and
 * answered with an empty DataSet.
 */
using System;
using System.Data;
using System.Reflection;
using System.Threading;
using Support;
using sydaRio.Class.Utility;
namespace sydaRio.Class.Reports
{
    public sealed partial class DALDARA_ClientInformation : DALDARA_Connection
    {
        /// <summary>
        /// The Is… flags pick which optional workers run; the client master worker and the services
        /// worker always run. Every failure path, whether a failed check, a worker message or an
        /// exception, returns an empty DataSet rather than throwing.
        /// </summary>
        public DataSet ClientInformation(string UserName, string Password, string DataString, string ClientCode, bool IsHolding, bool IsTransaction, bool IsLedgerBalance, bool IsInstruction, bool IsFees, bool IsSignature, bool IsDemat, bool IsRemat, int FirmNumber, string FinancialYear, string FiredFrom)
        {
            DataSet dstClientInformation = new DataSet();
            // This string receives the check result by reference and later the joined worker
            // messages; whether it is empty decides if any tables are returned.
            string ClientInformation_ErrorMessage = string.Empty;
            try
            {
                // The worker threads started below run on this same instance, so every value they
                // may read is stored in these fields before any thread is started.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                this.recordCount = FirmNumber;
                this.clientCode2 = FinancialYear;
                this.branchCode = FiredFrom;
                this.clientCode = ClientCode;
                if (this.loggingEnabled)
                    ErrorLogger.Log(string.Format("{0} : {1}===>>{2}", MethodBase.GetCurrentMethod().Name, this.clientCode, DateTime.Now), string.Format("Start===>>{0}", DateTime.Now));
                // When the check fails, the method returns at once with the still-empty DataSet,
                // and no thread has been created or started.
                if (!this.MethodCheck(FiredFrom, FirmNumber, ref ClientInformation_ErrorMessage))
                {
                    return dstClientInformation;
                }
                if (this.loggingEnabled)
                    ErrorLogger.Log(string.Format("{0} : {1}===>>{2}", MethodBase.GetCurrentMethod().Name, this.clientCode, DateTime.Now), string.Format("Login Successful.===>>{0}", DateTime.Now));
                if (this.loggingEnabled)
                    ErrorLogger.Log(string.Format("{0} : {1}===>>{2}", MethodBase.GetCurrentMethod().Name, this.clientCode, DateTime.Now), string.Format("Batch Process Start.===>>{0}", DateTime.Now));

                // Threads are created for all ten workers even when their flag is off. An
                // unstarted thread reports Unstarted, which the wait loop counts as finished, so
                // skipped workers never hold up the wait.
                Thread thrOne = new Thread(thrProcOne);
                Thread thrTwo = new Thread(RunReport);
                Thread thrThree = new Thread(FetchClientLedger);
                Thread thrFour = new Thread(FetchClientTransactions);
                Thread thrFive = new Thread(GenerateReport);
                Thread thrSix = new Thread(thrProcSix);
                Thread thrSeven = new Thread(LoadClientDetails);
                Thread thrEight = new Thread(LoadClientTable);
                Thread thrNine = new Thread(RefreshClientInformation);
                Thread thrServices = new Thread(ReloadClientState);

                // Each thread is named after the same constant that later serves as a fallback
                // table name, and both lists run in the same order. For example, thrTwo is named
                // HOLDING, and accountTable2, the second table added, falls back to HOLDING.
                thrOne.Name = DALDARA_ClientMaster.CLIENT_MASTER;
                thrTwo.Name = DALDARA_Holding.HOLDING;
                thrThree.Name = DALDARA_Ledger.LEDGER;
                thrFour.Name = DALDARA_Transaction.TRANSACTION;
                thrFive.Name = DALDARA_Instruction.SELVOTEC_INSTRUCTION;
                thrSix.Name = DALDARA_Fees.FEE;
                thrSeven.Name = DALDARA_Signature.SIGNATURE;
                thrEight.Name = DALDARA_Demat.dematconfirmation;
                thrNine.Name = DALDARA_Remat.RematConfirmation;
                thrServices.Name = "thrServices";

                // With IsHolding true and every other flag false, three threads run: thrOne,
                // thrServices and thrTwo.
                thrOne.Start();
                thrServices.Start();
                if (IsHolding)
                {
                    thrTwo.Start();
                }
                if (IsLedgerBalance)
                {
                    thrThree.Start();
                }
                if (IsTransaction)
                {
                    thrFour.Start();
                }
                if (IsInstruction)
                {
                    thrFive.Start();
                }
                if (IsFees)
                {
                    thrSix.Start();
                }
                if (IsSignature)
                {
                    thrSeven.Start();
                }
                if (IsDemat)
                {
                    thrEight.Start();
                }
                if (IsRemat)
                {
                    thrNine.Start();
                }
                // The loop ends when all threads are done, or as soon as any worker has written to
                // one of the shared strings. For example, if the ledger worker sets
                // ledgerErrorMessage while the holding worker is still running, the loop exits on
                // its next pass, about 1.5 seconds later at most.
                while (true)
                {
                    // ThreadState is compared with ==, so only these exact single states count as
                    // done. A thread that is sleeping, waiting or in any combined state counts as
                    // still running.
                    if ((thrOne.ThreadState == ThreadState.Stopped || thrOne.ThreadState == ThreadState.Aborted || thrOne.ThreadState == ThreadState.Unstarted) &&
                        (thrTwo.ThreadState == ThreadState.Stopped || thrTwo.ThreadState == ThreadState.Aborted || thrTwo.ThreadState == ThreadState.Unstarted) &&
                        (thrThree.ThreadState == ThreadState.Stopped || thrThree.ThreadState == ThreadState.Aborted || thrThree.ThreadState == ThreadState.Unstarted) &&
                        (thrFour.ThreadState == ThreadState.Stopped || thrFour.ThreadState == ThreadState.Aborted || thrFour.ThreadState == ThreadState.Unstarted) &&
                        (thrEight.ThreadState == ThreadState.Stopped || thrEight.ThreadState == ThreadState.Aborted || thrEight.ThreadState == ThreadState.Unstarted) &&
                        (thrNine.ThreadState == ThreadState.Stopped || thrNine.ThreadState == ThreadState.Aborted || thrNine.ThreadState == ThreadState.Unstarted) &&
                        (thrFive.ThreadState == ThreadState.Stopped || thrFive.ThreadState == ThreadState.Aborted || thrFive.ThreadState == ThreadState.Unstarted) &&
                        (thrSix.ThreadState == ThreadState.Stopped || thrSix.ThreadState == ThreadState.Aborted || thrSix.ThreadState == ThreadState.Unstarted) &&
                        (thrSeven.ThreadState == ThreadState.Stopped || thrSeven.ThreadState == ThreadState.Aborted || thrSeven.ThreadState == ThreadState.Unstarted) &&
                        (thrServices.ThreadState == ThreadState.Stopped || thrServices.ThreadState == ThreadState.Aborted || thrServices.ThreadState == ThreadState.Unstarted))
                    {
                        break;
                    }
                    // Any non-empty value in these fields stops the wait early, even while other
                    // workers are still running. reportTitle and reportNotes are tested the same
                    // way as the error fields, so setting either of them also ends the wait.
                    if (string.IsNullOrEmpty(this.reportTitle) == false)
                    {
                        break;
                    }
                    if (string.IsNullOrEmpty(this.errorMessage2) == false)
                    {
                        break;
                    }
                    if (string.IsNullOrEmpty(this.ledgerErrorMessage) == false)
                    {
                        break;
                    }
                    if (string.IsNullOrEmpty(this.reportNotes) == false)
                    {
                        break;
                    }
                    if (string.IsNullOrEmpty(this.errorMessage) == false)
                    {
                        break;
                    }
                    if (string.IsNullOrEmpty(this.errorMessage3) == false)
                    {
                        break;
                    }
                    if (string.IsNullOrEmpty(this.detailErrorMessage) == false)
                    {
                        break;
                    }
                    if (string.IsNullOrEmpty(this.clientError) == false)
                    {
                        break;
                    }
                    if (string.IsNullOrEmpty(this.accountError) == false)
                    {
                        break;
                    }
                    if (string.IsNullOrEmpty(this.contactError) == false)
                    {
                        break;
                    }
                    // Polling every 1500 ms means a finished batch is noticed up to one interval
                    // late.
                    Thread.Sleep(1500);
                }
                if (this.loggingEnabled)
                    ErrorLogger.Log(string.Format("{0} : {1}===>>{2}", MethodBase.GetCurrentMethod().Name, this.clientCode, DateTime.Now), string.Format("Batch Process End.===>>{0}", DateTime.Now));
                // Abort is called on every thread, including those already finished and those
                // never started. Workers still running after an early exit are stopped here,
                // before their tables are read.
                thrOne.Abort();
                thrTwo.Abort();
                thrThree.Abort();
                thrFour.Abort();
                thrEight.Abort();
                thrNine.Abort();
                thrFive.Abort();
                thrSix.Abort();
                thrSeven.Abort();
                thrServices.Abort();
                // The ten strings are joined in a fixed order with no separator, and a null field
                // adds nothing. For example, if only ledgerErrorMessage holds "X", the result is
                // "X".
                ClientInformation_ErrorMessage = this.reportTitle;
                ClientInformation_ErrorMessage = ClientInformation_ErrorMessage + this.errorMessage2;
                ClientInformation_ErrorMessage = ClientInformation_ErrorMessage + this.ledgerErrorMessage;
                ClientInformation_ErrorMessage = ClientInformation_ErrorMessage + this.reportNotes;
                ClientInformation_ErrorMessage = ClientInformation_ErrorMessage + this.errorMessage;
                ClientInformation_ErrorMessage = ClientInformation_ErrorMessage + this.errorMessage3;
                ClientInformation_ErrorMessage = ClientInformation_ErrorMessage + this.detailErrorMessage;
                ClientInformation_ErrorMessage = ClientInformation_ErrorMessage + this.clientError;
                ClientInformation_ErrorMessage = ClientInformation_ErrorMessage + this.accountError;
                ClientInformation_ErrorMessage = ClientInformation_ErrorMessage + this.contactError;
                if (this.loggingEnabled)
                    ErrorLogger.Log(string.Format("{0} : {1}===>>{2}", MethodBase.GetCurrentMethod().Name, this.clientCode, DateTime.Now), string.Format("{1} =>> Client Information Process Error===>>{0}", DateTime.Now, ClientInformation_ErrorMessage));
                // Any text at all discards every table, including the ones whose workers
                // completed.
                if (string.IsNullOrEmpty(ClientInformation_ErrorMessage) == false)
                {
                    return new DataSet();
                }
                // A table a worker left unnamed gets the constant matching its thread, so callers
                // can look up each table by a known name. The DataSet requires distinct names; a
                // clash would throw, and the catch below would turn that into an empty result.
                if (string.IsNullOrEmpty(this.clientTable.TableName))
                {
                    this.clientTable.TableName = DALDARA_ClientMaster.CLIENT_MASTER;
                }
                if (string.IsNullOrEmpty(this.accountTable2.TableName))
                {
                    this.accountTable2.TableName = DALDARA_Holding.HOLDING;
                }
                if (string.IsNullOrEmpty(this.contactTable.TableName))
                {
                    this.contactTable.TableName = DALDARA_Ledger.LEDGER;
                }
                if (string.IsNullOrEmpty(this.addressTable.TableName))
                {
                    this.addressTable.TableName = DALDARA_Transaction.TRANSACTION;
                }
                if (string.IsNullOrEmpty(this.invoiceTable.TableName))
                {
                    this.invoiceTable.TableName = DALDARA_Instruction.SELVOTEC_INSTRUCTION;
                }
                if (string.IsNullOrEmpty(this.clientInfoTable.TableName))
                {
                    this.clientInfoTable.TableName = DALDARA_Fees.FEE;
                }
                if (string.IsNullOrEmpty(this.clientDetailTable.TableName))
                {
                    this.clientDetailTable.TableName = DALDARA_Signature.SIGNATURE;
                }
                if (string.IsNullOrEmpty(this.clientTable2.TableName))
                {
                    this.clientTable2.TableName = DALDARA_Demat.dematconfirmation;
                }
                if (string.IsNullOrEmpty(this.accountTable.TableName))
                {
                    this.accountTable.TableName = DALDARA_Remat.RematConfirmation;
                }
                if (string.IsNullOrEmpty(this.contactTable2.TableName))
                {
                    this.contactTable2.TableName = "ClientServices";
                }
                // Copies are added because a DataTable can belong to only one DataSet, and the
                // originals are disposed right after. The result always holds ten tables, in this
                // order, at indexes 0 to 9.
                dstClientInformation.Tables.Add(this.clientTable.Copy());
                dstClientInformation.Tables.Add(this.accountTable2.Copy());
                dstClientInformation.Tables.Add(this.contactTable.Copy());
                dstClientInformation.Tables.Add(this.addressTable.Copy());
                dstClientInformation.Tables.Add(this.invoiceTable.Copy());
                dstClientInformation.Tables.Add(this.clientInfoTable.Copy());
                dstClientInformation.Tables.Add(this.clientDetailTable.Copy());
                dstClientInformation.Tables.Add(this.clientTable2.Copy());
                dstClientInformation.Tables.Add(this.accountTable.Copy());
                dstClientInformation.Tables.Add(this.contactTable2.Copy());
                // The message is cleared because the tables were returned successfully.
                ClientInformation_ErrorMessage = string.Empty;
                if (this.loggingEnabled)
                    ErrorLogger.Log(string.Format("{0} : {1}===>>{2}", MethodBase.GetCurrentMethod().Name, this.clientCode, DateTime.Now), string.Format("TableName===>>{0}", DateTime.Now));
                // Only the instance's tables are disposed. The copies already added to the result
                // are separate objects and are unaffected.
                this.clientTable.Dispose();
                this.accountTable2.Dispose();
                this.contactTable.Dispose();
                this.addressTable.Dispose();
                this.invoiceTable.Dispose();
                this.clientInfoTable.Dispose();
                this.clientDetailTable.Dispose();
                this.clientTable2.Dispose();
                this.accountTable.Dispose();
                this.contactTable2.Dispose();
                return dstClientInformation;
            }
            catch (Exception ex)
            {
                // This catch covers every step above, including thread creation, the aborts, the
                // joining of messages and the copying of tables.
                if (this.loggingEnabled)
                    ErrorLogger.Log(string.Format("{0} : {1}===>>{2}", MethodBase.GetCurrentMethod().Name, this.clientCode, DateTime.Now), string.Format("Process Exception===>>{0}", DateTime.Now));
                // The message is built from the exception, code 0, and the class and method names.
                // A fresh empty DataSet is returned, so any tables already added to
                // dstClientInformation are dropped.
                ClientInformation_ErrorMessage = BuildErrorMessage(ex, 0, "DALDARA_ClientInformation", "ClientInformation");
                return (new DataSet());
            }
        }
    }
}
