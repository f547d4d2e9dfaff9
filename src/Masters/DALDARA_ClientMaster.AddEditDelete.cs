/*
 * Sends one add, edit or delete request for this client record to the data layer and returns the
 * text the layer produces. AddEditDelete first stores the three connection values on the instance.
 * It then builds an ordered ArrayList of strings: a fixed leading entry, one entry picked by
 * EntryMode, and then one prefix-plus-value entry for each of a long series of instance values.
 * That list goes to ExecuteParameterizedQuery together with a command string. Every exit path (bad
 * mode, completed call, exception) writes its outcome to Clientmaster_ErrorMessage before
 * returning, so the field always matches the last return value.
 */
using System;
using System.Web;
using System.Collections;
using System.Data.OleDb;
using System.Security.Cryptography;
using sydaRio.Class.Utility;
using System.Web.UI;
using Support;


namespace sydaRio.Class.Masters
{
    public sealed partial class DALDARA_ClientMaster : DALDARA_Connection
    {
        /// <summary>
        /// Returns a string on every path: the text ExecuteParameterizedQuery leaves in strxml, or
        /// an error message when EntryMode is not recognised or an exception is thrown. A caller
        /// therefore gets the same type for success and failure and has to tell them apart by
        /// content. Before that, the three connection arguments replace whatever the instance held.
        /// When the mode matches, the list sent to the query ends up with 280 entries.
        /// </summary>
        public string AddEditDelete(string UserName, string Password, string DataString, string EntryMode)
        {
            // The order of the entries is their position in the request: index 0 is the fixed
            // leading entry, index 1 is the mode entry, and indexes 2 to 279 are the value entries
            // added below, in the order they are written.
            ArrayList pa = new ArrayList();
            try
            {
                // Starts empty and is passed by ref to ExecuteParameterizedQuery. If that call
                // never assigns it, this method returns and stores an empty string.
                string strxml = string.Empty;
                string O1 = string.Empty;
                // These three assignments run before EntryMode is checked. An unrecognised mode,
                // or an exception later in the body, still leaves the instance holding the new
                // user name, password and data string after the method returns.
                this.OraUserName = UserName;
                this.OraPassword = Password;
                this.OraDataString = DataString;
                // Added unconditionally, so it is always at index 0. ArrayList.Add returns the
                // index it used, so Da is 0 here, 1 after the mode entry, and 279 after the last
                // value entry.
                int Da = pa.Add(EmbeddedStringReader.ReadString(630447));
                // Uses C# string equality, which is ordinal and case-sensitive. A mode that
                // differs from an expected value only in letter case or surrounding spaces falls
                // through to the error branch. Only one of the three branches runs, so exactly one
                // mode entry is added at index 1.
                if (EntryMode == EmbeddedStringReader.ReadString(633134))
                {
                    // Each branch adds a different embedded string. This is the only place the
                    // request's content differs between the three accepted modes; everything after
                    // it is built the same way for each mode.
                    Da = pa.Add(EmbeddedStringReader.ReadString(633163));
                }
                else if (EntryMode == EmbeddedStringReader.ReadString(633141))
                {
                    Da = pa.Add(EmbeddedStringReader.ReadString(633186));
                }
                else if (EntryMode == EmbeddedStringReader.ReadString(633150))
                {
                    Da = pa.Add(EmbeddedStringReader.ReadString(633209));
                }
                else
                {
                    // No query is run on this path. The partly built list is dropped, and the
                    // message is both stored in Clientmaster_ErrorMessage and returned, so the
                    // field and the return value stay in step, as on the other exits.
                    Clientmaster_ErrorMessage = EmbeddedStringReader.ReadString(641363);
                    return Clientmaster_ErrorMessage;
                }
                // Each entry from here on is one string: an embedded prefix joined to the value
                // returned by a Get(this) call. With string + object, C# uses the value's
                // ToString, and a null value adds nothing, so a null gives an entry that is just
                // the prefix and throws nothing. This first value entry is at index 2. Inserting
                // or removing any line in this block moves every later entry by one position.
                Da = pa.Add(EmbeddedStringReader.ReadString(29695) + SingletonHolder025.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(641404) + SingletonHolder66.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(633281) + StaticHolder112.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(641439) + InstanceHolder23.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(641478) + InstanceHolder125.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(641513) + InstanceHolder1442.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(641570) + SharedInstanceHolder58.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(641605) + StaticHolder052.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(641644) + SharedInstanceHolder111.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(641675) + InstanceHolder139.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(641730) + InstanceHolder20.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(641781) + InstanceHolder1362.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(641838) + InstanceHolder1282.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(641883) + InstanceHolder3.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(641934) + InstanceHolder026.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(641983) + StaticHolder17.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642026) + StaticHolder063.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642069) + FieldAccessor01.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642112) + StaticHolder116.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642155) + InstanceHolder1352.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642196) + StaticHolder088.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642245) + FieldAccessor02.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642282) + InstanceHolder0732.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642325) + FieldAccessor03.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642376) + SingletonHolder72.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642427) + FieldAccessor04.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642456) + InstanceHolder4.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642481) + StaticHolder011.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642510) + SingletonHolder113.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642559) + InstanceHolder28.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642608) + StaticHolder016.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642645) + StaticHolder022.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642690) + SharedInstanceHolder110.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642745) + InstanceHolder142.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642784) + StaticHolder119.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642821) + SingletonHolder94.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642864) + StaticHolder111.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642909) + StaticHolder121.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(642966) + SingletonHolder34.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643017) + FieldAccessor05.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643074) + InstanceHolder014.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643123) + SharedInstanceHolder71.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643168) + StaticHolder013.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643199) + FieldAccessor06.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643238) + SingletonHolder07.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643277) + InstanceHolder013.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643316) + FieldAccessor07.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643355) + InstanceHolder0072.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643392) + SharedInstanceHolder33.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643431) + SharedInstanceHolder95.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643478) + InstanceHolder0172.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643531) + StaticHolder28.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643576) + FieldAccessor08.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643629) + SingletonHolder006.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643658) + StaticHolder072.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643687) + InstanceHolder0542.Get(this));
                // Each entry sits at the index equal to its distance from the first value entry
                // plus two, so this one is at index 58.
                Da = pa.Add(EmbeddedStringReader.ReadString(643722) + SharedInstanceHolder79.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643757) + StaticHolder060.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643786) + SharedInstanceHolder89.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643815) + SharedInstanceHolder75.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643848) + FieldAccessor09.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643881) + InstanceHolder0852.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643922) + SingletonHolder1122.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(643963) + InstanceHolder147.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644008) + SingletonHolder77.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644053) + SharedInstanceHolder40.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644098) + InstanceHolder011.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644143) + InstanceHolder032.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644186) + FieldAccessor10.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644229) + SharedInstanceHolder48.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644268) + StaticHolder091.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644307) + InstanceHolder0412.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644354) + InstanceHolder122.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644401) + StaticHolder100.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644448) + SharedInstanceHolder85.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644495) + InstanceHolder061.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644540) + StaticHolder118.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644577) + StaticHolder098.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644622) + InstanceHolder0492.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644667) + StaticHolder129.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644712) + FieldAccessor11.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644757) + SingletonHolder26.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644800) + SingletonHolder094.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644837) + StaticHolder021.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644878) + StaticHolder041.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644925) + InstanceHolder19.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(644972) + FieldAccessor12.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645011) + InstanceHolder073.Get(this));
                // Built exactly like its neighbours, with a prefix and a Get(this) value. Only the
                // order of these lines, not the prefix numbers, decides where they land in the
                // list.
                Da = pa.Add(EmbeddedStringReader.ReadString(62107) + InstanceHolder028.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(62076) + StaticHolder012.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645044) + SingletonHolder117.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645073) + FieldAccessor13.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645116) + StaticHolder004.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645155) + InstanceHolder0502.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645196) + SingletonHolder91.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645243) + FieldAccessor14.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645274) + SharedInstanceHolder135.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645337) + InstanceHolder003.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645396) + SingletonHolder06.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645441) + SingletonHolder108.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645484) + SharedInstanceHolder77.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645525) + SingletonHolder1042.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645562) + StaticHolder034.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645591) + FieldAccessor15.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645622) + InstanceHolder14.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645655) + StaticHolder081.Get(this));
                // This entry is at index 108. When you check a field against what the query
                // expects, count positions from here rather than from the prefix numbers, which
                // are not consecutive.
                Da = pa.Add(EmbeddedStringReader.ReadString(645688) + InstanceHolder072.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645719) + SingletonHolder030.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645744) + InstanceHolder101.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645767) + SingletonHolder043.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645804) + SingletonHolder007.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645845) + InstanceHolder9.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645886) + FieldAccessor16.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645927) + InstanceHolder063.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(645974) + SingletonHolder63.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646027) + StaticHolder126.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646062) + StaticHolder19.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646117) + SingletonHolder55.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646166) + FieldAccessor17.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646225) + SharedInstanceHolder100.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646250) + SharedInstanceHolder152.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646311) + FieldAccessor18.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646366) + InstanceHolder141.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646425) + SingletonHolder136.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646450) + SingletonHolder020.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646503) + SingletonHolder046.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646566) + InstanceHolder076.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646625) + InstanceHolder0902.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646650) + InstanceHolder5.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646703) + SingletonHolder20.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646766) + SingletonHolder085.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646795) + InstanceHolder1242.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646842) + SingletonHolder074.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646901) + StaticHolder066.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646948) + InstanceHolder17.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(646987) + SingletonHolder100.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647036) + InstanceHolder1002.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647087) + InstanceHolder134.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647138) + InstanceHolder146.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647179) + StaticHolder024.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647220) + SingletonHolder1172.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647261) + SharedInstanceHolder222.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647304) + SingletonHolder1262.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647373) + SingletonHolder49.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647416) + StaticHolder145.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647485) + SingletonHolder137.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647536) + InstanceHolder016.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647587) + InstanceHolder097.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647646) + SharedInstanceHolder60.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647711) + InstanceHolder0272.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647776) + FieldAccessor19.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647829) + StaticHolder105.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647882) + SingletonHolder058.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647935) + FieldAccessor20.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(647988) + SingletonHolder042.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648039) + SingletonHolder03.Get(this));
                // This entry is at index 158. Any Get(this) call in this block that throws stops
                // the build at that point and sends control straight to the catch block, so no
                // partial request is sent.
                Da = pa.Add(EmbeddedStringReader.ReadString(648090) + SharedInstanceHolder136.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648141) + FieldAccessor21.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648192) + InstanceHolder1332.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648243) + StaticHolder106.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648292) + SingletonHolder39.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648345) + InstanceHolder067.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648398) + StaticHolder077.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648451) + InstanceHolder7.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648504) + InstanceHolder021.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648555) + FieldAccessor22.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648606) + InstanceHolder114.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648657) + InstanceHolder11.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648708) + InstanceHolder044.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648759) + InstanceHolder2.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648808) + SharedInstanceHolder96.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648873) + StaticHolder003.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(648938) + SingletonHolder95.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649003) + InstanceHolder0242.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649056) + SharedInstanceHolder122.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649097) + SharedInstanceHolder97.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649150) + InstanceHolder0702.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649191) + InstanceHolder0202.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649244) + SingletonHolder122.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649285) + InstanceHolder133.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649338) + InstanceHolder084.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649385) + SharedInstanceHolder93.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649436) + SingletonHolder095.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649489) + FieldAccessor23.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649536) + SharedInstanceHolder137.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649587) + SingletonHolder023.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649640) + SharedInstanceHolder67.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649687) + FieldAccessor24.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649738) + SingletonHolder1012.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649791) + FieldAccessor25.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649838) + SingletonHolder035.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649889) + SingletonHolder115.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649942) + InstanceHolder098.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(649989) + FieldAccessor26.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650040) + InstanceHolder0712.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650093) + SharedInstanceHolder34.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650140) + InstanceHolder038.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650191) + SingletonHolder89.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650222) + StaticHolder143.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650249) + FieldAccessor27.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650286) + SingletonHolder47.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650323) + SingletonHolder64.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650374) + InstanceHolder0932.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650413) + SingletonHolder81.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650484) + SingletonHolder28.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650529) + InstanceHolder0472.Get(this));
                // This entry is at index 208.
                Da = pa.Add(EmbeddedStringReader.ReadString(650570) + FieldAccessor28.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650607) + SingletonHolder072.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650658) + StaticHolder023.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650699) + StaticHolder096.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650734) + InstanceHolder0062.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650769) + SharedInstanceHolder73.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650812) + StaticHolder001.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650837) + SingletonHolder010.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650910) + SingletonHolder1392.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(650983) + InstanceHolder070.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651042) + InstanceHolder12.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651107) + InstanceHolder6.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651166) + SharedInstanceHolder99.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651231) + FieldAccessor29.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651274) + SharedInstanceHolder31.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651319) + StaticHolder12.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651352) + FieldAccessor30.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651389) + InstanceHolder21.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651426) + FieldAccessor31.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651463) + SharedInstanceHolder45.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651494) + SingletonHolder78.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651537) + InstanceHolder0692.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651582) + SingletonHolder52.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651625) + FieldAccessor32.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651670) + InstanceHolder104.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651717) + StaticHolder136.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651762) + InstanceHolder22.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651823) + FieldAccessor33.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651880) + InstanceHolder16.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(651943) + FieldAccessor34.Get(this));
                // Here ToString is called explicitly, unlike in most entries. If this Get(this)
                // returned null, the call would throw NullReferenceException instead of yielding
                // the bare prefix, and the method would return the catch block's error message.
                Da = pa.Add(EmbeddedStringReader.ReadString(652002) + FieldAccessor35.Get(this).ToString());
                Da = pa.Add(EmbeddedStringReader.ReadString(652039) + SingletonHolder013.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652078) + SingletonHolder22.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652135) + SingletonHolder30.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652170) + InstanceHolder034.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652213) + SharedInstanceHolder61.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652252) + InstanceHolder1202.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652277) + SingletonHolder1002.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652334) + InstanceHolder0562.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652391) + InstanceHolder121.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652426) + FieldAccessor36.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652461) + SingletonHolder073.Get(this));
                // Both this entry and the next call ToString explicitly. A null from either
                // Get(this) therefore ends in the catch block, while a null elsewhere in the block
                // only drops the value text.
                Da = pa.Add(EmbeddedStringReader.ReadString(652518) + StaticHolder114.Get(this).ToString());
                Da = pa.Add(EmbeddedStringReader.ReadString(652563) + InstanceHolder0842.Get(this).ToString());
                Da = pa.Add(EmbeddedStringReader.ReadString(652606) + SingletonHolder138.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652635) + StaticHolder043.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652682) + StaticHolder065.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652709) + InstanceHolder0372.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652756) + SharedInstanceHolder25.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652803) + SharedInstanceHolder68.Get(this));
                // This entry is at index 258.
                Da = pa.Add(EmbeddedStringReader.ReadString(652850) + InstanceHolder26.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652901) + SingletonHolder140.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652950) + InstanceHolder1462.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(652999) + StaticHolder079.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(653048) + InstanceHolder0742.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(653097) + FieldAccessor37.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(653138) + SingletonHolder017.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(653181) + StaticHolder122.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(653228) + FieldAccessor38.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(653275) + InstanceHolder1212.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(653324) + InstanceHolder1042.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(653373) + InstanceHolder138.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(653422) + InstanceHolder126.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(653471) + StaticHolder147.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(653512) + StaticHolder02.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(653555) + InstanceHolder18.Get(this));
                Da = pa.Add(EmbeddedStringReader.ReadString(653602) + InstanceHolder060.Get(this));
                // This and the next two entries also call ToString explicitly, with the same null
                // behaviour described above.
                Da = pa.Add(EmbeddedStringReader.ReadString(653649) + SingletonHolder21.Get(this).ToString());
                Da = pa.Add(EmbeddedStringReader.ReadString(653694) + SingletonHolder1022.Get(this).ToString());
                Da = pa.Add(EmbeddedStringReader.ReadString(653739) + InstanceHolder106.Get(this).ToString());
                Da = pa.Add(EmbeddedStringReader.ReadString(653784) + StaticHolder051.Get(this));
                // This is the last entry, at index 279, which brings the list to 280 entries in
                // total.
                Da = pa.Add(EmbeddedStringReader.ReadString(653839) + SingletonHolder005.Get(this));

                // Runs the request named by the embedded command string with the list built above.
                // Its direct return value goes into O1. The text this method hands back comes
                // through the ref argument strxml, so only what the callee writes there reaches
                // the caller. An exception thrown here is handled by the catch block like any
                // earlier failure.
                O1 = ExecuteParameterizedQuery(EmbeddedStringReader.ReadString(653896), pa, ref strxml);
                // Set on the normal path too, not only on errors, so after any call
                // Clientmaster_ErrorMessage holds exactly what was returned.
                Clientmaster_ErrorMessage = strxml;
                return strxml;
            }
            catch (Exception ex)
            {
                // Catches failures from every step of the try body: reading embedded strings,
                // calling any Get(this), and running the query. BuildErrorMessage receives the
                // exception, an integer read from the embedded blob, and two embedded strings. Its
                // result is stored before it is returned.
                Clientmaster_ErrorMessage = BuildErrorMessage(ex, EmbeddedBlobReader.ReadInt(20544), EmbeddedStringReader.ReadString(635696), EmbeddedStringReader.ReadString(634080));
                // Like every other exit, this returns a plain string, so an exception never
                // propagates to the caller.
                return Clientmaster_ErrorMessage;
            }
        }
        
    }

 }
