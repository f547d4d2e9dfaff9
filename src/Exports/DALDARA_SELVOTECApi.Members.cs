using System;
using System.IO;

namespace sydaRio.Class.Exports
{
    public sealed partial class DALDARA_SELVOTECApi
    {
        /// <summary>
        /// Gets or sets the call id this API's calls are logged under
        /// </summary>
        internal string EFS_DALDARA_Call_ID { get; set; }

        /// <summary>
        /// The data a caller hands over to be saved, the remarks sent with it and the
        /// modification read from its file
        /// </summary>
        private object saveData;
        private string userRemarks;
        private string modificationData;

        internal void AssignSaveData(object Data)
        {
            saveData = Data;
        }

        internal void SetDALDARAUserName(string UserName)
        {
            OraUserName = UserName;
        }

        internal void SetDALDARAUserPassword(string Password)
        {
            OraPassword = Password;
        }

        internal void SetDALDARAUserRemarks(string Remarks)
        {
            userRemarks = Remarks;
        }

        /// <summary>
        /// Reads the modification from the file at FilePath; false with the reason when it can't
        /// </summary>
        internal bool SetModificationData(string FilePath, out string ErrorMessage)
        {
            try
            {
                modificationData = File.ReadAllText(FilePath);
                ErrorMessage = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }
    }
}
