-- The tables that the KRA pages read, with the columns they name, and the reference rows the forms list.

CREATE TABLE tbl_master_city (city_id int NOT NULL PRIMARY KEY, city_name varchar(100));
INSERT INTO tbl_master_city (city_id, city_name) VALUES (1, 'Kolkata'), (2, 'Mumbai'), (3, 'New Delhi');

CREATE TABLE tbl_master_state (id int NOT NULL PRIMARY KEY, state varchar(100));
INSERT INTO tbl_master_state (id, state) VALUES (1, 'Maharashtra'), (2, 'West Bengal'), (3, 'Delhi');

CREATE TABLE tbl_master_country (cou_id int NOT NULL PRIMARY KEY, cou_country varchar(100));
INSERT INTO tbl_master_country (cou_id, cou_country) VALUES (1, 'India'), (2, 'Nepal'), (3, 'United Kingdom'), (4, 'United States');

CREATE TABLE Master_AccountHolderType (AccountTypeId int NOT NULL PRIMARY KEY, AccountTypeDescription varchar(200), AccountTypeTypeOfRecord int);
INSERT INTO Master_AccountHolderType (AccountTypeId, AccountTypeDescription, AccountTypeTypeOfRecord) VALUES
 (1, 'Not Applicable', 0), (2, 'US Citizen', 1), (3, 'US Resident', 1), (4, 'Tax Resident of Other Country', 2);

CREATE TABLE Master_KRAIdentification (IdentificationId int NOT NULL PRIMARY KEY, IdentificationCategory varchar(100));
INSERT INTO Master_KRAIdentification (IdentificationId, IdentificationCategory) VALUES (1, 'Passport'), (2, 'Election Id Card'), (3, 'PAN Card');

CREATE TABLE Master_AddressProof (AddressProof_ID int NOT NULL PRIMARY KEY, AddressProof_Description varchar(200),
 AddressProof_CVLID varchar(10), AddressProof_DotExID varchar(10), AddressProof_NDMLId varchar(10));
INSERT INTO Master_AddressProof (AddressProof_ID, AddressProof_Description, AddressProof_CVLID, AddressProof_DotExID, AddressProof_NDMLId) VALUES
 (1, 'Passport', '01', '01', '01'), (2, 'Ration Card', '03', NULL, NULL), (3, 'Bank Statement', NULL, NULL, NULL);

CREATE TABLE Master_PoliticalConnection (PoliticalConnection_ID int NOT NULL PRIMARY KEY, PoliticalConnection_Description varchar(100));
INSERT INTO Master_PoliticalConnection (PoliticalConnection_ID, PoliticalConnection_Description) VALUES
 (4, 'Not Applicable'), (5, 'Related to Politically Exposed Person'), (6, 'Politically Exposed Person');

CREATE TABLE tbl_master_contactType (cnt_prefix varchar(2) NOT NULL PRIMARY KEY, cnttpy_contactType varchar(100));
INSERT INTO tbl_master_contactType (cnt_prefix, cnttpy_contactType) VALUES
 ('EM', 'Employee'), ('SB', 'Sub Broker'), ('BO', 'Branch Office'), ('RA', 'Remisiors Branch'), ('CL', 'Customer/Client');

CREATE TABLE Master_PANExemptCategory (PANExemptCategory_id int NOT NULL PRIMARY KEY, PANExemptCategory_Description varchar(200),
 PanExemptCategory_CVLID varchar(10), PanExemptCategory_DotExID varchar(10), PanExemptCategory_NDMLId varchar(10));
INSERT INTO Master_PANExemptCategory (PANExemptCategory_id, PANExemptCategory_Description, PanExemptCategory_CVLID, PanExemptCategory_DotExID, PanExemptCategory_NDMLId) VALUES
 (1, 'Sikkim Resident', '01', NULL, NULL), (2, 'Central or State Government', '02', NULL, NULL);

CREATE TABLE Master_IdentityProof (IdentityProof_ID int NOT NULL PRIMARY KEY, IdentityProof_Description varchar(200),
 IdentityProof_CVLID varchar(10), IdentityProof_DotExID varchar(10), IdentityProof_NDMLId varchar(10));
INSERT INTO Master_IdentityProof (IdentityProof_ID, IdentityProof_Description, IdentityProof_CVLID, IdentityProof_DotExID, IdentityProof_NDMLId) VALUES
 (1, 'PAN Card', '01', NULL, NULL), (2, 'Passport', '02', NULL, NULL), (3, 'Voter Id', NULL, NULL, NULL);

CREATE TABLE Master_AnnualIncome (AnnualIncome_ID int NOT NULL PRIMARY KEY, AnnualIncome_Description varchar(200),
 AnnualIncome_CVLID varchar(10), AnnualIncome_DotExID varchar(10), AnnualIncome_NDMLId varchar(10));
INSERT INTO Master_AnnualIncome (AnnualIncome_ID, AnnualIncome_Description, AnnualIncome_CVLID, AnnualIncome_DotExID, AnnualIncome_NDMLId) VALUES
 (1, 'Below 1 Lac', '01', NULL, NULL), (2, '1-5 Lac', '02', NULL, NULL), (3, '5-10 Lac', '03', NULL, NULL);

CREATE TABLE tbl_master_profession (pro_id int NOT NULL PRIMARY KEY, pro_professionName varchar(100));
INSERT INTO tbl_master_profession (pro_id, pro_professionName) VALUES (1, 'Service'), (2, 'Business'), (3, 'Director'), (4, 'Partner');

CREATE TABLE Master_NRIStatusProof (NRIStatusProof_ID int NOT NULL PRIMARY KEY, NRIStatusProof_Description varchar(200));
INSERT INTO Master_NRIStatusProof (NRIStatusProof_ID, NRIStatusProof_Description) VALUES (1, 'Passport'), (2, 'PIO Card');

CREATE TABLE tbl_master_documentType (dty_id int NOT NULL PRIMARY KEY, dty_documentType varchar(100), dty_mandatory int, dty_applicableFor varchar(50));
INSERT INTO tbl_master_documentType (dty_id, dty_documentType, dty_mandatory, dty_applicableFor) VALUES
 (1, 'PAN Card', 1, 'Customer/Client'), (2, 'Address Proof', 1, 'Customer/Client'), (3, 'Photograph', 1, 'Customer/Client'),
 (4, 'Bank Statement', 0, 'Customer/Client'), (5, 'Partner PAN Card', 1, 'ContactPerson');

CREATE TABLE tbl_master_document (doc_id int IDENTITY(1,1) NOT NULL PRIMARY KEY, doc_contactId varchar(20), doc_documentTypeId int,
 doc_documentName varchar(200), doc_source varchar(500), doc_buildingId varchar(20), doc_Floor varchar(20), doc_RoomNo varchar(20),
 doc_CellNo varchar(20), doc_FileNo varchar(20), CreateDate datetime, CreateUser int, doc_receivedate datetime,
 doc_Note1 varchar(500), doc_Note2 varchar(500));

CREATE TABLE tbl_master_designation (deg_id int NOT NULL PRIMARY KEY, deg_designation varchar(100));
INSERT INTO tbl_master_designation (deg_id, deg_designation) VALUES (1, 'Manager'), (2, 'Executive');

CREATE TABLE tbl_master_contact (cnt_id int IDENTITY(1,1) NOT NULL PRIMARY KEY, cnt_internalId varchar(10), cnt_firstName varchar(100),
 cnt_middleName varchar(100), cnt_lastName varchar(100), cnt_contactType varchar(2), cnt_designation int);
INSERT INTO tbl_master_contact (cnt_internalId, cnt_firstName, cnt_middleName, cnt_lastName, cnt_contactType, cnt_designation) VALUES
 ('EMA0000001', 'Amit', NULL, 'Sen', 'EM', 1), ('EMA0000002', 'Ritu', 'K', 'Das', 'EM', 2),
 ('SBA0000001', 'Sunil', NULL, 'Roy', 'SB', 2), ('BOA0000001', 'Anita', NULL, 'Ghosh', 'BO', 1);

CREATE TABLE tbl_master_branch (branch_id int NOT NULL PRIMARY KEY, branch_description varchar(100));
INSERT INTO tbl_master_branch (branch_id, branch_description) VALUES (1, 'Kolkata Main'), (2, 'Kolkata Salt Lake'), (3, 'Mumbai Fort');

CREATE TABLE Master_KYCMain (KYCMain_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, KYCMain_DocNo varchar(16), KYCMain_ApplicationNo varchar(16),
 KYCMain_CompanyID varchar(10), KYCMain_ClientType varchar(1), KYCMain_FirstName varchar(100), KYCMain_MiddleName varchar(100),
 KYCMain_LastName varchar(100), KYCMain_PAN varchar(10), KYCMain_VerifyUser varchar(10), KYCMain_VerifyDate datetime);

CREATE TABLE Master_KYCDetail (KYCDetail_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, KYCDetail_MainID int, KYCDetail_Name varchar(100),
 KYCDetail_DinUid varchar(20), KYCDetail_PAN varchar(10), KYCDetail_Address1 varchar(100), KYCDetail_Address2 varchar(100),
 KYCDetail_Address3 varchar(100), KYCDetail_PIN varchar(10), KYCDetail_Country int, KYCDetail_State int, KYCDetail_StateOther varchar(50),
 KYCDetail_City int, KYCDetail_OPhone varchar(20), KYCDetail_RPhone varchar(20), KYCDetail_Mobile varchar(20), KYCDetail_Email varchar(100),
 KYCDetail_Relationship int, KYCDetail_PeP int, KYCDetail_IPVDone varchar(1), KYCDetail_IPVDate datetime, KYCDetail_IPVDoneBy varchar(10),
 KYCDetail_IPVContactType varchar(2), KYCDetail_RelationWithBroker varchar(100));
