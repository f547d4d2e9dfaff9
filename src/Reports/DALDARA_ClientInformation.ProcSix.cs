using System;
using sydaRio.Class.Utility;
using System.Data;
using System.Diagnostics;
using Support;

namespace sydaRio.Class.Reports
{
	public sealed partial class DALDARA_ClientInformation : DALDARA_Connection
	{
		/// <summary>
		/// thrProcSix runs two queries in sequence. The first is built from recordCount and
		/// clientCode and yields one value, text, which is spliced into the second. The second
		/// query's result becomes clientInfoTable. A failure at either stage is recorded in
		/// errorMessage3 and never thrown, so callers must check that field rather than rely on
		/// exceptions.
		/// </summary>
		private void thrProcSix()
		{
			// error is passed by reference to ExecuteQuery and read afterwards; its leading
			// characters decide whether each query counts as successful.
			string error = string.Empty;
			string query = string.Empty;
			string text = string.Empty;
			// dataTable starts empty and is replaced by the first query's result; it is used only
			// to derive text.
			DataTable dataTable = new DataTable();
			try
			{
				// The entry log call happens only when loggingEnabled is set.
				if (loggingEnabled)
				{
					InstanceHolder1112.Log(SingletonHolder1312.Format(EmbeddedStringReader.ReadString(220101), InstanceHolder077.GetName(InstanceHolder002.GetCurrent()), clientCode, InstanceHolder080.Now()), string.Format(EmbeddedStringReader.ReadString(220184), SingletonHolder109.GetValue()));
				}
				// query is reset before each build, so no text from an earlier statement carries
				// over.
				query = "";
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(212966));
				// recordCount is joined with + directly onto the previous piece, unlike the other
				// pieces, which go through SharedInstanceHolder90.Append.
				query = query + EmbeddedStringReader.ReadString(131658) + recordCount.ToString();
				query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(212826), clientCode));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(220243));
				dataTable = ExecuteQuery(query, ref error);
				// The start and length of the substring and the case flag all come from
				// EmbeddedBlobReader; a nonzero flag makes string.Compare ignore case. Any
				// mismatch is treated as failure. If error is shorter than start plus length,
				// Substring throws ArgumentOutOfRangeException, which lands in the catch block
				// below.
				if (string.Compare(error.Substring(EmbeddedBlobReader.ReadInt(7324), EmbeddedBlobReader.ReadInt(7328)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(7332) != 0) != 0)
				{
					// On failure the error text is formatted into errorMessage3 and the second
					// query is skipped entirely.
					errorMessage3 = string.Format(EmbeddedStringReader.ReadString(220344), error, SingletonHolder96.Current());
				}
				else
				{
					// text stays empty unless the first result has more rows than a threshold read
					// from EmbeddedBlobReader. In that case it takes one column of one row,
					// converted through ProtectedInstanceHolder092.
					if (ProtectedInstanceHolder052.GetCount(SingletonHolder029.GetRows(dataTable)) > EmbeddedBlobReader.ReadInt(7336))
					{
						text = ProtectedInstanceHolder092.Convert(SingletonHolder033.GetItem(RowAccessor.GetRow(SingletonHolder029.GetRows(dataTable), EmbeddedBlobReader.ReadInt(7340)), EmbeddedStringReader.ReadString(213177)));
					}
					query = "";
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(220377));
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(220460));
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(220545));
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(220675));
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(220991));
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(221058));
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(221147));
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(221281));
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(221350));
					// The second statement embeds text from the first query and recordCount
					// through string.Format, so it depends on the first query having run; too few
					// rows there leaves text empty here.
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(221393), text));
					query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(221452), recordCount));
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(221505));
					query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(221576));
					// clientInfoTable is assigned whether or not this query succeeds; only the
					// success branch below names it.
					clientInfoTable = ExecuteQuery(query, ref error);
					if (string.Compare(error.Substring(EmbeddedBlobReader.ReadInt(7344), EmbeddedBlobReader.ReadInt(7348)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(7352) != 0) != 0)
					{
						errorMessage3 = string.Format(EmbeddedStringReader.ReadString(220344), error, SingletonHolder96.Current());
					}
					else
					{
						clientInfoTable.TableName = EmbeddedStringReader.ReadString(198210);
						if (loggingEnabled)
						{
							ErrorLogger.Log(SingletonHolder1312.Format(EmbeddedStringReader.ReadString(220101), InstanceHolder077.GetName(InstanceHolder002.GetCurrent()), clientCode, InstanceHolder080.Now()), string.Format(EmbeddedStringReader.ReadString(221651), SingletonHolder109.GetValue()));
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (loggingEnabled)
				{
					ErrorLogger.Log(SingletonHolder1312.Format(EmbeddedStringReader.ReadString(220101), InstanceHolder077.GetName(InstanceHolder002.GetCurrent()), clientCode, InstanceHolder080.Now()), string.Format(EmbeddedStringReader.ReadString(221708), SingletonHolder109.GetValue()));
				}
				// BuildErrorMessage rebuilds errorMessage3 from the exception. The following lines
				// extend it with a value from SingletonHolder96, a line number, and another such
				// value, in that order.
				errorMessage3 = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7356), EmbeddedStringReader.ReadString(198580), EmbeddedStringReader.ReadString(221767));
				StackTrace stackTrace = SingletonHolder057.Create(ex, EmbeddedBlobReader.ReadInt(7360) != 0);
				errorMessage3 = SharedInstanceHolder90.Append(errorMessage3, SingletonHolder96.Current());
				// target is this, so writing target.errorMessage3 updates the same field that the
				// surrounding lines read and append to.
				DALDARA_ClientInformation target = this;
				string value = errorMessage3;
				// The frame index is the stack trace's frame count minus an offset read from
				// EmbeddedBlobReader. The line number of that frame is appended as text.
				int lineNumber = SharedInstanceHolder07.GetLineNumber(ProtectedInstanceHolder062.GetFrame(stackTrace, SingletonHolder61.GetFrameCount(stackTrace) - EmbeddedBlobReader.ReadInt(7364)));
				target.errorMessage3 = SharedInstanceHolder90.Append(value, lineNumber.ToString());
				errorMessage3 = SharedInstanceHolder90.Append(errorMessage3, SingletonHolder96.Current());
			}
		}

		/// <summary>
		/// LoadClientDetails follows the same pattern with a single query built from recordCount
		/// and clientCode. Its result goes to clientDetailTable, and failures go to
		/// detailErrorMessage rather than errorMessage3. It uses no value produced by thrProcSix.
		/// </summary>
		private void LoadClientDetails()
		{
			string error = string.Empty;
			string query = string.Empty;
			try
			{
				if (loggingEnabled)
				{
					InstanceHolder1112.Log(SingletonHolder1312.Format(EmbeddedStringReader.ReadString(221788), InstanceHolder077.GetName(InstanceHolder002.GetCurrent()), clientCode, InstanceHolder080.Now()), string.Format(EmbeddedStringReader.ReadString(221881), SingletonHolder109.GetValue()));
				}
				query = "";
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(221950));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(221995));
				// As in thrProcSix, recordCount is concatenated with + rather than passed through
				// Append.
				query = query + EmbeddedStringReader.ReadString(213376) + recordCount.ToString();
				query = SharedInstanceHolder90.Append(query, string.Format(EmbeddedStringReader.ReadString(222054), clientCode));
				query = SharedInstanceHolder90.Append(query, EmbeddedStringReader.ReadString(222105));
				clientDetailTable = ExecuteQuery(query, ref error);
				// This is the same prefix check on error, with its own offsets. An error string
				// too short for the substring throws into the catch block.
				if (string.Compare(error.Substring(EmbeddedBlobReader.ReadInt(7368), EmbeddedBlobReader.ReadInt(7372)), EmbeddedStringReader.ReadString(1692), EmbeddedBlobReader.ReadInt(7376) != 0) != 0)
				{
					detailErrorMessage = string.Format(EmbeddedStringReader.ReadString(222148), error, SingletonHolder96.Current());
				}
				else
				{
					// The table is named only when the query succeeded; on failure
					// clientDetailTable keeps whatever ExecuteQuery returned.
					clientDetailTable.TableName = EmbeddedStringReader.ReadString(198231);
					if (loggingEnabled)
					{
						ErrorLogger.Log(SingletonHolder1312.Format(EmbeddedStringReader.ReadString(221788), InstanceHolder077.GetName(InstanceHolder002.GetCurrent()), clientCode, InstanceHolder080.Now()), string.Format(EmbeddedStringReader.ReadString(222191), SingletonHolder109.GetValue()));
					}
				}
			}
			catch (Exception ex)
			{
				if (loggingEnabled)
				{
					ErrorLogger.Log(SingletonHolder1312.Format(EmbeddedStringReader.ReadString(221788), InstanceHolder077.GetName(InstanceHolder002.GetCurrent()), clientCode, InstanceHolder080.Now()), string.Format(EmbeddedStringReader.ReadString(222258), SingletonHolder109.GetValue()));
				}
				// The catch block mirrors thrProcSix: detailErrorMessage is rebuilt from the
				// exception, then extended with separators and the line number of a chosen stack
				// frame.
				detailErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(7380), EmbeddedStringReader.ReadString(198580), EmbeddedStringReader.ReadString(222327));
				StackTrace stackTrace = SingletonHolder057.Create(ex, EmbeddedBlobReader.ReadInt(7384) != 0);
				detailErrorMessage = SharedInstanceHolder90.Append(detailErrorMessage, SingletonHolder96.Current());
				DALDARA_ClientInformation target = this;
				string value = detailErrorMessage;
				int lineNumber = SharedInstanceHolder07.GetLineNumber(ProtectedInstanceHolder062.GetFrame(stackTrace, SingletonHolder61.GetFrameCount(stackTrace) - EmbeddedBlobReader.ReadInt(7388)));
				target.detailErrorMessage = SharedInstanceHolder90.Append(value, lineNumber.ToString());
				detailErrorMessage = SharedInstanceHolder90.Append(detailErrorMessage, SingletonHolder96.Current());
			}
		}
	}
}
