/*
 * Holds server-side state for a multi-section registration page. It declares typed references to
 * the page's standard and DevExpress controls, grouped by form area: common details, identity,
 * address, other details, the related-person grid and documents. It also declares string
 * properties that read and write named slots in the user's Session. Those Session slots last for
 * the whole session, so a value set on one request is read back on later requests, and by any
 * other page in the same session that uses the same key. _UserID is kept in ViewState instead, so
 * it travels only with this page's postbacks. P_CmnUpdt lives in a plain field and lasts for one
 * request.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using System.IO;
using DevExpress.Web.ASPxEditors;
using DevExpress.Web.ASPxGridView;
using DevExpress.Web.ASPxPopupControl;

public partial class KRA_Pages_RegistrationForm : System.Web.UI.Page
{
    /// <summary>
    /// ASP.NET binds each protected control field to the control in the page markup whose ID
    /// matches the field name exactly, and whose type must match the declared type. If a field or a
    /// markup ID is renamed without the other, the field stays null at run time, and the first
    /// member access on it throws NullReferenceException.
    /// </summary>
    protected DevExpress.Web.ASPxEditors.ASPxButton btnCont_PopUpEdit;
    protected DevExpress.Web.ASPxEditors.ASPxButton btnBack_PopUpEdit;
    protected System.Web.UI.WebControls.Panel Panel1;
    protected DevExpress.Web.ASPxPopupControl.PopupControlContentControl PopupControlContentControl2;
    protected DevExpress.Web.ASPxPopupControl.ASPxPopupControl PopUpEdit;
    /// <summary>
    /// Each HtmlGenericControl exposes a plain HTML element marked runat="server", so server code
    /// can set its Visible flag, attributes or inline style. There is one such container for each
    /// of the common, identity, address and other areas.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlGenericControl Div_Common_Show;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Div_Identity_Show;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Div_Address_Show;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Div_Other_Show;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtAppliNo;
    protected DevExpress.Web.ASPxEditors.ASPxDateEdit AppliDt;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtFormNo;
    /// <summary>
    /// The visible TextBox is declared next to a HiddenField with a matching name. The same pairing
    /// recurs for TxtOthr, TxtIPVby and TxtCHIPVby. The hidden value posts back with the form but
    /// is not shown to the user, so the two can hold different strings.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox TxtBranch;
    protected System.Web.UI.WebControls.HiddenField TxtBranch_hidden;
    /// <summary>
    /// These ten HiddenField controls, one per form area, keep a string in the rendered form and
    /// return it on the next postback. Both client script and server code can read and set them.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField hdnApplicantNameUpdateFlag;
    protected System.Web.UI.WebControls.HiddenField hdnPersonalEntityDetailsUpdateFlag;
    protected System.Web.UI.WebControls.HiddenField hdnAddressDetailsUpdateFlag;
    protected System.Web.UI.WebControls.HiddenField hdnContactDetailsUpdateFlag;
    protected System.Web.UI.WebControls.HiddenField hdnRemarksUpdateFlag;
    protected System.Web.UI.WebControls.HiddenField hdnKYCVerificationUpdateFlag;
    protected System.Web.UI.WebControls.HiddenField hdnIdentityDetailsUpdateFlag;
    protected System.Web.UI.WebControls.HiddenField hdnRelatedPersonDetailsFlag;
    protected System.Web.UI.WebControls.HiddenField hdnControllingPersonDetailsFlag;
    protected System.Web.UI.WebControls.HiddenField hdnImageDetailsUpdateFlag;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnSaveCmn;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnEditCmn;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnNextCmn;
    /// <summary>
    /// An ASPxCallbackPanel re-renders only its own contents during a DevExpress callback, without
    /// a full page postback. Controls outside the panel are not re-rendered in that callback, so
    /// server-side changes to them do not reach the browser until a later full postback or their
    /// own panel's callback.
    /// </summary>
    protected DevExpress.Web.ASPxCallbackPanel.ASPxCallbackPanel CbpComon;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtApplicantPrefix;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtApplicntName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtApplicntMidlName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtApplicntLstName;
    protected DevExpress.Web.ASPxEditors.ASPxDateEdit IncorpDt;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboIncorpPlc;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbCountryOfIncorporation;
    protected DevExpress.Web.ASPxEditors.ASPxDateEdit ComncmntDt;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmdIdentificationType;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbCountryresidenceTaxLaws;
    /// <summary>
    /// Standard RadioButton controls behave as one exclusive choice only when they share a
    /// GroupName set in the markup. On the server, each one still reports its own Checked state, so
    /// code must test both buttons of a pair.
    /// </summary>
    protected System.Web.UI.WebControls.RadioButton btnFather;
    protected System.Web.UI.WebControls.RadioButton btnSpouse;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtFthrName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtFatherPrefix;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtFatherFirstName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtFatherMiddleName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtFatherLastName;
    protected System.Web.UI.WebControls.RadioButton rdMale;
    protected System.Web.UI.WebControls.RadioButton rdFemale;
    protected System.Web.UI.WebControls.RadioButton rdSingl;
    protected System.Web.UI.WebControls.RadioButton rdMrd;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtMaidenNamePrefix;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtMaidenNameFirst;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtMaidenNameMiddle;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtMaidenNameLast;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtMotherNamePrefix;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtMotherFirstName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtMotherMiddleName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtMotherLastName;
    protected System.Web.UI.HtmlControls.HtmlGenericControl DvMother;
    protected DevExpress.Web.ASPxEditors.ASPxDateEdit dobDt;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtPlaceogBirth;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbCountryofBirth;
    /// <summary>
    /// These two are DevExpress ASPxRadioButton controls, unlike the standard RadioButton pairs
    /// elsewhere on the page. They are followed by a standard TextBox and its HiddenField partner.
    /// </summary>
    protected DevExpress.Web.ASPxEditors.ASPxRadioButton rdIndian;
    protected DevExpress.Web.ASPxEditors.ASPxRadioButton rdOthr;
    protected System.Web.UI.WebControls.TextBox TxtOthr;
    protected System.Web.UI.WebControls.HiddenField TxtOthr_Hidden;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboStatus;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtOthrStatus;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbAccHolderTypeFlag;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbAccHolderType;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox AccType;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboNRIStatusPrf;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtPan;
    protected DevExpress.Web.ASPxEditors.ASPxRadioButton rdPanxmptY;
    protected DevExpress.Web.ASPxEditors.ASPxRadioButton rdPanxmptN;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboPanExempt;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtTIN;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbTINCountry;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtRegNo;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtUIN;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbResidentialStatus;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbJurisdictionofresidence;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtResidentTIN;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboIdentityProof;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtOthrProof;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtIdentityNo;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnPrvIdntty;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnSaveIdntty;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnEditIdntty;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnNextIdntty;
    protected DevExpress.Web.ASPxCallbackPanel.ASPxCallbackPanel CbpIdntty;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbAddressType;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtAddress1;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtAddress2;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtAddress3;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtLocDist;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboCity;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtPin;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboState;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtStateOthr;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboCountry;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboCrpndsAdrs;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtOthrAdrsPrf;
    protected DevExpress.Web.ASPxEditors.ASPxDateEdit ValidDt;
    protected DevExpress.Web.ASPxEditors.ASPxCheckBox CbSame;
    /// <summary>
    /// Fields with a P suffix repeat the address set above one for one: type, three lines,
    /// district, city, PIN, state, other state, country, proof, other-proof text and validity date.
    /// Code that fills or reads one set needs the matching change in the other.
    /// </summary>
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbPaddressType;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtAddress1P;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtAddress2P;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtAddress3P;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtPAdddist;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboCityP;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtPinP;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboStateP;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtStateOthrP;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboCountryP;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboRegAdrs;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtOthrAdrsPrfP;
    protected DevExpress.Web.ASPxEditors.ASPxDateEdit ValidDtP;
    /// <summary>
    /// A third address set, prefixed JD, carrying the same kinds of fields. It has two address-type
    /// combo boxes, cmbJDAddressType and cmbJDAddType, which are separate controls with separate
    /// values.
    /// </summary>
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbJDAddressType;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbJDAddType;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtJDAddress1;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtJDAddress2;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtJDAddress3;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbJDCountry;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtJDDistrict;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbJDState;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbJDCity;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtJDPin;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox cmbJDCrpndsAdrs;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtJDOthrAdrsPrf;
    protected DevExpress.Web.ASPxEditors.ASPxDateEdit dateJDValidDt;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtTelOfc;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtTelRes;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtFaxNo;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtMobileNo;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtEmlID;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnAdrsPrevious;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnSaveAdrs;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnEditAdrs;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnAdrsNext;
    protected DevExpress.Web.ASPxCallbackPanel.ASPxCallbackPanel CbpAdrs;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboAnnualIncm;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtAmnt;
    protected DevExpress.Web.ASPxEditors.ASPxDateEdit IncmDt;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboOccupation;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtothrOccu;
    protected DevExpress.Web.ASPxEditors.ASPxMemo MemoOccu;
    /// <summary>
    /// rdPEP is a single ASPxRadioButtonList whose selected item carries the answer. The Y/N
    /// questions below instead use pairs of separate RadioButton controls, each checked on its own.
    /// </summary>
    protected DevExpress.Web.ASPxEditors.ASPxRadioButtonList rdPEP;
    protected System.Web.UI.WebControls.RadioButton rdYes;
    protected System.Web.UI.WebControls.RadioButton rdNo;
    protected System.Web.UI.WebControls.RadioButton rdForexY;
    protected System.Web.UI.WebControls.RadioButton rdForexN;
    protected System.Web.UI.WebControls.RadioButton rdGamingY;
    protected System.Web.UI.WebControls.RadioButton rdGamingN;
    protected System.Web.UI.WebControls.RadioButton rdMoneyLendingY;
    protected System.Web.UI.WebControls.RadioButton rdMoneyLendingN;
    protected DevExpress.Web.ASPxEditors.ASPxMemo MemoOthrInfo;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboIPVConType;
    /// <summary>
    /// The IPV-by entry has a TextBox, a HiddenField partner, and its own callback panel. That
    /// panel can refresh its contents without reloading the whole form.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox TxtIPVby;
    protected System.Web.UI.WebControls.HiddenField TxtIPVby_hidden;
    protected DevExpress.Web.ASPxCallbackPanel.ASPxCallbackPanel CbpIpvBy;
    protected DevExpress.Web.ASPxEditors.ASPxDateEdit IpvDt;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtRelBrokr;
    /// <summary>
    /// Controls prefixed RP or CH form the related-person block: name, father or spouse, mother,
    /// identifiers, address, contacts, PEP and IPV details. This block feeds BtnAddRecord and the
    /// GvCHRecord grid below.
    /// </summary>
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtRPPrefix;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtCHName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtRPMiddleName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtRPLastName;
    protected System.Web.UI.WebControls.RadioButton rbtnRPFather;
    protected System.Web.UI.WebControls.RadioButton rbtnRPSpouse;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtRPFatherPrefix;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtRPFatherFirstName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtRPFatherMiddleName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtRPFatherLastName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtRPMotherPrefix;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtRPMotherFirstName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtRPMotherMiddleName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox txtRPMotherLastName;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtCHUIN;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtCHPan;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtCHAddress1;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtCHAddress2;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtCHAddress3;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboCHCity;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtCHPin;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboCHState;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtStateCHOthr;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboCHCountry;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtCHTelOfc;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtCHTelRes;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtCHMobileNo;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtCHEmlID;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboRelWthapli;
    /// <summary>
    /// rdCHPep is an ASPxRadioButtonList, like rdPEP for the applicant, so its answer is read from
    /// the selected item rather than from a Checked flag.
    /// </summary>
    protected DevExpress.Web.ASPxEditors.ASPxRadioButtonList rdCHPep;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboCHIPVConType;
    protected System.Web.UI.WebControls.TextBox TxtCHIPVby;
    protected System.Web.UI.WebControls.HiddenField TxtCHIPVby_hidden;
    protected DevExpress.Web.ASPxCallbackPanel.ASPxCallbackPanel CbpCHIpvBy;
    protected DevExpress.Web.ASPxEditors.ASPxDateEdit CHIpvDt;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtRelWthBrokr;
    protected DevExpress.Web.ASPxEditors.ASPxCheckBox chkControllingPerson;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnAddRecord;
    /// <summary>
    /// An ASPxGridView that lists rows for the related-person block. Its rows come from whatever
    /// data source is bound to it, not from the input controls above.
    /// </summary>
    protected DevExpress.Web.ASPxGridView.ASPxGridView GvCHRecord;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboDocuments;
    protected DevExpress.Web.ASPxEditors.ASPxButton btnDocument;
    protected DevExpress.Web.ASPxEditors.ASPxComboBox ComboPrtnrDocuments;
    protected DevExpress.Web.ASPxEditors.ASPxButton btnAddDocumentPrtner;
    /// <summary>
    /// The document combo boxes and their add buttons sit beside the CbpImage callback panel.
    /// Anything refreshed through that callback must be inside the panel.
    /// </summary>
    protected DevExpress.Web.ASPxCallbackPanel.ASPxCallbackPanel CbpImage;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnSaveOthrDtl;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnEditOthrDtl;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnOthrDtlPrvs;
    protected DevExpress.Web.ASPxEditors.ASPxButton BtnHidn;
    protected DevExpress.Web.ASPxEditors.ASPxTextBox TxtClientID;
    protected DevExpress.Web.ASPxCallbackPanel.ASPxCallbackPanel CbpOthrDtls;
    /// <summary>
    /// A further callback panel, independent of the per-section panels above. It re-renders only
    /// the controls it contains.
    /// </summary>
    protected DevExpress.Web.ASPxCallbackPanel.ASPxCallbackPanel CbpCompare;
    protected DevExpress.Web.ASPxEditors.ASPxButton btnSave;
    /// <summary>
    /// ASP.NET allows only one server-side HtmlForm per page. Controls must sit inside it for their
    /// values to be posted back and restored.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// The field initializer runs each time the page object is constructed. Because ASP.NET builds
    /// a new page object for every request, each request gets its own instance, and nothing held in
    /// it survives between postbacks.
    /// </summary>
    GenericStoreProcedure oGenericStoreProcedure = new GenericStoreProcedure();

    /// <summary>
    /// Plain backing field with no Session or ViewState storage. A value set through P_CmnUpdt is
    /// lost when the request ends, and the property reads null again on the next postback until
    /// something sets it.
    /// </summary>
    private string CmnUpdt;
    public string P_CmnUpdt
    {
        get { return CmnUpdt; }
        set { CmnUpdt = value; }
    }

    /// <summary>
    /// Session key P_CompanyID. If a non-string object is stored under this key, the (string) cast
    /// in the getter throws InvalidCastException. Assigning null makes the getter return null
    /// again.
    /// </summary>
    public string CompanyID
    {
        get
        {
            if (Session["P_CompanyID"] != null)
                return (string)Session["P_CompanyID"];
            else
                return null;

        }
        set
        {
            Session["P_CompanyID"] = value;
        }
    }

    /// <summary>
    /// Session key P_ClntType. The value is shared with any page in the same session that reads or
    /// writes this key, so changing it here also changes what those pages see.
    /// </summary>
    public string ClntType
    {
        get
        {
            if (Session["P_ClntType"] != null)
                return (string)Session["P_ClntType"];
            else
                return null;

        }
        set
        {
            Session["P_ClntType"] = value;
        }
    }

    /// <summary>
    /// Session key P_EntryType. It uses the same null-when-absent, cast-otherwise read as
    /// CompanyID.
    /// </summary>
    public string EntryType
    {
        get
        {
            if (Session["P_EntryType"] != null)
                return (string)Session["P_EntryType"];
            else
                return null;

        }
        set
        {
            Session["P_EntryType"] = value;
        }
    }

    /// <summary>
    /// Session key P_Identitys. The key's spelling must stay exactly as written, because any other
    /// code using the same string relies on it to reach the same slot.
    /// </summary>
    public string Identitys
    {
        get
        {
            if (Session["P_Identitys"] != null)
                return (string)Session["P_Identitys"];
            else
                return null;

        }
        set
        {
            Session["P_Identitys"] = value;
        }
    }

    /// <summary>
    /// Session key P_Addresses. It is stored as a single string, so any structure inside it is set
    /// by whatever code writes it.
    /// </summary>
    public string Addresses
    {
        get
        {
            if (Session["P_Addresses"] != null)
                return (string)Session["P_Addresses"];
            else
                return null;

        }
        set
        {
            Session["P_Addresses"] = value;
        }
    }

    /// <summary>
    /// Session key P_OtherDetails. It persists across requests until overwritten or until the
    /// session ends.
    /// </summary>
    public string OtherDetails
    {
        get
        {
            if (Session["P_OtherDetails"] != null)
                return (string)Session["P_OtherDetails"];
            else
                return null;

        }
        set
        {
            Session["P_OtherDetails"] = value;
        }
    }

    /// <summary>
    /// Session key P_AppliNo. It is held as a string, and it is independent of the TxtAppliNo
    /// control: setting one does not update the other.
    /// </summary>
    public string AppliNo
    {
        get
        {
            if (Session["P_AppliNo"] != null)
                return (string)Session["P_AppliNo"];
            else
                return null;

        }
        set
        {
            Session["P_AppliNo"] = value;
        }
    }

    /// <summary>
    /// Session key KRA_XMLPATH. This key has no P_ prefix and differs from the property name, so to
    /// find other code sharing this value, search for the key string rather than the property.
    /// </summary>
    public string KraXMLPath
    {
        get
        {
            if (Session["KRA_XMLPATH"] != null)
                return (string)Session["KRA_XMLPATH"];
            else
                return null;

        }
        set
        {
            Session["KRA_XMLPATH"] = value;
        }
    }

    /// <summary>
    /// Session key Identity_Status. Like KraXMLPath, the key does not follow the P_ pattern or the
    /// property name.
    /// </summary>
    public string IdentityStatus
    {
        get
        {
            if (Session["Identity_Status"] != null)
                return (string)Session["Identity_Status"];
            else
                return null;

        }
        set
        {
            Session["Identity_Status"] = value;
        }
    }

    /// <summary>
    /// Kept in ViewState, so the value round-trips inside this page's hidden view-state field and
    /// is lost when the user navigates to another page. On a postback it reads null until view
    /// state has been restored, which happens after Init.
    /// </summary>
    public string _UserID
    {
        get
        {
            if (ViewState["_UserID"] != null)
                return (string)ViewState["_UserID"];
            else
                return null;

        }
        set
        {
            ViewState["_UserID"] = value;
        }
    }

    /// <summary>
    /// Session key _EntryProfileType. Despite sharing a leading underscore with _UserID, this
    /// property is Session-backed, so it outlives the page and is visible to other pages in the
    /// session.
    /// </summary>
    public string _EntryProfileType
    {
        get
        {
            if (Session["_EntryProfileType"] != null)
                return (string)Session["_EntryProfileType"];
            else
                return null;

        }
        set
        {
            Session["_EntryProfileType"] = value;
        }
    }

    /// <summary>
    /// Session key P_FormNo. It is separate from the TxtFormNo control, so copying between the two
    /// has to be done explicitly.
    /// </summary>
    public string FormNo
    {
        get
        {
            if (Session["P_FormNo"] != null)
                return (string)Session["P_FormNo"];
            else
                return null;

        }
        set
        {
            Session["P_FormNo"] = value;
        }
    }

    /// <summary>
    /// Session key P_FileMode. It uses the same read and write pattern as the other Session-backed
    /// properties.
    /// </summary>
    public string FileMode
    {
        get
        {
            if (Session["P_FileMode"] != null)
                return (string)Session["P_FileMode"];
            else
                return null;

        }
        set
        {
            Session["P_FileMode"] = value;
        }
    }

    /// <summary>
    /// Session key P_ClientSource. It is null until some request in the session assigns it.
    /// </summary>
    public string ClientSource
    {
        get
        {
            if (Session["P_ClientSource"] != null)
                return (string)Session["P_ClientSource"];
            else
                return null;

        }
        set
        {
            Session["P_ClientSource"] = value;
        }
    }

    /// <summary>
    /// Session key P_ExistingClient. It is stored as a string rather than a bool, so callers
    /// compare text, and the exact spelling and case of the stored value matter.
    /// </summary>
    public string ExistingClient
    {
        get
        {
            if (Session["P_ExistingClient"] != null)
                return (string)Session["P_ExistingClient"];
            else
                return null;

        }
        set
        {
            Session["P_ExistingClient"] = value;
        }
    }

    /// <summary>
    /// Session key P_CreateUser. It holds whatever string the writer supplies.
    /// </summary>
    public string CreateUser
    {
        get
        {
            if (Session["P_CreateUser"] != null)
                return (string)Session["P_CreateUser"];
            else
                return null;

        }
        set
        {
            Session["P_CreateUser"] = value;
        }
    }

    /// <summary>
    /// Session key P_CreateDateTime. It is stored as a string, not a DateTime, so its format is
    /// fixed by whoever writes it. Readers must parse with the same format and culture; for
    /// example, a day-first string such as 03/04 read month-first gives a different date.
    /// </summary>
    public string CreateDateTime
    {
        get
        {
            if (Session["P_CreateDateTime"] != null)
                return (string)Session["P_CreateDateTime"];
            else
                return null;

        }
        set
        {
            Session["P_CreateDateTime"] = value;
        }
    }
}
