/*
 * Reads the operator rights rows for one firm from EMS_FIRM.OPERATOR_RIGHTS_PARENT and reshapes
 * them into a table of string columns, with one output row per source row. The caller's
 * credentials go into the inherited connection fields. MethodCheck then gates the call,
 * ExecuteQuery runs the SQL, and its message is tested for a "Success" prefix. Within each
 * operator, name and description values carry forward from lower-priority rows to later ones. A
 * generic overload hands the same table to ToListof.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using sydaRio.Module;

namespace sydaRio.Class.Admin
{
	/// <summary>
	/// Sealed subclass that uses the inherited OraUserName, OraPassword and OraDataString fields,
	/// MethodCheck, ExecuteQuery and BuildErrorMessage.
	/// </summary>
	public sealed class DALDARA_UserDetails : sydaRio.Class.Utility.DALDARA_Connection
	{
		public DALDARA_UserDetails()
		{
		}
	
		/// <summary>
		/// Failures return null, except after an exception once the output table exists, and the
		/// reason goes into the ref message. On success the message is exactly "Success".
		/// </summary>
		public DataTable UserDetails(string UserName, string Password, string DataString, int FirmNumber, string OperatorId, string FiredFrom, ref string UserDetails_ErrorMessage)
		{
			DataTable ds = null;
			try
			{
				// These inherited fields are assigned before MethodCheck and ExecuteQuery are
				// called.
				OraUserName = UserName;
				OraPassword = Password;
				OraDataString = DataString;
				// On a failed check the ref message is left to MethodCheck to fill.
				if (MethodCheck(FiredFrom, FirmNumber, ref UserDetails_ErrorMessage) == false)
				{
					return ds;
				}
				StringBuilder sb = new StringBuilder();
				DataTable dt;
				string ErrorMessage = string.Empty;
				sb.Append("SELECT ORP.* " + "\n");
				sb.Append("FROM EMS_FIRM.OPERATOR_RIGHTS_PARENT ORP " + "\n");
				sb.AppendFormat("WHERE ORP.FIRMNO = {0} " + "\n", FirmNumber);
				sb.Append("AND ORP.OPERATOR_ID IS NOT NULL " + "\n");
				sb.Append("AND ORP.PRIORITY IS NOT NULL " + "\n");
				sb.Append("AND ORP.OPERATOR IS NOT NULL " + "\n");
				if (!string.IsNullOrEmpty(OperatorId))
				{
					// The id is trimmed and its single quotes are doubled so it stays one SQL
					// literal, so O'NEIL becomes 'O''NEIL'.
					sb.AppendFormat("AND ORP.OPERATOR_ID = '{0}' " + "\n", OperatorId.Trim().Replace("'", "''"));
				}
				// This ordering is what the carry-forward below depends on: a priority 1 row for
				// an operator comes before its 2, 3 and 4+ rows.
				sb.Append("ORDER BY ORP.OPERATOR_ID, ORP.PRIORITY" + "\n");
				dt = ExecuteQuery(sb.ToString(), ref ErrorMessage);
				// ExecuteQuery reports success through the message text, which must begin with
				// "Success".
				if (string.Compare(ErrorMessage.Substring(0, 7), "Success", false) != 0)
				{
					UserDetails_ErrorMessage = "UserDetails : " + ErrorMessage + Environment.NewLine;
					return ds;
				}
				// A query that succeeds but returns no rows is reported as a bad login.
				if (dt == null || dt.Rows.Count == 0)
				{
					UserDetails_ErrorMessage = "Invalid User Name/Password." + Environment.NewLine;
					return ds;
				}
				// Every output column is a string. Credit_Bs_Party_Code holds a comma-separated
				// list of right codes.
				ds = new DataTable();
				DataColumn dc1 = ds.Columns.Add("Operator_ID", typeof(string));
				DataColumn dc2 = ds.Columns.Add("Operator_Name", typeof(string));
				DataColumn dc3 = ds.Columns.Add("Reason_Description", typeof(string));
				DataColumn dc4 = ds.Columns.Add("Esop_Reason_Description", typeof(string));
				DataColumn dc5 = ds.Columns.Add("Operator_Priority", typeof(string));
				DataColumn dc6 = ds.Columns.Add("Esop_Reason_Code", typeof(string));
				DataColumn dc7 = ds.Columns.Add("Credit_Bs_Party_Code", typeof(string));
				// These values are declared outside both loops, so text set by one row is still
				// present on the following rows.
				string UserID = string.Empty;
				string Operator_Name = string.Empty;
				string Reason_Description = string.Empty;
				string Esop_Reason_Description = string.Empty;
				string Operator_Priority = string.Empty;
				string Esop_Reason_Code = string.Empty;
				string Credit_Bs_Party_Code = string.Empty;
				bool Login_Flag = false;
				bool Operator_Flag = false;
				bool Right_Form_Flag = false;
				bool right_correct_button2 = false;
				bool right_cancel_button = false;
				bool right_block_button = false;
				bool right_compliance_flag = false;
				bool right_previlageUser_flag = false;
				DataView dv1 = new DataView(dt);
				int intrepeat = 0;
				// intrepeat is 0, so ToTable runs with distinct set to true and yields each
				// OPERATOR_ID once.
				foreach (DataRow dr in dv1.ToTable(intrepeat == 0, new[] {"OPERATOR_ID"}).Rows)
				{
					UserID = Convert.ToString(dr.Field<string>("OPERATOR_ID"));
					// Select returns every source row of this operator.
					foreach (DataRow dr1 in dt.Select(" OPERATOR_ID ='" + UserID + "'"))
					{
						// Flags are cleared on each row, so a row's rights come only from its own
						// columns.
						Login_Flag = false;
						Operator_Flag = false;
						Right_Form_Flag = false;
						right_correct_button2 = false;
						right_cancel_button = false;
						right_block_button = false;
						right_compliance_flag = false;
						right_previlageUser_flag = false;
						// PRIORITY is read as a string and parsed as a double. Priority 1 sets the
						// name and clears the rest, 2 sets the reason, 3 sets the Esop reason, and
						// 4 or more sets Operator_Priority. For rows with priorities 1, 2 and 3,
						// the third output row holds all three texts.
						if (Convert.ToDouble(dr1.Field<string>("PRIORITY")) == 1)
						{
							Operator_Name = Convert.ToString(dr1.Field<string>("OPERATOR"));
							Esop_Reason_Code = Operator_Priority = Esop_Reason_Description = Reason_Description = string.Empty;
						}
						if (Convert.ToDouble(dr1.Field<string>("PRIORITY")) == 2)
						{
							Reason_Description = Convert.ToString(dr1.Field<string>("OPERATOR"));
							Esop_Reason_Code = Operator_Priority = Esop_Reason_Description = string.Empty;
						}
						if (Convert.ToDouble(dr1.Field<string>("PRIORITY")) == 3)
						{
							Esop_Reason_Description = Convert.ToString(dr1.Field<string>("OPERATOR"));
							Operator_Priority = Esop_Reason_Code = string.Empty;
						}
						if (Convert.ToDouble(dr1.Field<string>("PRIORITY")) >= 4)
						{
							Operator_Priority = Convert.ToString(dr1.Field<string>("OPERATOR"));
							Esop_Reason_Code = string.Empty;
						}
						// Only an exact, case-sensitive "Y" sets a flag; any other text, or null,
						// leaves it false.
						if (dr1.Field<string>("LOGIN_FLAG") != null)
						{
							if (string.Equals(dr1.Field<string>("LOGIN_FLAG"), "Y"))
							{
								Login_Flag = true;
							}
							else
							{
								Login_Flag = false;
							}
						}
						if (dr1.Field<string>("OPERATOR_FLAG") != null)
						{
							if (string.Equals(dr1.Field<string>("OPERATOR_FLAG"), "Y"))
							{
								Operator_Flag = true;
							}
							else
							{
								Operator_Flag = false;
							}
						}
						if (dr1.Field<string>("RIGHT_FORM_FLAG") != null)
						{
							if (string.Equals(dr1.Field<string>("RIGHT_FORM_FLAG"), "Y"))
							{
								Right_Form_Flag = true;
							}
							else
							{
								Right_Form_Flag = false;
							}
						}
						if (dr1.Field<string>("RIGHT_CORRECT_BUTTON") != null)
						{
							if (string.Equals(dr1.Field<string>("RIGHT_CORRECT_BUTTON"), "Y"))
							{
								right_correct_button2 = true;
							}
							else
							{
								right_correct_button2 = false;
							}
						}
						if (dr1.Field<string>("RIGHT_CANCEL_BUTTON") != null)
						{
							if (string.Equals(dr1.Field<string>("RIGHT_CANCEL_BUTTON"), "Y"))
							{
								right_cancel_button = true;
							}
							else
							{
								right_cancel_button = false;
							}
						}
						if (dr1.Field<string>("RIGHT_BLOCK_BUTTON") != null)
						{
							if (string.Equals(dr1.Field<string>("RIGHT_BLOCK_BUTTON"), "Y"))
							{
								right_block_button = true;
							}
							else
							{
								right_block_button = false;
							}
						}
						if (dr1.Field<string>("RIGHT_COMPLIANCE_FLAG") != null)
						{
							if (string.Equals(dr1.Field<string>("RIGHT_COMPLIANCE_FLAG"), "Y"))
							{
								right_compliance_flag = true;
							}
							else
							{
								right_compliance_flag = false;
							}
						}
						if (dr1.Field<string>("RIGHT_PREVILAGE_USER_FLAG") != null)
						{
							if (string.Equals(dr1.Field<string>("RIGHT_PREVILAGE_USER_FLAG"), "Y"))
							{
								right_previlageUser_flag = true;
							}
							else
							{
								right_previlageUser_flag = false;
							}
						}
						// Codes are appended in a fixed order and joined by commas, with no
						// leading comma. For example, login, operator and block set on a priority
						// 2 row give "L,O,RB,U".
						Credit_Bs_Party_Code = Login_Flag ? "L" : string.Empty;
						Credit_Bs_Party_Code += Operator_Flag ? string.IsNullOrEmpty(Credit_Bs_Party_Code) ? "O" : ",O" : string.Empty;
						Credit_Bs_Party_Code += Right_Form_Flag ? string.IsNullOrEmpty(Credit_Bs_Party_Code) ? "R" : ",R" : string.Empty;
						Credit_Bs_Party_Code += right_correct_button2 ? string.IsNullOrEmpty(Credit_Bs_Party_Code) ? "RC" : ",RC" : string.Empty;
						Credit_Bs_Party_Code += right_cancel_button ? string.IsNullOrEmpty(Credit_Bs_Party_Code) ? "RC" : ",RC" : string.Empty;
						Credit_Bs_Party_Code += right_block_button ? string.IsNullOrEmpty(Credit_Bs_Party_Code) ? "RB" : ",RB" : string.Empty;
						Credit_Bs_Party_Code += right_compliance_flag ? string.IsNullOrEmpty(Credit_Bs_Party_Code) ? "RC" : ",RC" : string.Empty;
						Credit_Bs_Party_Code += right_previlageUser_flag ? string.IsNullOrEmpty(Credit_Bs_Party_Code) ? "RPU" : ",RPU" : string.Empty;
						// "U" is added to every row whose priority is not 1.
						Credit_Bs_Party_Code += Convert.ToDouble(dr1.Field<string>("PRIORITY")) != 1 ? string.IsNullOrEmpty(Credit_Bs_Party_Code) ? "U" : ",U" : string.Empty;
						DataRow dr2 = ds.Rows.Add(new object[] {UserID, Operator_Name, Reason_Description, Esop_Reason_Description, Operator_Priority, Esop_Reason_Code, Credit_Bs_Party_Code});
					}
				}
				// The table is named and success is reported only after every operator's rows are
				// added.
				ds.TableName = "UserDetails";
				UserDetails_ErrorMessage = "Success";
				return ds;
			}
			catch (Exception ex)
			{
				// Any exception becomes a message from BuildErrorMessage with code 123. If it
				// happens after the output table is created, the rows added so far are still
				// returned below.
				UserDetails_ErrorMessage = BuildErrorMessage(ex, 123, "UserDetails", "UserDetails");
			}
			return ds;
		}
	
		/// <summary>
		/// Typed form of the call above; the table it gets back, or null on failure, is passed
		/// straight to ToListof.
		/// </summary>
		public List<T> UserDetails<T>(string UserName, string Password, string DataString, int FirmNumber, string OperatorId, string FiredFrom, ref string UserDetails_ErrorMessage)
		{
			return UserDetails(UserName, Password, DataString, FirmNumber, OperatorId, FiredFrom, ref UserDetails_ErrorMessage).ToListof<T>();
		}
	}
}
