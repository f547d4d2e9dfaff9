/*
 * Unpacks a zip of scanned images into a new temporary folder, reads a fixed-width index file from
 * it, and loads the bytes of each matching image into a DataTable, which it then passes to
 * ImportRows. The inherited connection fields are set before MethodCheck and ImportRows are
 * called. The zip is handled by a component loaded through reflection, whose UnZip2, GetContent
 * and ExtractTo are called in that order. The finally block deletes the temporary folder on every
 * exit. Failures return an empty table named "0" with the reason in the ref message, except a
 * failed MethodCheck, which returns null.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using sydaRio.Class.Utility;


namespace sydaRio.Class.Imports
{
    public sealed class DALDARA_ImportDISScanedImageResponse : DALDARA_Connection
    {
        public DALDARA_ImportDISScanedImageResponse()
        {
        }

        public DataTable ImportDISScanedImageResponse(string UserName, string Password, string DataString, string ZipFileName, string LocalOutPutPath, int FirmNumber, string FiredFrom, ref string ImportDISScanedImageResponseErrorMessage)
        {
            string destinationFormat;
            string outputPath;

            destinationFormat=@"{0}\{1}";
            outputPath=LocalOutPutPath;
            string xmlFilesDestination;
            // DateTime ticks give each call its own subfolder under LocalOutPutPath, so calls
            // running at the same time do not extract over each other.
            xmlFilesDestination= String.Format(destinationFormat, outputPath, DateTime.Now.Ticks);

            DataTable ZipFileDataTable;
            StreamReader stringReader = null;
            try
            {

                DirectoryInfo di=Directory.CreateDirectory(xmlFilesDestination);
                // These inherited fields are set before MethodCheck and ImportRows are called.
                OraUserName = UserName;
                OraPassword = Password;
                OraDataString = DataString;

                if (!MethodCheck(FiredFrom, FirmNumber, ref ImportDISScanedImageResponseErrorMessage))
                {
                    ZipFileDataTable = null;
                    return ZipFileDataTable;
                }

                string zipFileLocalPath;
                string imageFileName, imageDocumentType;
                long maxImageIndex;
                string imageExtension;
                string archiveDateTime;
                string rowImageFileName;

                ZipFileDataTable = new DataTable();
                ZipFileDataTable.Columns.Add("Record Number", typeof(long));
                ZipFileDataTable.Columns.Add("Image Count", typeof(long));

                ZipFileDataTable.Columns.Add("Batch Number", typeof(string));

                ZipFileDataTable.Columns.Add("File Name", typeof(string));

                ZipFileDataTable.Columns.Add("File Path", typeof(byte[]));

                ZipFileDataTable.Columns.Add("Archive Error", typeof(string));

                ZipFileDataTable.Columns.Add("Document Type", typeof(string));

                // The component's assembly path is built by replacing a folder name in the full
                // output path. The instance is then used only through reflected calls.
                object objApplication = Assembly.LoadFrom(Path.GetFullPath(LocalOutPutPath).Replace("OUTPUT_FOLDER", "COMPONENT_ASSEMBLY_PATH")).CreateInstance("COMPONENT_TYPE_NAME");

                Type objApplicationType = objApplication.GetType();
                MethodInfo method_UnZip2 = objApplicationType.GetMethod("UnZip2");
                if (!(bool)method_UnZip2.Invoke(objApplication, new object[] { "UNLOCK_CODE_PLACEHOLDER" }))
                {
                    ImportDISScanedImageResponseErrorMessage = "Unable to unlock the zip component.";
                    ZipFileDataTable = new DataTable("0");
                    return ZipFileDataTable;
                }

                MethodInfo method_GetContent = objApplicationType.GetMethod("GetContent");
                // The zip path is plain concatenation, so LocalOutPutPath needs a trailing
                // separator for this path to resolve.
                if (!(bool)method_GetContent.Invoke(objApplication, new object[] { LocalOutPutPath + ZipFileName }))
                {
                    ImportDISScanedImageResponseErrorMessage = "Unable to open the zip file.";
                    ZipFileDataTable = new DataTable("0");
                    return ZipFileDataTable;
                }

                MethodInfo method_ExtractTo = objApplicationType.GetMethod("ExtractTo");
                // ExtractTo returns an int, and a negative value is treated as failure. Zero or
                // more counts as success.
                if ((int)method_ExtractTo.Invoke(objApplication, new object[] { xmlFilesDestination }) < 0)
                {
                    ImportDISScanedImageResponseErrorMessage = "Unable to extract the zip file.";
                    ZipFileDataTable = new DataTable("0");
                    return ZipFileDataTable;
                }

                // This list also holds the index file. It only becomes a row if its name matches
                // the date and record prefix below.
                string[] imageFileNames = Directory.GetFiles(xmlFilesDestination, "*.*");
                string[] xmlFiles = Directory.GetFiles(xmlFilesDestination, "*.xml");
                archiveDateTime = string.Empty;
                long recordNumber = 0, imageCount;
                imageFileName = string.Empty;

                // Only the first .xml file is read. If there is none, indexing throws and the
                // catch block returns an empty table.
                stringReader = new StreamReader(xmlFiles[0]);
                zipFileLocalPath = stringReader.ReadLine();
                // The first line is a header. Its first 8 characters give the count stored in the
                // first column of every row.
                imageCount = Convert.ToInt64(zipFileLocalPath.Substring(0, 8));
                while (zipFileLocalPath.Equals(string.Empty) == false)
                {
                    zipFileLocalPath = stringReader.ReadLine();
                    if (zipFileLocalPath == null || string.IsNullOrEmpty(zipFileLocalPath))
                        break;

                    // Detail lines are fixed width: 8 digits, a 3-character type, a 10-character
                    // date, a 10-digit record number and a 20-character document type. A line
                    // shorter than 51 characters throws.
                    maxImageIndex = Convert.ToInt64(zipFileLocalPath.Substring(0, 8));
                    // Any type other than exactly "TIF", including "tif", is labelled pdf.
                    imageExtension = zipFileLocalPath.Substring(8, 3).Equals("TIF") ? "tif" : "pdf";
                    archiveDateTime = zipFileLocalPath.Substring(11, 10).Replace('/', '_');
                    recordNumber = Convert.ToInt64(zipFileLocalPath.Substring(21, 10));
                    imageDocumentType = zipFileLocalPath.Substring(31, 20);

                    for (int rowindex = 0; rowindex < imageFileNames.Length; rowindex++)
                    {
                        rowImageFileName = imageFileNames[rowindex];

                        imageFileName = string.Empty;
                        // A file matches when its name starts with the date (slashes turned into
                        // underscores), then an underscore, then the record number padded to 10
                        // digits. For example, record 42 becomes 0000000042.
                        if (Path.GetFileName(rowImageFileName).StartsWith(String.Format("{0}_{1}", archiveDateTime.Trim(), recordNumber.ToString().PadLeft(10, '0'))))
                        {
                            imageFileName = rowImageFileName;
                        }

                        // For a file that does not match, imageFileName is empty, File.Exists
                        // returns false and no row is added. Several matching files produce
                        // several rows.
                        if (File.Exists(imageFileName))
                        {
                            DataRow ZipFileDataRow = ZipFileDataTable.Rows.Add(new object[] { imageCount, maxImageIndex, imageExtension, archiveDateTime + recordNumber.ToString().PadLeft(10, '0'), File.ReadAllBytes(imageFileName), null, imageDocumentType });
                        }
                    }
                }

                stringReader.Close();
                ZipFileDataTable.TableName = "0";
                // The table is named "0" before the import. The result of ImportRows replaces the
                // message, so the caller reads the outcome there.
                ImportDISScanedImageResponseErrorMessage = ImportRows(ZipFileDataTable);
                return ZipFileDataTable;

            }
            catch (Exception exp)
            {
                ImportDISScanedImageResponseErrorMessage = BuildErrorMessage(exp, 0, "DALDARA_ImportDISScanedImageResponse", "ImportDISScanedImageResponse");
                ZipFileDataTable = new DataTable("0");
            }
            finally
            {
                if (stringReader != null)
                    stringReader.Dispose();
                // This runs after every return inside the try block, so the extracted files are
                // removed before the method exits.
                Directory.Delete(xmlFilesDestination, true);
            }
            return ZipFileDataTable;
        }
    }
}
