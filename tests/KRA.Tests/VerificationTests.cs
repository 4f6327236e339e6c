// The verification page's jobs (V1-V5 of DESIGN.md) through the running pages.
using Xunit;

namespace KRA.Tests;

[Collection("Stack")]
public class VerificationTests
{
    const string Page = "/KRA/KraVerification.aspx";

    /// <summary>
    /// Returns the browser as well, so later callbacks use the same session and the list page's
    /// fields.
    /// </summary>
    static (Browser Browser, Answer Answer) List(string kind)
    {
        Browser browser = new Browser().SignIn();
        browser.Get(Page);
        return (browser, browser.Callback("GvVerified", "ShowData~" + kind));
    }

    static string Row(Answer list, string appliNo)
    {
        // The text from the record's number cell to the end of its row, so checks see only that
        // row's later cells.
        int start = list.Html.IndexOf("<td>" + appliNo + "</td>");
        Assert.True(start >= 0, appliNo + " is not listed");
        return list.Html[start..list.Html.IndexOf("</tr>", start)];
    }

    [Fact]
    public void OpensWithTodaysDatesSignedInAndSignsOffWithoutASession()
    {
        // Signed in, the date field defaults to today as yyyy-MM-dd and the page script runs
        // Page_Load; the unsigned browsers below get SignOff on both pages.
        string page = new Browser().SignIn().Get(Page);
        Assert.Matches("name=\"DtFrom\" value=\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\"", page);
        Assert.Contains("<script>Page_Load();</script>", page);
        Assert.DoesNotContain("SignOff();</script>", page);
        Assert.Contains("<script>SignOff();</script>", new Browser().Get(Page));
        Assert.Contains("<script>SignOff();</script>", new Browser().Get("/KRA/RegistrationForm.aspx?flid=Single_V1A_COM0001_F&clt=I&frm=FV1A"));
    }

    [Fact]
    public void ListsSingleEntriesOfTheDateRangeWithCategoryPartnerDocumentsAndStatus()
    {
        // V2I should be listed; V2N is a partial non-individual entry whose contact person
        // documents are unverified; V2X belongs to another company, V2M is a maker entry and V2O
        // is outside today's range, so none of those three should be listed.
        Records.Kra("V2I", "F");
        Records.Kra("V2N", "P", ("ClientType", "N"), ("IsDocVerifiedContactPerson", "0"));
        Records.Kra("V2X", "F", ("CompanyID", "COM0009"));
        Records.Kra("V2M", "M");
        Records.Kra("V2O", "F", ("ApplicatnDt", "06-15-2020"));
        var (browser, list) = List("SingleVerification");
        Assert.Contains("Individual</td><td><span style=\"color: #ccc\">Not Applicable</span></td><td><a href=\"javascript:VerifyRecord('V2I'", Row(list, "V2I"));
        string partner = Row(list, "V2N");
        Assert.Contains("Non-Individual", partner);
        Assert.Contains("InComplete", partner);
        Assert.Contains("Check If Partner Documents Is Verified.", partner);
        Assert.DoesNotContain("<td>V2X</td>", list.Html);
        Assert.DoesNotContain("<td>V2M</td>", list.Html);
        Assert.DoesNotContain("<td>V2O</td>", list.Html);
        Assert.DoesNotContain("Match Status", list.Html);

        // Narrowing the dates through the form's fields to June 2020 lists V2O and drops today's
        // V2I.
        Answer june = browser.Callback("GvVerified", "ShowData~SingleVerification", ("DtFrom", "2020-06-01"), ("DtTo", "2020-06-30"));
        Row(june, "V2O");
        Assert.DoesNotContain("<td>V2I</td>", june.Html);
    }

    [Fact]
    public void ListsMakerCheckerPairsWithTheirMatchStatus()
    {
        // V2P has identical maker and checker entries, V2U's checker differs in PAN and has
        // unverified documents, and V2S has only a maker entry.
        Records.Kra("V2P", "M");
        Records.Kra("V2P", "C");
        Records.Kra("V2U", "M");
        Records.Kra("V2U", "C", ("PanNo", "ZZZZZ9999Z"), ("IsDocVerified", "0"));
        Records.Kra("V2S", "M");
        var (_, list) = List("DoubleVerification");
        Assert.Contains("Match Status", list.Html);
        Assert.Contains("<td>Matched</td>", Row(list, "V2P"));
        Assert.Contains("VerifyRecord('V2P'", Row(list, "V2P"));
        Assert.Contains("<td>UnMatched</td>", Row(list, "V2U"));
        Assert.Contains("Entered Data Not Matched And Check If Documents Is Verified.", Row(list, "V2U"));
        Assert.Contains("<td>Single</td>", Row(list, "V2S"));
    }

    [Fact]
    public void OpensAListedRecordInTheRegistrationForm()
    {
        Records.Kra("V3A", "F");
        var (browser, _) = List("SingleVerification");
        // The callback argument is the command and its values joined by "~"; the answer's cp
        // values are what the page script acts on.
        Answer single = browser.Callback("GvVerified", "SingleVerifyDetail~V3A~COM0001~I");
        Assert.Equal(("Y", "V3A_COM0001", "I"), (single.Cp["cpSingleVerifyDetail"], single.Cp["cpApplCmpID"], single.Cp["cpClientType"]));
        Answer pair = browser.Callback("GvVerified", "DoubleVerifyDetail~V3B~COM0001~N~UnMatched~FV3B");
        Assert.Equal(("Y", "UnMatched", "FV3B", null), (pair.Cp["cpDoubleVerifyDetail"], pair.Cp["cpMatchStatus"], pair.Cp["cpFormNo"], pair.Cp["cpSingleVerifyDetail"]));
        // browser.Page is still the list page from the Get, so this checks the link in that page's
        // markup.
        Assert.Contains("RegistrationForm.aspx?flid=", browser.Page);
    }

    static string Log(string path) => Path.Combine(Stack.Root, "src/KRA/KRALog", path);

    [Fact]
    public void VerifiesASingleEntryIntoTheDatabaseAndMovesItsFiles()
    {
        // Opening the form first, as the verification page does, is what leaves the _Verifying
        // record that the checks below expect.
        Records.Kra("V4A", "F");
        Records.Docs("V4A", "F", 1, 2, 3);
        Browser.Open("V4A", "F");
        var (browser, _) = List("SingleVerification");
        // "T" in cpAfterVerify marks a verification that went through; the record files land in
        // KRALog/KRADoc and the documents in both src/Documents and KRALog/Documents.
        Assert.Equal("T", browser.Callback("GvVerified", "SingleFormVerify~V4A~COM0001~I").Cp["cpAfterVerify"]);
        Assert.True(File.Exists(Log("KRADoc/KRA_V4A_COM0001_F_Verifying")));
        Assert.True(File.Exists(Log("KRADoc/KRADocRecords_V4A_COM0001_F")));
        Assert.True(File.Exists(Log("Documents/V4AF/doc2.pdf")));
        Assert.True(File.Exists(Path.Combine(Stack.Root, "src/Documents/V4AF/doc2.pdf")));
        Assert.False(File.Exists(Path.Combine(Records.Doc, "KRA_V4A_COM0001_F_Verifying")));

        // The documents went into tbl_master_document for the form number: a new record of that client brings them back.
        Records.Kra("V4B", "F", ("ClntID", "FV4A"));
        // Binding the other details for V4B writes document records of types 1, 2 and 3 and puts
        // the files back under KRADoc/V4AF.
        browser = Browser.Open("V4B", "F");
        browser.Callback("CbpOthrDtls", "BindForEditOthrDtls");
        Assert.Equal(new[] { "1", "2", "3" }, Records.Read("KRADocRecords_V4B_COM0001_F", "KRADocRecord").Select(d => (string)d.Element("doc_documentTypeId")!));
        Assert.True(File.Exists(Path.Combine(Records.Doc, "V4AF/doc1.pdf")));
        // A fresh browser binding again still answers "T" and leaves exactly three document
        // records.
        Assert.Equal("T", Browser.Open("V4B", "F").Callback("CbpOthrDtls", "BindForEditOthrDtls").Cp["cpBindForEditOthrDtls"]);
        Assert.Equal(3, Records.Read("KRADocRecords_V4B_COM0001_F", "KRADocRecord").Length);
    }

    [Theory]
    [InlineData("V4N", "0")]
    [InlineData("V4P", "1")]
    public void DoesNotVerifyARecordWhoseDocumentsAreNotVerifiedOrThatHasNoPartners(string appliNo, string partnerDocumentsVerified)
    {
        // No partner records are written; whether the contact person documents are "0" or "1", the
        // record stays in KRADoc and nothing reaches the log.
        Records.Kra(appliNo, "P", ("ClientType", "N"), ("IsDocVerifiedContactPerson", partnerDocumentsVerified));
        Browser.Open(appliNo, "P", "N");
        var (browser, _) = List("SingleVerification");
        browser.Callback("GvVerified", $"SingleFormVerify~{appliNo}~COM0001~N");
        Assert.True(File.Exists(Path.Combine(Records.Doc, $"KRA_{appliNo}_COM0001_P_Verifying")));
        Assert.False(File.Exists(Log($"KRADoc/KRA_{appliNo}_COM0001_P_Verifying")));
    }

    [Fact]
    public void VerifiesAMakerCheckerPairWithItsPartners()
    {
        // Both entries get the same client type, documents (type 5 being the contact person's) and
        // two partners, so the pair matches.
        foreach (string entry in new[] { "M", "C" })
        {
            Records.Kra("V5A", entry, ("ClientType", "N"));
            Records.Docs("V5A", entry, 1, 2, 3, 5);
            Records.Partners("V5A", entry, "Asha Rao", "Vikram Shah");
        }
        Browser.Open("V5A", "M", "N");
        Browser.Open("V5A", "C", "N");
        var (browser, _) = List("DoubleVerification");
        browser.Callback("GvVerified", "DoubleFormVerify~V5A~COM0001~N");
        foreach (string file in new[] { "KRA_V5A_COM0001_C_Verifying", "KRA_V5A_COM0001_M_Verifying", "KRAPartnerRecords_V5A_COM0001_C_Saved",
                     "KRAPartnerRecords_V5A_COM0001_M_Saved", "KRADocRecords_V5A_COM0001_C", "KRADocRecords_V5A_COM0001_M" })
            Assert.True(File.Exists(Log("KRADoc/" + file)), file);
        // The checker's contact person document is copied into src/Documents.
        Assert.True(File.Exists(Path.Combine(Stack.Root, "src/Documents/V5AC/doc5.pdf")));

        // The partners went into Master_KYCDetail under the record's form number: a new entry of that form loads them.
        Records.Kra("V5B", "F", ("ClientType", "N"), ("FormNo", "FV5A"));
        // The V5B record carries form number FV5A, so loading its partner grid finds the two
        // verified partners and writes them as V5B's saved partner records.
        Answer partners = Browser.Open("V5B", "F", "N").Callback("GvCHRecord", "BindForEditPartnerRecord");
        Assert.Contains("<td>Asha Rao</td><td>PQRST1234A</td><td>1 Lake Road</td><td>Kolkata</td><td>West Bengal</td><td>India</td>", partners.Html);
        Assert.Contains("Vikram Shah", partners.Html);
        Assert.Equal(2, Records.Read("KRAPartnerRecords_V5B_COM0001_F_Saved", "KRARecord").Length);
    }
}
