/*
 * Builds one long query text from stored segments, runs it through the inherited ExecuteQuery, and
 * returns the rows as a DataTable along with a status message passed back by ref. The text is put
 * together piece by piece, and the requested ImpExpType decides which set of segments is used.
 * Placeholders are filled in stages with string.Format. Dates, the firm number and an optional
 * file type are the only caller values written into the text. Every exit, including early exits
 * and failures, returns a DataTable (empty in most failure cases) and sets the message through the
 * ref parameter instead of throwing.
 */
using System;

using System.Collections.Generic;

using System.Linq;



using System.Data;


using Support;



namespace sydaRio.Class.Reports.MIS

{
	/// <summary>
	/// Inherits the connection credentials and the query, check and error-message helpers from
	/// DALDARA_Connection, so each call sets the credential properties on this instance before
	/// using them.
	/// </summary>
	public sealed class DALDARA_FilesImportedExportedReport : sydaRio.Class.Utility.DALDARA_Connection

	{

		/// <summary>
		/// Has no setup of its own; connection details arrive with each call to
		/// FilesImportedExported rather than through the constructor.
		/// </summary>
		public DALDARA_FilesImportedExportedReport()

		{

			

		}



		//=============================================================================

		public enum ImpExpType { List = 0, Report = 1, ImportedStatus = 2 };

		/// <summary>
		/// FromDate and ToDate are written into the text through format strings. FirmNumber fills
		/// the format placeholders. FileType adds a filter only when it is non-empty. FiredFrom and
		/// FirmNumber are handed to MethodCheck first. Callers read
		/// FilesImportedExported_ErrorMessage to tell success from failure, because the returned
		/// table is empty both when nothing matched and when a step failed.
		/// </summary>
		public DataTable FilesImportedExported(string UserName, string Password, string DataString, int FirmNumber, DateTime FromDate, DateTime ToDate, ImpExpType TypeofImpExp, string FileType, string FiredFrom, ref string FilesImportedExported_ErrorMessage)

		{

			// Created up front so the catch block always has a non-null table to return, even if
			// an exception occurs before the query runs.
			DataTable dtResult = new DataTable();

			try

			{

				// The three credentials are stored on the base class before MethodCheck runs, so
				// they remain on the instance even when the check rejects the call.
				this.OraUserName = UserName;

				this.OraPassword = Password;

				this.OraDataString = DataString;

				// When MethodCheck returns false, nothing is built or executed; an empty table
				// comes back and the ref message holds whatever MethodCheck left in it.
				if (!MethodCheck(FiredFrom, FirmNumber, ref FilesImportedExported_ErrorMessage))

				{

					return new DataTable();

				}



				// Accumulates the whole query text; despite the name it is passed to ExecuteQuery
				// as a single text, not a procedure name.
				string StoreProName = string.Empty;

				// Receives the status text from ExecuteQuery; its leading characters are checked
				// after the call to decide success.
				string ErrorStr = string.Empty;

				// The first branch runs only when the enum's integer value equals the number
				// looked up from EmbeddedBlobReader; every other value takes the else branch,
				// which itself splits on List further down.
				if ((int)TypeofImpExp == EmbeddedBlobReader.Lookup(18964))

				{

					StoreProName = StoreProName + (EmbeddedStringReader.Get(514100));





					// Each date is formatted into its own segment before being appended, so a {0}
					// inside these segments is resolved here and never reaches the later
					// whole-text Format calls.
					StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(514133), FromDate));

				

					StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(514256), FromDate));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(514444));



					StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(514475), FromDate, ToDate));

				

					StoreProName = StoreProName + (EmbeddedStringReader.Get(514639));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(514668));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(514715));



					// Formats the entire text built so far, filling any {0} with a stored segment
					// and any {1} with the firm number, for example 12 becomes "12". A placeholder
					// meant for this step must appear in a segment appended after the previous
					// Format call, because earlier placeholders have already been replaced.
					StoreProName = string.Format(StoreProName, EmbeddedStringReader.Get(74057), Convert.ToString(FirmNumber));





					StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(514772), FromDate));



					StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(514857), ToDate));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(514946));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(514983));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(515042));



					// Same fill step as above, covering only the segments appended since the last
					// Format; the pattern repeats for each block of this branch, so a new block
					// needs its own Format call after its segments.
					StoreProName = string.Format(StoreProName, EmbeddedStringReader.Get(74057), Convert.ToString(FirmNumber));





					StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(515107), FromDate));



					StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(515186), ToDate));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(515269));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(515298));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(515369));



					StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(515422), FromDate));



					StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(515513), ToDate));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(515608));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(515631));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(515700));



					StoreProName = string.Format(StoreProName, EmbeddedStringReader.Get(74057), Convert.ToString(FirmNumber));





					StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(515771), FromDate));



					StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(515860), ToDate));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(515953));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(515974));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516047));



					StoreProName = string.Format(StoreProName, EmbeddedStringReader.Get(74057), Convert.ToString(FirmNumber));





					StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(516112), FromDate));



					StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(516205), ToDate));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516300));



					// Segments 33889, 516476, 34046 and 516523 recur around each distinct segment
					// in this stretch, so editing one of those shared segments changes every place
					// it appears.
					StoreProName = StoreProName + (EmbeddedStringReader.Get(33889));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516385));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516476));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(34046));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516523));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516572));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(33889));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516631));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516476));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(34046));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516523));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516716));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(33889));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516783));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516476));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(34046));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516523));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516880));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(33889));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516939));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516476));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(34046));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516523));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(517034));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(33889));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(517087));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516476));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(34046));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(516523));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(517186));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(517235));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(517395));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(517476));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(517551));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(517638));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(517723));



					// Last segment of this branch; no Format call follows it, so any placeholder
					// it carried would reach ExecuteQuery unresolved.
					StoreProName = StoreProName + (EmbeddedStringReader.Get(290533));



				}

				else

				{

					// The else branch starts with segment 517812. Its exact text matters, because
					// the non-List path later searches for it with Replace.
					StoreProName = StoreProName + (EmbeddedStringReader.Get(517812));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(104577));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(517869));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(517968));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(518037));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(518136));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(518221));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(518320));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(518393));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(518492));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(518569));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(518668));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(518761));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(518860));





					StoreProName = StoreProName + (EmbeddedStringReader.Get(518941));





					StoreProName = StoreProName + (EmbeddedStringReader.Get(519040));





					StoreProName = StoreProName + (EmbeddedStringReader.Get(519117));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(519216));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(519299));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(519398));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(519463));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(519562));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(519653));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(519752));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(519823));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(519922));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(520013));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(520112));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(520205));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(520304));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(520375));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(520474));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(520559));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(520658));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(520745));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(520844));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(520913));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(521012));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(521083));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(521182));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(521257));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(521356));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(521437));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(521536));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(521615));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(521714));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(521817));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(521916));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(522003));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(522102));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(522181));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(522280));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(522365));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(522464));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(522551));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(522650));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(522737));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(522836));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(522968));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(523067));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(523219));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(523318));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(523403));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(523502));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(523577));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(523676));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(523737));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(523836));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(523897));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(348713));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(523996));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(348545));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(524095));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(524194));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(524277));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(524376));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(524439));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(524538));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(524615));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(524714));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(524799));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(524898));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(524977));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(349065));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(525076));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(525175));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(525264));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(525363));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(525488));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(525587));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(525692));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(348883));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(525791));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(525890));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(525973));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(526072));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(526153));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(526252));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(526335));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(526434));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(526521));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(526620));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(526711));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(526810));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(526891));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(526990));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(104784));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(527077));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(527140));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(104577));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(527217));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(527320));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(104784));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(527383));



					StoreProName = StoreProName + (EmbeddedStringReader.Get(527446));







					// Splits the remaining types into List and everything else; only the non-List
					// path adds date limits and the optional file-type filter.
					if (TypeofImpExp == ImpExpType.List)

					{

						StoreProName = StoreProName + (EmbeddedStringReader.Get(527511));



						// Unlike the first branch, the fill value here comes from segment 43976,
						// with the firm number again in the second slot.
						StoreProName = string.Format(StoreProName, EmbeddedStringReader.Get(43976), Convert.ToString(FirmNumber));





						StoreProName = StoreProName + (EmbeddedStringReader.Get(35646));



					}

					else

					{

						// Replace swaps every occurrence of segment 517812 in the text, not only
						// the opening one, so that segment text must not appear anywhere else in
						// the built text unless changing it there is intended.
						StoreProName = StoreProName.Replace(EmbeddedStringReader.Get(517812), EmbeddedStringReader.Get(527568));



						StoreProName = StoreProName + (EmbeddedStringReader.Get(527611));



						StoreProName = StoreProName + (EmbeddedStringReader.Get(527817));



						StoreProName = StoreProName + (EmbeddedStringReader.Get(33889));



						StoreProName = StoreProName + (EmbeddedStringReader.Get(528011));



						StoreProName = StoreProName + (EmbeddedStringReader.Get(528112));



						StoreProName = StoreProName + (EmbeddedStringReader.Get(528163));



						StoreProName = StoreProName + (EmbeddedStringReader.Get(528264));



						StoreProName = StoreProName + (EmbeddedStringReader.Get(34046));



						StoreProName = StoreProName + (EmbeddedStringReader.Get(528311));



						StoreProName = StoreProName + (EmbeddedStringReader.Get(528352));



						StoreProName = StoreProName + (EmbeddedStringReader.Get(527511));



						// This single Format covers everything appended since the branch began,
						// including the segments added just above.
						StoreProName = string.Format(StoreProName, EmbeddedStringReader.Get(43976), Convert.ToString(FirmNumber));





						// The dates are formatted separately, after the placeholder fill. Without
						// an explicit format specifier in the stored segment, the DateTime text
						// follows the current culture.
						StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(528427), FromDate));



						StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(528508), ToDate));



						// With a null or empty FileType no filter is added, so all file types
						// within the date range are returned.
						if (!string.IsNullOrEmpty(FileType))

						{

							// Single quotes are doubled so the value stays inside a quoted
							// literal; for example a'b becomes a''b.
							StoreProName = StoreProName + (string.Format(EmbeddedStringReader.Get(528589), FileType.Replace("'", "''")));

						}





						// Closes the non-List text; the List path ends with segment 35646 instead.
						StoreProName = StoreProName + (EmbeddedStringReader.Get(528644));



					}



				}



				// Both branches meet here; whatever the base class returns replaces the empty
				// table created at the start.
				dtResult = ExecuteQuery(StoreProName, ref ErrorStr);



				// Success is judged only by a fixed slice of ErrorStr matching segment 1692; the
				// ignore-case flag is true when the looked-up number is non-zero. If ErrorStr is
				// shorter than the slice, Substring throws and the catch block reports the failure
				// instead.
				if (string.Compare(ErrorStr.Substring(EmbeddedBlobReader.Lookup(18968), EmbeddedBlobReader.Lookup(18972)), EmbeddedStringReader.Get(1692), EmbeddedBlobReader.Lookup(18976) != 0) != 0)

				{



					// On a failed status the caller gets a fixed prefix plus the full ErrorStr and
					// a newline, and any rows ExecuteQuery returned are discarded.
					FilesImportedExported_ErrorMessage = string.Concat(EmbeddedStringReader.Get(528749), ErrorStr, Environment.NewLine);

					return new DataTable();

				}



				// The table name is set only on the success path, and the same stored name is
				// passed to BuildErrorMessage in the catch block.
				dtResult.TableName = EmbeddedStringReader.Get(528804);



				// The message on success is the same segment the status slice was compared
				// against, so callers can test the message against that one value.
				FilesImportedExported_ErrorMessage = EmbeddedStringReader.Get(1692);



				return dtResult;



			}

			catch (Exception ex)

			{

				// Builds the message from the exception, a looked-up number and two stored
				// segments, so callers receive text instead of an exception.
				FilesImportedExported_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.Lookup(18980), EmbeddedStringReader.Get(528847), EmbeddedStringReader.Get(528804));

				// Returns dtResult rather than a new table. If the failure happened after
				// ExecuteQuery, for example in the Substring check, the caller gets the query rows
				// without the table name set.
				return dtResult;



			}



		}



		//=============================================================================



	}



}
