// Stand-in for the back office's stored procedures KraVerification and Kra_Insert_AttachDoc, written from what the
// KRA pages send and read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace SqlServerStandIn;

public class Procedures(Database db)
{
    // The fields that the maker/checker comparison covers (those CompareDataFromXml reads).
    static readonly string[] Compared =
    {
        "FormNo", "ApplicatnNo", "ApplicatnDt", "BranchName", "FName", "MName", "LName", "FatherName", "Gender", "MrgStatus",
        "DOB", "DateOfInCorp", "PlaceOfInCorp", "Nationality", "Status", "SatusOthr", "PanExmpt", "PanNo", "UID", "CompnyRegNO",
        "CommencemntDt", "PanExmptPrf", "IdPrf", "IdPrfOthr", "Adrs1", "Adrs2", "Adrs3", "Pin", "Country", "State", "City",
        "OfcPhn", "ResPhn", "Mobile", "Fax", "EmailID", "AddressPrf", "OthrAddressPrf", "AddressPrfValidDt", "AdrsSame",
        "PAdrs1", "PAdrs2", "PAdrs3", "PPin", "PCountry", "PState", "PCity", "PAddressPrf", "POthrAddressPrf",
        "PAddressPrfValidDt", "GrsAnlIncm", "NetWrth", "NetWrthDt", "Occupation", "OccupationOthr", "OccupationDetails",
        "PEP", "OtherInfo", "ForexServces", "Gaming", "MoneyLending", "IPVDoneby", "IPVDt", "RelatnWthBrokr",
    };

    static readonly string[] ListColumns =
    {
        "ApplicatnNo", "CompanyID", "ClientType", "FormNo", "Name", "ApplicatnDt", "EntryProfileStatus", "MatchStatus",
        "IsDocVerified", "IsDocVerifiedContactPerson",
    };

    public List<Result> Call(string name, Dictionary<string, object?> args)
    {
        return name.ToLowerInvariant() switch
        {
            "kraverification" => KraVerification(args),
            "kra_insert_attachdoc" => InsertAttachDoc(args),
            _ => throw new SqlError("Could not find stored procedure '" + name + "'."),
        };
    }

    static string Arg(Dictionary<string, object?> args, string name) =>
        args.TryGetValue(name, out object? value) && value != null ? Database.Text(value) : "";

    static List<Dictionary<string, string>> Records(string xml, string node) =>
        xml.Trim() == "" ? new()
        : XDocument.Parse(xml).Root!.Elements(node)
            .Select(e => e.Elements().ToDictionary(c => c.Name.LocalName, c => c.Value)).ToList();

    static string Field(Dictionary<string, string> record, string name) => record.TryGetValue(name, out string? v) ? v : "";

    List<Result> KraVerification(Dictionary<string, object?> args)
    {
        string callFor = Arg(args, "CallFor"), callBy = Arg(args, "CallBy");
        List<Dictionary<string, string>> records = Records(Arg(args, "KraXML"), callFor == "PartnerRecord" ? "KRARecord" : "KRA");
        if (callFor == "Record" && (callBy == "SingleVerifyList" || callBy == "DoubleVerifyList"))
            return new() { VerifyList(records, args, callBy == "DoubleVerifyList") };
        if (callFor == "Record" && callBy == "DoubleVerifyDetail")
        {
            Result detail = new(Compared);
            if (records.Count == 2)
                detail.Rows.Add(Compared.Select(f => (object?)(Field(records[0], f) == Field(records[1], f) ? "Green" : "Red")).ToArray());
            return new() { detail };
        }
        if (callFor == "PartnerRecord" && callBy == "")
        {
            List<Dictionary<string, string>> maker = Records(Arg(args, "KraXMLMakerPartner"), "KRARecord");
            return One("Result", PartnerKeys(records).SequenceEqual(PartnerKeys(maker)) ? "Matched" : "UnMatched");
        }
        if (callFor == "Record" && callBy == "AddVerify_Main")
        {
            Dictionary<string, string> r = records[0];
            int id = db.Insert("Master_KYCMain", new()
            {
                ["KYCMain_DocNo"] = Field(r, "FormNo"), ["KYCMain_ApplicationNo"] = Field(r, "ApplicatnNo"),
                ["KYCMain_CompanyID"] = Field(r, "CompanyID"), ["KYCMain_ClientType"] = Field(r, "ClientType"),
                ["KYCMain_FirstName"] = Field(r, "FName"), ["KYCMain_MiddleName"] = Field(r, "MName"),
                ["KYCMain_LastName"] = Field(r, "LName"), ["KYCMain_PAN"] = Field(r, "PanNo"),
                ["KYCMain_VerifyUser"] = Field(r, "VerifyUser"), ["KYCMain_VerifyDate"] = DateTime.Now,
            });
            return One("RowID", id.ToString());
        }
        if (callFor == "PartnerRecord" && callBy == "AddVerify_Partner")
        {
            foreach (Dictionary<string, string> p in records)
                db.Insert("Master_KYCDetail", new()
                {
                    ["KYCDetail_MainID"] = Arg(args, "ParentPartnerID"), ["KYCDetail_Name"] = Field(p, "Name"),
                    ["KYCDetail_DinUid"] = Field(p, "DinUid"), ["KYCDetail_PAN"] = Field(p, "PAN"),
                    ["KYCDetail_Address1"] = Field(p, "Address1"), ["KYCDetail_Address2"] = Field(p, "Address2"),
                    ["KYCDetail_Address3"] = Field(p, "Address3"), ["KYCDetail_PIN"] = Field(p, "PIN"),
                    ["KYCDetail_Country"] = Field(p, "Country"), ["KYCDetail_State"] = Field(p, "State"),
                    ["KYCDetail_StateOther"] = Field(p, "StateOther"), ["KYCDetail_City"] = Field(p, "City"),
                    ["KYCDetail_OPhone"] = Field(p, "OPhone"), ["KYCDetail_RPhone"] = Field(p, "RPhone"),
                    ["KYCDetail_Mobile"] = Field(p, "Mobile"), ["KYCDetail_Email"] = Field(p, "Email"),
                    ["KYCDetail_Relationship"] = Field(p, "RelationshipApli"), ["KYCDetail_PeP"] = Field(p, "PeP"),
                    ["KYCDetail_IPVDone"] = Field(p, "IPVDoneBy") == "" ? "N" : "Y", ["KYCDetail_IPVDate"] = Field(p, "IPVDate"),
                    ["KYCDetail_IPVDoneBy"] = Field(p, "IPVDoneBy"), ["KYCDetail_IPVContactType"] = Field(p, "IPVContactType"),
                    ["KYCDetail_RelationWithBroker"] = Field(p, "RelationWithBroker"),
                });
            return One("Result", "Partner_Record_Verified");
        }
        return new() { new Result(ListColumns) };
    }

    // One row per application of the session's companies in the date range: single entries (F/P), or maker/checker
    // pairs (M/C) with their match status.
    static Result VerifyList(List<Dictionary<string, string>> records, Dictionary<string, object?> args, bool pairs)
    {
        HashSet<string> companies = Arg(args, "Company").Split(',').Select(c => c.Trim().Trim('\'')).ToHashSet(StringComparer.OrdinalIgnoreCase);
        DateTime from = ((DateTime)args["FromDate"]!).Date, to = ((DateTime)args["ToDate"]!).Date;
        string[] types = pairs ? new[] { "M", "C" } : new[] { "F", "P" };
        Result list = new(ListColumns);
        foreach (var application in records
                     .Where(r => companies.Contains(Field(r, "CompanyID")) && types.Contains(Field(r, "EntryProfileStatus")))
                     .Where(r => DateTime.TryParseExact(Field(r, "ApplicatnDt"), "MM-dd-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) && d >= from && d <= to)
                     .GroupBy(r => Field(r, "ApplicatnNo") + "_" + Field(r, "CompanyID")))
        {
            List<Dictionary<string, string>> entries = application.OrderBy(r => Field(r, "EntryProfileStatus") == "C" ? 0 : 1).ToList();
            Dictionary<string, string> shown = entries[0];
            string match = !pairs ? "Single"
                : entries.Count < 2 ? "Single"
                : Compared.All(f => Field(entries[0], f) == Field(entries[1], f)) ? "Matched" : "UnMatched";
            list.Rows.Add(ListColumns.Select(c => (object?)(c == "MatchStatus" ? match
                : c == "Name" ? string.Join(" ", new[] { "FName", "MName", "LName" }.Select(f => Field(shown, f)).Where(n => n != ""))
                : Field(shown, c))).ToArray());
        }
        return list;
    }

    static IEnumerable<string> PartnerKeys(List<Dictionary<string, string>> partners) =>
        partners.Select(p => string.Join("\u0001", p.Where(f => f.Key != "RowID").OrderBy(f => f.Key, StringComparer.Ordinal)
            .Select(f => f.Key + "=" + f.Value))).OrderBy(k => k, StringComparer.Ordinal);

    List<Result> InsertAttachDoc(Dictionary<string, object?> args)
    {
        foreach (Dictionary<string, string> doc in Records(Arg(args, "KraDocXML"), "KRADocRecord"))
            db.Insert("tbl_master_document", new()
            {
                ["doc_contactId"] = Arg(args, "ContactID"), ["doc_documentTypeId"] = Field(doc, "doc_documentTypeId"),
                ["doc_documentName"] = Field(doc, "doc_documentName"), ["doc_source"] = Field(doc, "doc_source"),
                ["doc_buildingId"] = Field(doc, "doc_buildingId"), ["doc_Floor"] = Field(doc, "doc_Floor"),
                ["doc_RoomNo"] = Field(doc, "doc_RoomNo"), ["doc_CellNo"] = Field(doc, "doc_CellNo"),
                ["doc_FileNo"] = Field(doc, "doc_FileNo"), ["CreateDate"] = DateTime.Now, ["CreateUser"] = args["VerifyUser"],
                ["doc_receivedate"] = Field(doc, "doc_receivedate"), ["doc_Note1"] = Field(doc, "doc_Note1"),
                ["doc_Note2"] = Field(doc, "doc_Note2"),
            });
        return One("Result", "Document_Verified");
    }

    // A result set of one row and one column.
    static List<Result> One(string column, string value)
    {
        Result result = new(column);
        result.Rows.Add(new object?[] { value });
        return new() { result };
    }
}
