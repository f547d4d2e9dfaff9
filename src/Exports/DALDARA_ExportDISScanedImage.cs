/*
 * Exports a firm's scanned DIS instruction images into one fixed-width data file and hands the
 * file and image bytes to a separately loaded assembly for processing and zipping. Three queries
 * run in order: the first gives the file generation date, the second gives the last transaction
 * number, and the third gives the instruction rows, filtered by firm, as-on date and chosen DIS
 * type. A header and then one record per row are written with no separators, and each row's image
 * bytes go through the loaded assembly's CryptFile. A final update uses the transaction number and
 * the values collected from the rows. Every failure path returns the error text both through the
 * ref parameter and as the return value, so callers must test that parameter rather than the
 * return value.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using Oracle.ManagedDataAccess.Client;
using sydaRio.Class.Utility;
using Support;

namespace sydaRio.Class.Exports
{
    /// <summary>
    /// Connection details go onto the inherited Ora* fields before the first query runs, and
    /// ExecuteQuery and BuildErrorMessage from the base class do all database and error work.
    /// </summary>
    public sealed class DALDARA_ExportDISScanedImage : DALDARA_Connection
    {
        public DALDARA_ExportDISScanedImage() { }


        /// <summary>
        /// Returns the generated file name (not the full path) on success with the error text set
        /// to empty, null when MethodCheck rejects the call, and the error text itself on any other
        /// failure.
        /// </summary>
        public String ExportDISScanedImage(String UserName, String Password, String DataString, DISExportType DISType,
          DateTime AsonDate, String DPID, int FirmNumber, String FiredFrom, String LocalOutPutPath, ref String ExportDISScanedImageErrorMessage)
        {
            try
            {
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;

                // The caller check runs before any query; a false result leaves whatever message
                // MethodCheck wrote in the ref parameter.
                if (!MethodCheck(FiredFrom, FirmNumber, ref ExportDISScanedImageErrorMessage)) return null;


                StringBuilder lvSQLString = null;
                String lvErrorMessage = String.Empty;

                DateTime DISFileGenerationDate = DateTime.MinValue;

                lvSQLString = new StringBuilder();
                // Only the first row of this result is read, so an empty result makes Rows[0]
                // throw, and the catch below turns that into the returned error text.
                lvSQLString.Append(EmbeddedStringReader.ReadString(744987));

                DataTable lvCM_DP_DISINSTDT = ExecuteQuery(lvSQLString.ToString(), ref lvErrorMessage);

                // A non-empty slice of the error text counts as a failed query and stops the
                // export before any row is read.
                if (lvErrorMessage.Substring(EmbeddedBlobReader.ReadInt(23508), EmbeddedBlobReader.ReadInt(23512)) != "")
                {
                    ExportDISScanedImageErrorMessage = lvErrorMessage;
                    return ExportDISScanedImageErrorMessage;
                }

                // The generation date is parsed from its string form and reused later in the file
                // path, the file name and the header.
                DISFileGenerationDate = Convert.ToDateTime(lvCM_DP_DISINSTDT.Rows[0]["DIS_UPDATE_DATE"].ToString());
                // The table is disposed here because the same variable is reassigned to the next
                // query's result.
                lvCM_DP_DISINSTDT.Dispose();

                System.Collections.ArrayList lvHoldingStringArray = new System.Collections.ArrayList();

                if (lvErrorMessage.Substring(EmbeddedBlobReader.ReadInt(23520), EmbeddedBlobReader.ReadInt(23524)) != "")
                {
                    ExportDISScanedImageErrorMessage = lvErrorMessage;
                    return ExportDISScanedImageErrorMessage;
                }

                // This query is built from fixed parts plus the firm number, and the first row of
                // its result supplies the running transaction counter.
                lvSQLString.Clear();
                lvSQLString.Append(EmbeddedStringReader.ReadString(745055));
                lvSQLString.Append(EmbeddedStringReader.ReadString(745090));
                lvSQLString.Append(String.Format(EmbeddedStringReader.ReadString(60708), FirmNumber));
                lvSQLString.Append(EmbeddedStringReader.ReadString(745141));
                lvCM_DP_DISINSTDT = ExecuteQuery(lvSQLString.ToString(), ref lvErrorMessage);

                if (lvErrorMessage.Substring(EmbeddedBlobReader.ReadInt(23528), EmbeddedBlobReader.ReadInt(23532)) != "")
                {
                    ExportDISScanedImageErrorMessage = lvErrorMessage;
                    return ExportDISScanedImageErrorMessage;
                }

                lvSQLString.Clear();
                lvSQLString.Append(EmbeddedStringReader.ReadString(745194));
                lvSQLString.Append(EmbeddedStringReader.ReadString(745245));
                lvSQLString.Append(String.Format(EmbeddedStringReader.ReadString(60708), FirmNumber));
                lvSQLString.Append(EmbeddedStringReader.ReadString(745141));
                DataTable lvClientDT = ExecuteQuery(lvSQLString.ToString(), ref lvErrorMessage);

                // The new transaction number is the stored value plus a fixed offset; it is padded
                // into the file path, the file name, the header and every record.
                Int64 lvTransactionNumber = Convert.ToInt64(lvCM_DP_DISINSTDT.Rows[0][EmbeddedStringReader.ReadString(4232)]) + EmbeddedBlobReader.ReadInt(23540);

                // The instruction query combines the firm number and the as-on date, and the
                // switch below may add a clause for the chosen type.
                lvSQLString.Clear();
                lvSQLString.Append(EmbeddedStringReader.ReadString(745310));
                lvSQLString.Append(EmbeddedStringReader.ReadString(745369));
                lvSQLString.Append(String.Format(EmbeddedStringReader.ReadString(60708), FirmNumber));
                lvSQLString.Append(EmbeddedStringReader.ReadString(745430));
                lvSQLString.Append(EmbeddedStringReader.ReadString(745483));
                lvSQLString.Append(EmbeddedStringReader.ReadString(745536));
                lvSQLString.Append(String.Format(EmbeddedStringReader.ReadString(745670), AsonDate));

                // DISExportType.All, or any value not listed, matches no case, so the query runs
                // with only the firm and date parts.
                switch (DISType)
                {
                    case DISExportType.Account_Transfer:
                        lvSQLString.Append(EmbeddedStringReader.ReadString(745767));
                        break;
                    case DISExportType.CM_Delivery_Out:
                        lvSQLString.Append(EmbeddedStringReader.ReadString(745822));
                        break;
                    case DISExportType.CM_Pool_to_Pool:
                        lvSQLString.Append(EmbeddedStringReader.ReadString(745877));
                        break;
                    case DISExportType.Inter_Settlement:
                        lvSQLString.Append(EmbeddedStringReader.ReadString(745934));
                        break;
                    case DISExportType.Inter_Depository:
                        lvSQLString.Append(EmbeddedStringReader.ReadString(745991));
                        break;
                    case DISExportType.CM_Pay_Out_to_Client:
                        lvSQLString.Append(EmbeddedStringReader.ReadString(746046));
                        break;
                    case DISExportType.Client_Combined_Inst:
                        lvSQLString.Append(EmbeddedStringReader.ReadString(746101));
                        break;
                }

                // From here lvCM_DP_DISINSTDT holds the instruction rows; its row count goes into
                // the header and drives the record loop.
                lvCM_DP_DISINSTDT = ExecuteQuery(lvSQLString.ToString(), ref lvErrorMessage);

                if (lvErrorMessage.Substring(EmbeddedBlobReader.ReadInt(23548), EmbeddedBlobReader.ReadInt(23552)) != "")
                {
                    ExportDISScanedImageErrorMessage = lvErrorMessage;
                    return ExportDISScanedImageErrorMessage;
                }

                // Ensures plain concatenation places files inside the folder: "C:\out" becomes
                // "C:\out\", so LocalOutPutPath + lvFileName is "C:\out\" followed by the name,
                // and Path.GetDirectoryName below returns "C:\out" itself.
                if (!LocalOutPutPath.EndsWith("\\"))
                {
                    LocalOutPutPath = LocalOutPutPath + "\\";
                }

                String lvHoldingString = String.Empty;
                // The DP ID, generation date, padded transaction number and folder fill the path
                // pattern; the file name below uses the same values without the folder.
                Object[] DISImageSharingParam = { DPID, DISFileGenerationDate,
                    lvTransactionNumber.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23572), (char)EmbeddedBlobReader.ReadInt(23576)),
                    LocalOutPutPath };
                String lvFilePath = String.Format(EmbeddedStringReader.ReadString(746158), DISImageSharingParam);
                String lvFileName = String.Format(EmbeddedStringReader.ReadString(746213), DPID, DISFileGenerationDate,
                    lvTransactionNumber.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23584), (char)EmbeddedBlobReader.ReadInt(23588)));

                // The header is a run of fixed-width fields in this order: transaction number, a
                // fixed marker, filler, DP ID, filler, row count, formatted date, trimmed user
                // name and trailing filler.
                String lvHeaderString = String.Empty;
                String lvHoldingString2 = String.Empty;
                lvHeaderString = "";
                lvHeaderString = lvHeaderString + lvTransactionNumber.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23592), (char)EmbeddedBlobReader.ReadInt(23596));
                lvHeaderString = lvHeaderString + EmbeddedStringReader.ReadString(7530);
                char lvFiller = (char)EmbeddedBlobReader.ReadInt(23600);
                // Padding a one-character string to a stored width produces a run of filler
                // characters of that width. PadLeft and PadRight only set a minimum width, so a
                // longer value shifts every later field.
                lvHeaderString = lvHeaderString + lvFiller.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23604), (char)EmbeddedBlobReader.ReadInt(23608));
                lvHeaderString = lvHeaderString + DPID;
                lvFiller = (char)EmbeddedBlobReader.ReadInt(23612);
                lvHeaderString = lvHeaderString + lvFiller.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23616), (char)EmbeddedBlobReader.ReadInt(23620));
                int lvCount = lvCM_DP_DISINSTDT.Rows.Count;
                lvHeaderString = lvHeaderString + lvCount.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23624), (char)EmbeddedBlobReader.ReadInt(23628));
                lvHeaderString = lvHeaderString + DISFileGenerationDate.ToString(EmbeddedStringReader.ReadString(67831));
                lvHeaderString = lvHeaderString + UserName.Trim().PadRight(EmbeddedBlobReader.ReadInt(23632), (char)EmbeddedBlobReader.ReadInt(23636));
                lvFiller = (char)EmbeddedBlobReader.ReadInt(23640);
                lvHeaderString = lvHeaderString + lvFiller.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23644), (char)EmbeddedBlobReader.ReadInt(23648));

                // The processing assembly is loaded from a path derived from the output folder by
                // a text replacement. A missing file, or a null instance from CreateInstance,
                // throws on the next line and ends up in the catch.
                Object lvAsmObject = Assembly.LoadFrom(Path.GetDirectoryName(LocalOutPutPath)
                    .Replace(EmbeddedStringReader.ReadString(722987), EmbeddedStringReader.ReadString(723008)))
                    .CreateInstance("NSDLDLL_Compress.DALDARA_ZipUnzipFile");
                Type lvAsmType = lvAsmObject.GetType();
                // AntiCrypt takes one string argument, and a false result stops the export before
                // the data file is opened.
                MethodInfo lvAsmMethodInfo = lvAsmType.GetMethod("AntiCrypt");
                Object[] lvArguments = new String[] { EmbeddedStringReader.ReadString(723107) };

                if (!(Boolean)lvAsmMethodInfo.Invoke(lvAsmObject, lvArguments))
                {
                    ExportDISScanedImageErrorMessage = "Can not compress zip.";
                    return ExportDISScanedImageErrorMessage;
                }

                // The method name comes from stored text. It receives the full output path of the
                // file name, and a false result also stops the export.
                MethodInfo lvCreateCryptInfo = lvAsmType.GetMethod(EmbeddedStringReader.ReadString(741023));
                lvArguments = new String[] { LocalOutPutPath + lvFileName };
                if (!(Boolean)lvCreateCryptInfo.Invoke(lvAsmObject, lvArguments))
                {
                    ExportDISScanedImageErrorMessage = "Can not compress zip.";
                    return ExportDISScanedImageErrorMessage;
                }

                MethodInfo lvAsmInfo = null;
                // The append flag comes from a stored value compared with zero. Write is used
                // rather than WriteLine, so the header and records are joined with no line breaks
                // and record boundaries depend only on the field widths.
                StreamWriter objWriter2 = new StreamWriter(lvFilePath, EmbeddedBlobReader.ReadInt(23668) != 0);
                objWriter2.Write(lvHeaderString);
                lvHoldingString = String.Empty;

                for (int i = 0; i < lvCM_DP_DISINSTDT.Rows.Count; i++)
                {
                    lvAsmInfo = lvAsmType.GetMethod("CryptFile");
                    Int64 lvImageSize = 0;
                    // Rows whose DIS_TYPE is "777777" take their image bytes from a different
                    // column than other rows; a null in that column fails the byte[] cast and ends
                    // the whole export through the catch.
                    if (lvCM_DP_DISINSTDT.Rows[i]["DIS_TYPE"].ToString() == "777777")
                    {
                        // CryptFile receives the row's holding string and image bytes, and its
                        // return value is not checked.
                        lvAsmInfo.Invoke(lvAsmObject, new Object[] {
                            lvCM_DP_DISINSTDT.Rows[i]["DIS_DATA_FILE_HOLDINGSTRING"],
                            lvCM_DP_DISINSTDT.Rows[i][EmbeddedStringReader.ReadString(746320)] });
                        lvImageSize = ((byte[])lvCM_DP_DISINSTDT.Rows[i][EmbeddedStringReader.ReadString(746320)]).Length;
                    }
                    else
                    {
                        lvAsmInfo.Invoke(lvAsmObject, new Object[] {
                            lvCM_DP_DISINSTDT.Rows[i]["DIS_DATA_FILE_HOLDINGSTRING"],
                            lvCM_DP_DISINSTDT.Rows[i][EmbeddedStringReader.ReadString(61865)] });
                        lvImageSize = ((byte[])lvCM_DP_DISINSTDT.Rows[i][EmbeddedStringReader.ReadString(61865)]).Length;
                    }

                    // Each record repeats the transaction number, then a fixed marker, a sequence
                    // number, a one-character flag, two formatted columns, the holding string, a
                    // third column, the image size and filler.
                    lvHoldingString2 = "";
                    lvHoldingString2 = lvHoldingString2 + lvTransactionNumber.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23704), (char)EmbeddedBlobReader.ReadInt(23708));
                    lvHoldingString2 = lvHoldingString2 + EmbeddedStringReader.ReadString(9923);
                    // The sequence number is the row index plus a stored offset, so records are
                    // numbered in the order the query returned them.
                    lvCount = i + EmbeddedBlobReader.ReadInt(23712);
                    lvHoldingString2 = lvHoldingString2 + lvCount.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23716), (char)EmbeddedBlobReader.ReadInt(23720));
                    if (lvCM_DP_DISINSTDT.Rows[i][EmbeddedStringReader.ReadString(746359)].ToString() == EmbeddedStringReader.ReadString(658540))
                    {
                        lvHoldingString2 = lvHoldingString2 + EmbeddedStringReader.ReadString(7530);
                    }
                    else
                    {
                        lvHoldingString2 = lvHoldingString2 + EmbeddedStringReader.ReadString(9923);
                    }
                    lvHoldingString2 = lvHoldingString2 + String.Format(EmbeddedStringReader.ReadString(10533),
                        lvCM_DP_DISINSTDT.Rows[i][EmbeddedStringReader.ReadString(746386)].ToString().PadLeft(EmbeddedBlobReader.ReadInt(23724), (char)EmbeddedBlobReader.ReadInt(23728)),
                        lvCM_DP_DISINSTDT.Rows[i][EmbeddedStringReader.ReadString(746411)].ToString().PadLeft(EmbeddedBlobReader.ReadInt(23732), (char)EmbeddedBlobReader.ReadInt(23736)));
                    lvHoldingString2 = lvHoldingString2 + lvCM_DP_DISINSTDT.Rows[i]["DIS_DATA_FILE_HOLDINGSTRING"].ToString()
                        .PadRight(EmbeddedBlobReader.ReadInt(23740), (char)EmbeddedBlobReader.ReadInt(23744));
                    // When this column equals a stored value, fixed text replaces it; otherwise
                    // the column value is left-padded to its field width.
                    lvHoldingString2 = lvHoldingString2 +
                        (lvCM_DP_DISINSTDT.Rows[i][EmbeddedStringReader.ReadString(746430)].ToString() == EmbeddedStringReader.ReadString(109041)
                            ? EmbeddedStringReader.ReadString(746463)
                            : lvCM_DP_DISINSTDT.Rows[i][EmbeddedStringReader.ReadString(746430)].ToString()
                                .PadLeft(EmbeddedBlobReader.ReadInt(23748), (char)EmbeddedBlobReader.ReadInt(23752)));
                    // The size written is the byte length of the same array just passed to
                    // CryptFile.
                    lvHoldingString2 = lvHoldingString2 + lvImageSize.ToString().PadLeft(EmbeddedBlobReader.ReadInt(23756), (char)EmbeddedBlobReader.ReadInt(23760));
                    lvFiller = (char)EmbeddedBlobReader.ReadInt(23764);
                    lvHoldingString2 = lvHoldingString2 + lvFiller.ToString().PadRight(EmbeddedBlobReader.ReadInt(23768), (char)EmbeddedBlobReader.ReadInt(23772));
                    objWriter2.Write(lvHoldingString2);
                    // One formatted value per row is collected for the closing update statement.
                    lvHoldingString = lvHoldingString + String.Format(EmbeddedStringReader.ReadString(57339),
                        lvCM_DP_DISINSTDT.Rows[i][EmbeddedStringReader.ReadString(61902)]);
                }
                // The writer is closed before CompressFile runs, so the header and all records are
                // flushed to disk first.
                objWriter2.Close();

                // The type list picks the CompressFile overload that takes a single string; its
                // result is ignored.
                lvAsmInfo = lvAsmType.GetMethod("CompressFile", new Type[] { typeof(String) });
                lvArguments = new String[] { lvFilePath };
                lvAsmInfo.Invoke(lvAsmObject, lvArguments);

                // ZipDirectory takes no arguments, so it depends only on state the loaded instance
                // kept from the earlier calls.
                MethodInfo lvZipDirectoryInfo = lvAsmType.GetMethod("ZipDirectory");
                lvArguments = new String[0];
                if (!(Boolean)lvZipDirectoryInfo.Invoke(lvAsmObject, lvArguments))
                {
                    ExportDISScanedImageErrorMessage = "Can not compress zip.";
                    return ExportDISScanedImageErrorMessage;
                }

                lvAsmInfo = null;
                lvAsmType = null;
                lvAsmObject = null;

                // With zero instruction rows nothing was collected and no update runs. Otherwise
                // the last character of the collected text is cut off before the text goes into
                // the statement.
                if (!String.IsNullOrEmpty(lvHoldingString))
                {
                    lvHoldingString = lvHoldingString.Substring(0, lvHoldingString.Length - 1);
                    lvSQLString.Clear();
                    lvSQLString.AppendFormat(String.Format(EmbeddedStringReader.ReadString(746505), lvTransactionNumber, lvHoldingString));
                    DataTable lvUpdateDT = ExecuteQuery(lvSQLString.ToString(), ref lvErrorMessage);
                }

                // On success the message is cleared, and the bare file name is returned; the full
                // path is not.
                ExportDISScanedImageErrorMessage = "";
                return lvFileName;
            }
            catch (Exception ex)
            {
                // Any exception, including the empty-row and null-image cases above, is turned
                // into a message that is both stored and returned.
                ExportDISScanedImageErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(23812),
    "ExportDISScanedImageAsString", "LDAP-CLIENT");
                return ExportDISScanedImageErrorMessage;
            }
        }

        /// <summary>
        /// Each non-zero value selects one extra clause in the instruction query; All (0) has no
        /// case and adds none.
        /// </summary>
        public enum DISExportType
        {
            All = 0,
            Account_Transfer = 1,
            CM_Delivery_Out = 2,
            CM_Pool_to_Pool = 3,
            Inter_Settlement = 4,
            Inter_Depository = 5,
            CM_Pay_Out_to_Client = 6,
            Client_Combined_Inst = 7
        }
    }
}
