// The registration form's jobs (R1-R9 of DESIGN.md) through the running page, with callbacks as its script sends them.
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace KRA.Tests;

/// <summary>
/// Tests in the xUnit collection "Stack" run one after another, never in parallel with each other.
/// </summary>
[Collection("Stack")]
public class RegistrationFormTests
{
    /// <summary>
    /// File name of an entry under verification, e.g. Verifying("R1A", "F") gives
    /// "KRA_R1A_COM0001_F_Verifying"; the Saved name checked below differs only in its last part.
    /// </summary>
    static string Verifying(string appliNo, string entry) => $"KRA_{appliNo}_COM0001_{entry}_Verifying";

    [Fact]
    public void OpensARecordAsVerifyingWithTheListsFilled()
    {
        // Opening an F entry makes its Verifying file and leaves no Saved one; the page then calls
        // PageLoad, and its lists and choices arrive already set.
        Records.Kra("R1A", "F");
        Browser browser = Browser.Open("R1A", "F");
        Assert.True(File.Exists(Path.Combine(Records.Doc, Verifying("R1A", "F"))));
        Assert.False(File.Exists(Path.Combine(Records.Doc, "KRA_R1A_COM0001_F_Saved")));
        Assert.Contains("<script>PageLoad();</script>", browser.Page);
        Assert.Equal("2", browser.Form["ComboState"]);
        Assert.Equal("EM", browser.Form["ComboIPVConType"]);
        Assert.Contains("Politically Exposed Person", browser.Page);
    }

    [Fact]
    public void DoubleModeWithoutTheOtherEntryAsksForIt()
    {
        // A C entry opened with no maker entry gets an alert asking for the maker's form, and its
        // file is still found under the Saved name.
        Records.Kra("R1B", "C");
        Browser browser = Browser.Open("R1B", "C");
        Assert.Contains("alert('Both Entry Not Found. Please submit Maker Form.');parent.btnShow_Click();", browser.Page);
        Assert.True(File.Exists(Path.Combine(Records.Doc, "KRA_R1B_COM0001_C_Saved")));
    }

    [Fact]
    public void LoadsAndSavesTheCommonSection()
    {
        Records.Kra("R2A", "F");
        Browser browser = Browser.Open("R2A", "F");
        // BindForEditCmn loads the common section into the form, as the next assertion reads, and
        // answers cpBindForCmnEdit "T".
        Assert.Equal("T", browser.Callback("CbpComon", "BindForEditCmn").Cp["cpBindForCmnEdit"]);
        Assert.Equal(("R2A", "FR2A", "Kolkata Main"), (browser.Form["TxtAppliNo"], browser.Form["TxtFormNo"], browser.Form["TxtBranch"]));
        // The pairs after the argument set form fields for this callback: the branch's shown name
        // and its hidden id are saved together, and the application number is kept.
        Assert.Equal("T", browser.Callback("CbpComon", "SaveCommon", ("TxtBranch", "Mumbai Fort"), ("TxtBranch_hidden", "3")).Cp["cpSaveCmn"]);
        Assert.Equal(("Mumbai Fort", "3", "R2A"), (Records.Field(Verifying("R2A", "F"), "BranchName"), Records.Field(Verifying("R2A", "F"), "BranchID"),
            Records.Field(Verifying("R2A", "F"), "ApplicatnNo")));
    }

    [Fact]
    public void LoadsAndSavesTheIdentitySectionWithItsStatusAndHolderTypeLists()
    {
        // Records.Kra takes field overrides as pairs; ClientType N is also passed to Browser.Open
        // as its third argument.
        Records.Kra("R3A", "P", ("ClientType", "N"), ("Status", "47"));
        Browser browser = Browser.Open("R3A", "P", "N");
        browser.Callback("CbpIdntty", "BindForEditIdntty");
        Assert.Equal(("ABCDE1234F", "Ravi", "47"), (browser.Form["TxtPan"], browser.Form["TxtApplicntName"], browser.Form["ComboStatus"]));
        // The status list re-rendered for the non-individual kind offers company kinds and not the
        // individual ones, and cpSetText hands back the 47 given after the '~'.
        Answer status = browser.Callback("ComboStatus", "NonIndividualBind~47");
        Assert.Equal("47", status.Cp["cpSetText"]);
        Assert.Contains("Private Limited Co", status.Html);
        Assert.DoesNotContain("Resident Individual", status.Html);
        // Flag 1 re-renders the holder-type list with US Citizen and without Not Applicable.
        Answer holders = browser.Callback("cmbAccHolderType", "1");
        Assert.Contains("US Citizen", holders.Html);
        Assert.DoesNotContain("Not Applicable", holders.Html);
        // The new status comes in the argument after '~' (48), not from a form field; IncorpDt is
        // posted as yyyy-MM-dd.
        browser.Callback("CbpIdntty", "SaveIdntty~48", ("TxtPan", "ABCDE9999F"), ("cmbAccHolderTypeFlag", "1"), ("cmbAccHolderType", "3"), ("IncorpDt", "2001-02-03"));
        string file = Verifying("R3A", "P");
        Assert.Equal(("48", "ABCDE9999F", "1", "3"), (Records.Field(file, "Status"), Records.Field(file, "PanNo"),
            Records.Field(file, "Master_KYCMain_AccountHolderTypeFlag"), Records.Field(file, "Master_KYCMain_AccountHolderType")));
        // Dates are stored as MM-dd-yyyy, so 2001-02-03 becomes 02-03-2001, and DOB, which the
        // test leaves alone, keeps the value the record was made with.
        Assert.Equal(("02-03-2001", "01-15-1980"), (Records.Field(file, "DateOfInCorp"), Records.Field(file, "DOB")));
    }

    [Fact]
    public void LoadsAndSavesTheAddressSection()
    {
        Records.Kra("R4A", "F");
        Browser browser = Browser.Open("R4A", "F");
        // BindForEditAdrs runs before SaveAdrs, as the page's script would, filling the boxes that
        // the save posts back.
        browser.Callback("CbpAdrs", "BindForEditAdrs");
        Assert.Equal(("12 Park Street", "700016", "1"), (browser.Form["TxtAddress1"], browser.Form["TxtPin"], browser.Form["ComboCity"]));
        Assert.Equal("T", browser.Callback("CbpAdrs", "SaveAdrs", ("TxtAddress1", "7 Camac Street"), ("ComboCity", "2")).Cp["cpSaveAdrs"]);
        // Changing only the first address line also sets PAdrs1, so this record's permanent
        // address follows the correspondence one.
        Assert.Equal(("7 Camac Street", "2", "7 Camac Street"), (Records.Field(Verifying("R4A", "F"), "Adrs1"),
            Records.Field(Verifying("R4A", "F"), "City"), Records.Field(Verifying("R4A", "F"), "PAdrs1")));

        // The jurisdiction address is the permanent one, which has neither a proof nor a district.
        Records.Kra("R4C", "F", ("KYCMain_JDAddressFlag", "2"), ("AdrsSame", "N"), ("PAdrs1", "9 Mall Road"), ("PPin", "110001"), ("PCountry", "1"), ("PState", "1"), ("PCity", "1"));
        // The identity load runs first because it is what fills the jurisdiction boxes, as
        // KeepsTheJurisdictionAddressThatTheIdentityLoadFills shows.
        browser = Browser.Open("R4C", "F");
        browser.Callback("CbpIdntty", "BindForEditIdntty");
        browser.Callback("CbpAdrs", "BindForEditAdrs");
        // With flag 2 the jurisdiction address is taken from the permanent one: its first line is
        // PAdrs1, while proof and district stay empty.
        Assert.Equal("T", browser.Callback("CbpAdrs", "SaveAdrs").Cp["cpSaveAdrs"]);
        Assert.Equal(("9 Mall Road", "", ""), (Records.Field(Verifying("R4C", "F"), "KYCMain_JDAddress1"), Records.Field(Verifying("R4C", "F"), "KYCMain_JDAddressProof"),
            Records.Field(Verifying("R4C", "F"), "KYCMain_JDDistrict")));
    }

    [Fact]
    public void KeepsTheJurisdictionAddressThatTheIdentityLoadFills()
    {
        Records.Kra("R4B", "F", ("KYCMain_JDAddressFlag", "3"), ("KYCMain_JDAddress1", "5 FC Road"), ("KYCMain_JDDistrict", "Pune"),
            ("KYCMain_JDState", "1"), ("KYCMain_JDAddressType", "2"), ("KYCMain_JDCity", "2"), ("KYCMain_JDCountry", "1"), ("KYCMain_JDAddressProof", "1"));
        Browser browser = Browser.Open("R4B", "F");
        Answer identity = browser.Callback("CbpIdntty", "BindForEditIdntty");
        // The identity load fills the jurisdiction boxes; the type box shows the flag 3, not
        // KYCMain_JDAddressType 2.
        Assert.Equal(("3", "5 FC Road", "Pune", "1"), (browser.Form["cmbJDAddressType"], browser.Form["txtJDAddress1"], browser.Form["txtJDDistrict"], browser.Form["cmbJDState"]));
        // The markup from the proof box's id onwards must hold option 2, Ration Card, so that list
        // is rendered with its choices.
        Assert.Matches("<option value=\"2\">\\s*Ration Card", identity.Html[identity.Html.IndexOf("id=\"cmbJDCrpndsAdrs\"")..]);
        browser.Callback("CbpAdrs", "BindForEditAdrs");
        // A save with nothing changed must keep every jurisdiction field as loaded; the later save
        // changes only the proof box and so updates only KYCMain_JDAddressProof.
        browser.Callback("CbpAdrs", "SaveAdrs");
        string file = Verifying("R4B", "F");
        Assert.Equal(("3", "5 FC Road", "Pune", "1", "1"), (Records.Field(file, "KYCMain_JDAddressFlag"), Records.Field(file, "KYCMain_JDAddress1"),
            Records.Field(file, "KYCMain_JDDistrict"), Records.Field(file, "KYCMain_JDState"), Records.Field(file, "KYCMain_JDAddressProof")));
        browser.Callback("CbpAdrs", "SaveAdrs", ("cmbJDCrpndsAdrs", "2"));
        Assert.Equal("2", Records.Field(file, "KYCMain_JDAddressProof"));
    }

    [Fact]
    public void LoadsAndSavesOtherDetailsAndRewiresTheIpvLookup()
    {
        Records.Kra("R5A", "F", ("NetWrth", "500000"));
        Browser browser = Browser.Open("R5A", "F");
        Assert.Equal("T", browser.Callback("CbpOthrDtls", "BindForEditOthrDtls").Cp["cpBindForEditOthrDtls"]);
        // The IPV box shows the person's name, double space included, and its hidden twin holds a
        // '~'-joined value whose last part, EMA0000001, is what IPVDoneby stores.
        Assert.Equal(("500000", "Amit  Sen", "Main~Manager~EMA0000001"), (browser.Form["TxtAmnt"], browser.Form["TxtIPVby"], browser.Form["TxtIPVby_hidden"]));
        // A radio group posts the checked button's id as its value, e.g. Services=rdYes; the save
        // answers cpShowSubmit "T".
        Answer saved = browser.Callback("CbpOthrDtls", "SaveOthrDtls", ("TxtAmnt", "750000"), ("Services", "rdYes"), ("Forex", "rdForexY"));
        Assert.Equal("T", saved.Cp["cpShowSubmit"]);
        Assert.Equal(("750000", "EMA0000001", "Y"), (Records.Field(Verifying("R5A", "F"), "NetWrth"), Records.Field(Verifying("R5A", "F"), "IPVDoneby"),
            Records.Field(Verifying("R5A", "F"), "IPVDone")));
        Browser reopened = Browser.Open("R5A", "F");
        reopened.Callback("CbpOthrDtls", "BindForEditOthrDtls");
        // After reopening, the saved radios come back checked; Gaming has no checked button, so
        // the form holds no value for it.
        Assert.Equal(("rdYes", "rdForexY", null), (reopened.Form["Services"], reopened.Form["Forex"], reopened.Form.GetValueOrDefault("Gaming")));
        // BindIPVBy~BO and BindIPVCHBy~RA re-render the lookup with that contact type in its
        // query; the quotes show as \&#39; because the query is a script string inside an HTML
        // attribute.
        Assert.Contains("cnt_contactType = \\&#39;BO\\&#39;", browser.Callback("CbpIpvBy", "BindIPVBy~BO").Html);
        Assert.Contains("cnt_contactType = \\&#39;RA\\&#39;", browser.Callback("CbpCHIpvBy", "BindIPVCHBy~RA").Html);
    }

    [Fact]
    public void SubmitsOtherDetails()
    {
        Records.Kra("R5B", "F", ("OtherDetails", "N"));
        Browser browser = Browser.Open("R5B", "F");
        // An entry with OtherDetails N answers cpOthrDtlsSavedOrNot "T"; submitting stores the
        // memo text and turns OtherDetails to Y.
        Assert.Equal("T", browser.Callback("CbpOthrDtls", "BindForEditOthrDtls").Cp["cpOthrDtlsSavedOrNot"]);
        Assert.Equal("T", browser.Callback("CbpOthrDtls", "SubmitOthrDtls", ("MemoOthrInfo", "Submitted")).Cp["cpSaved"]);
        Assert.Equal(("Submitted", "Y"), (Records.Field(Verifying("R5B", "F"), "OtherInfo"), Records.Field(Verifying("R5B", "F"), "OtherDetails")));
    }

    /// <summary>
    /// Form values for a whole partner, sent with the first SaveRecords; the hidden IPV value ends
    /// in the person's id.
    /// </summary>
    static readonly (string, string)[] Partner =
    {
        ("TxtCHName", "Asha Rao"), ("TxtCHPan", "PQRST1234A"), ("TxtCHAddress1", "1 Lake Road"), ("TxtCHPin", "700029"), ("TxtCHMobileNo", "9830000000"),
        ("ComboCHCity", "1"), ("ComboCHState", "2"), ("ComboCHCountry", "1"), ("ComboRelWthapli", "3"), ("ComboCHIPVConType", "EM"),
        ("TxtCHIPVby", "Amit Sen"), ("TxtCHIPVby_hidden", "Partner~Manager~EMA0000001"),
    };

    [Fact]
    public void AddsEditsAndDeletesPartners()
    {
        Records.Kra("R6A", "P", ("ClientType", "N"));
        Browser browser = Browser.Open("R6A", "P", "N");
        browser.Callback("GvCHRecord", "BindForEditPartnerRecord");
        Assert.Equal("T", browser.Callback("GvCHRecord", "SaveRecords~4~R6A", Partner).Cp["cpRecordAdded"]);
        // This SaveRecords changes only the name, adding a second partner that shows in the grid
        // and is stored as row 1.
        Answer added = browser.Callback("GvCHRecord", "SaveRecords~6~R6A", ("TxtCHName", "Vikram Shah"));
        Assert.Contains("<td>Vikram Shah</td>", added.Html);
        string partners = "KRAPartnerRecords_R6A_COM0001_P_Saved";
        // Beside the codes, each stored partner carries display texts (PepText, CityText) and the
        // IPV id taken from the hidden value's last part.
        XElement(partners, 1, ("Name", "Vikram Shah"), ("PepText", "Politically Exposed Person"), ("IPVDoneBy", "EMA0000001"), ("CityText", "Kolkata"));

        // "#E|1" is what the client's StartEditRow(1) sends; the edit form's boxes are named
        // GvCHRecord$EditForm$...E and come filled from row 1.
        Answer edit = browser.Callback("GvCHRecord", "#E|1");
        Assert.Equal("Vikram Shah", browser.Form["GvCHRecord$EditForm$TxtCHNameE"]);
        Assert.Equal("F", edit.Cp["cpStateOthrShow"]);
        browser.Callback("GvCHRecord", "Update~2~99~1~5~SB", ("GvCHRecord$EditForm$TxtCHNameE", "Vikram S Shah"));
        // An update that leaves the IPV boxes alone keeps the stored IPV id and name.
        XElement(partners, 1, ("IPVDoneBy", "EMA0000001"), ("IPVDoneByText", "Amit Sen"));
        // Row 1's name is read only when cpUpdated is "U", so a refused update fails as a null.
        Assert.Equal("Vikram S Shah", browser.Callback("GvCHRecord", "Update~2~99~1~5~SB", ("GvCHRecord$EditForm$TxtStateCHOthrE", "Goa"),
            ("GvCHRecord$EditForm$TxtCHIPVbyE", "Sunil Roy"), ("GvCHRecord$EditForm$TxtCHIPVbyE_hidden", "Partner~Executive~SBA0000001")).Cp["cpUpdated"] is "U"
            ? (string?)Records.Read(partners, "KRARecord")[1].Element("Name") : null);
        // The numbers after Update arrive as State 99 with the typed StateOther and the trailing
        // SB as IPVContactType; the city and PEP texts change with them, and the IPV id again
        // comes from the hidden value's last part.
        XElement(partners, 1, ("State", "99"), ("StateOther", "Goa"), ("CityText", "Mumbai"), ("PepText", "Related to Politically Exposed Person"), ("IPVContactType", "SB"),
            ("IPVDoneBy", "SBA0000001"));
        // Row 0 is left as it was by the edits of row 1.
        XElement(partners, 0, ("Name", "Asha Rao"));

        // "#D|0" is DeleteRow(0); the remaining partner keeps RowID 2, so ids are not renumbered,
        // and deleting the last one removes the whole file.
        Assert.Equal("D", browser.Callback("GvCHRecord", "#D|0").Cp["cpAfterRowDeleted"]);
        Assert.Equal("2", (string?)Records.Read(partners, "KRARecord").Single().Element("RowID"));
        Assert.Equal("D", browser.Callback("GvCHRecord", "#D|0").Cp["cpAfterRowDeleted"]);
        Assert.False(File.Exists(Path.Combine(Records.Doc, partners)));
    }

    /// <summary>
    /// Reads the given KRARecord row of a partner file and checks each named child's text; a
    /// missing child reads as null and fails.
    /// </summary>
    static void XElement(string file, int row, params (string Field, string Value)[] expected)
    {
        var record = Records.Read(file, "KRARecord")[row];
        foreach ((string field, string value) in expected) Assert.Equal(value, (string?)record.Element(field));
    }

    /// <summary>
    /// Each case leaves one required field empty or wrong, expects its alert code in cpUpdtAlrt and
    /// finds the stored partner unchanged.
    /// </summary>
    [Theory]
    [InlineData("", "Name")]
    [InlineData("GvCHRecord$EditForm$TxtCHPanE", "Pan")]
    [InlineData("GvCHRecord$EditForm$TxtCHAddress1E", "Adrs")]
    [InlineData("GvCHRecord$EditForm$TxtCHPinE", "Pin")]
    [InlineData("Contact", "Contct")]
    [InlineData("State", "OtherState")]
    public void RefusesAPartnerUpdateWithoutItsRequiredFields(string emptied, string alert)
    {
        // The alert code makes each case's application distinct, e.g. R6Pan.
        string appliNo = "R6" + alert;
        Records.Kra(appliNo, "P", ("ClientType", "N"));
        Records.Partners(appliNo, "P", "Asha Rao");
        string partners = Path.Combine(Records.Doc, $"KRAPartnerRecords_{appliNo}_COM0001_P_Saved");
        // In the State case the stored state name is altered and the update sends state 99 with no
        // other-state text, so OtherState is expected.
        if (emptied == "State") File.WriteAllText(partners, File.ReadAllText(partners).Replace("West Bengal", "Bengal"));
        Browser browser = Browser.Open(appliNo, "P", "N");
        browser.Callback("GvCHRecord", "BindForEditPartnerRecord");
        browser.Callback("GvCHRecord", "#E|0");
        if (emptied == "") browser.Form["GvCHRecord$EditForm$TxtCHNameE"] = "";
        else if (emptied == "Contact")
            foreach (string phone in new[] { "TxtCHTelOfcE", "TxtCHTelResE", "TxtCHMobileNoE" }) browser.Form["GvCHRecord$EditForm$" + phone] = "0";
        else if (emptied != "State") browser.Form[emptied] = "";
        Assert.Equal(alert, browser.Callback("GvCHRecord", "Update~1~" + (emptied == "State" ? "99" : "2") + "~1~4~EM").Cp["cpUpdtAlrt"]);
        Assert.Equal("Asha Rao", (string?)Records.Read($"KRAPartnerRecords_{appliNo}_COM0001_P_Saved", "KRARecord")[0].Element("Name"));
    }

    /// <summary>
    /// Attached document types, client type, expected check result and expected cpImageChecked:
    /// none gives F, too few types Less, a repeated type Exist, and 1,2,3 is enough for I, while N
    /// fails the partner check until 5 is added.
    /// </summary>
    [Theory]
    [InlineData(new int[0], "I", "F", null)]
    [InlineData(new[] { 1, 2 }, "I", "Less", null)]
    [InlineData(new[] { 1, 2, 4 }, "I", "Less", null)]
    [InlineData(new[] { 1, 2, 2 }, "I", "Exist", null)]
    [InlineData(new[] { 1, 2, 3 }, "I", null, "T")]
    [InlineData(new[] { 1, 2, 3 }, "N", "Partner", null)]
    [InlineData(new[] { 1, 2, 3, 5 }, "N", null, "T")]
    public void ChecksTheAttachedDocuments(int[] types, string client, string? check, string? ready)
    {
        // Application number built from client and types, e.g. R7I12 for types 1 and 2, so the
        // cases share no records.
        string appliNo = "R7" + client + string.Concat(types);
        Records.Kra(appliNo, "F", ("ClientType", client));
        if (types.Length > 0) Records.Docs(appliNo, "F", types);
        if (client == "N") Records.Partners(appliNo, "F", "Asha Rao");
        Answer answer = Browser.Open(appliNo, "F", client).Callback("CbpImage", "CheckImage");
        // A failed partner check is reported as Partner, ahead of cpDocumentCheckng.
        Assert.Equal((check, ready), (answer.Cp["cpPartnerDocumentCheckng"] == "F" ? "Partner" : answer.Cp["cpDocumentCheckng"], answer.Cp["cpImageChecked"]));
    }

    [Fact]
    public void ComparesTheMakersAndTheCheckersEntries()
    {
        // Both entries of each application are stored before a checker page opens, unlike the lone
        // C entry of DoubleModeWithoutTheOtherEntryAsksForIt.
        foreach (string appliNo in new[] { "R8A", "R8B" })
        {
            Records.Kra(appliNo, "M", ("ClientType", "N"));
            // R8A's checker differs from its maker in PanNo, Mobile and the partner's name; R8B is
            // expected to match on all of them.
            Records.Kra(appliNo, "C", ("ClientType", "N"), ("PanNo", appliNo == "R8A" ? "ZZZZZ9999Z" : "ABCDE1234F"), ("Mobile", appliNo == "R8A" ? "98" : ""));
            Records.Partners(appliNo, "M", "Asha Rao");
            Records.Partners(appliNo, "C", appliNo == "R8A" ? "Asha R" : "Asha Rao");
            Browser.Open(appliNo, "M", "N");
        }
        Browser differing = Browser.Open("R8A", "C", "N");
        Answer compare = differing.Callback("CbpCompare", "BindCompareControls~");
        // The two differing fields give the two mismatch cells Row10_Col1 and Row19_Col1, each
        // followed by '~'; matching cells such as Row00_Col1 are listed apart.
        Assert.Equal(("T", "Row10_Col1~Row19_Col1~"), (compare.Cp["cpCompareControls"], compare.Cp["cpMisMatchControls"]));
        Assert.Contains("Row00_Col1~", compare.Cp["cpMatchControls"]);
        Assert.Equal("UnMatched", differing.Callback("CbpCompare", "BindComparePartner~").Cp["cpPartnerRecordCompare"]);

        Browser same = Browser.Open("R8B", "C", "N");
        // With nothing differing, cpCompareControls is F and no cpMisMatchControls is sent, which
        // reads here as null.
        Assert.Equal(("F", null), (same.Callback("CbpCompare", "BindCompareControls~").Cp["cpCompareControls"], same.Callback("CbpCompare", "BindCompareControls~").Cp["cpMisMatchControls"]));
        Assert.Equal("Matched", same.Callback("CbpCompare", "BindComparePartner~").Cp["cpPartnerRecordCompare"]);
    }

    /// <summary>
    /// Takes the query from the CallAjax call in the box's onkeyup, undoes the HTML entities and
    /// the \' escapes, and posts it with the typed text to the GenericAjaxList handler; edit lets a
    /// test change the query first.
    /// </summary>
    static string Lookup(Browser browser, string box, string typed, Func<string, string>? edit = null)
    {
        string onkeyup = WebUtility.HtmlDecode(Regex.Match(browser.Page, "id=\"" + box + "\"[^>]*?onkeyup=\"([^\"]*)\"").Groups[1].Value);
        string query = Regex.Match(onkeyup, "CallAjax\\(this,'GenericAjaxList',event,'(.*)'\\)").Groups[1].Value.Replace("\\'", "'");
        // The unescaped query is the form that GenericAjaxList.Allow kept, so it is found in the
        // session's set.
        return browser.Post("/KRA/GenericAjaxList.axd", new() { ["q"] = edit == null ? query : edit(query), ["t"] = typed });
    }

    [Fact]
    public void LooksUpBranchesCountriesAndContacts()
    {
        Records.Kra("R9A", "F");
        Browser browser = Browser.Open("R9A", "F");
        // Each row comes back as an array of strings, here the branch name then its id, matched on
        // the typed text within the user's branch hierarchy.
        Assert.Equal("[[\"Kolkata Main\",\"1\"],[\"Kolkata Salt Lake\",\"2\"]]", Lookup(browser, "TxtBranch", "kol"));
        Assert.Equal("[]", Lookup(browser, "TxtBranch", "Mumbai"));
        // The country query leaves out cou_id 1, so "Ind" finds nothing while "ep" finds Nepal.
        Assert.Equal("[[\"Nepal\",\"2\",\"Nepal\"]]", Lookup(browser, "TxtOthr", "ep"));
        Assert.Equal("[]", Lookup(browser, "TxtOthr", "Ind"));
        // A query that the page did not hand out is refused with status 403 and an empty body.
        Assert.Equal("", Lookup(browser, "TxtOthr", "Ind", query => query.Replace("cou_id <> 1 and ", "")));
        // The name's double space is part of the expected text; the second value is the '~'-joined
        // id string.
        Assert.StartsWith("[[\"Sunil  Roy\",\"Main~Executive~SBA0000001\"", Lookup(browser, "TxtIPVby", "sun"));
    }

    [Fact]
    public void SavesThePickedIpvPersonsInternalId()
    {
        Records.Kra("R9B", "F");
        Browser browser = Browser.Open("R9B", "F");
        browser.Callback("CbpOthrDtls", "BindForEditOthrDtls");
        // Only the last '~' part of the hidden value, the internal id, is stored in IPVDoneby.
        browser.Callback("CbpOthrDtls", "SaveOthrDtls", ("TxtIPVby", "Ritu K Das"), ("TxtIPVby_hidden", "Main~Executive~EMA0000002"));
        Assert.Equal("EMA0000002", Records.Field(Verifying("R9B", "F"), "IPVDoneby"));
    }
}
