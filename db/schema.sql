-- The bank's database as it stands on the PostgreSQL replacement.

create schema if not exists dbo;

create table PaySalDmdMast (
    PaySalDmdMastID varchar(40) not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID varchar(40) not null,
    EDt timestamp not null,
    PhID varchar(40) not null,
    MID varchar(40) not null,
    OID varchar(40),
    UN varchar(20) not null default '',
    UCID varchar(40),
    UC varchar(20) not null default '',
    AID varchar(40),
    AP varchar(20) not null default '',
    SecID varchar(40),
    TNo varchar(30) not null default '',
    PayOrgMastId varchar(40),
    Name varchar(40) not null default '',
    PMFieldType smallint not null default 0,
    PMFieldName varchar(40) not null default '',
    primary key (PaySalDmdMastID)
);

create table PaySalDmdDet (
    PaySalDmdDetID text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    PaySalDmdMastId text not null,
    PaySalDmdColId text,
    AcmastId text,
    AmountType smallint not null default 0,
    Amount numeric not null default 0,
    RcptAdjOrder smallint not null default 0,
    PrintOrder smallint not null default 0,
    DmdElementCode text not null default '',
    primary key (PaySalDmdDetID)
);

create table AcIntDet (
    AcIntDetId text not null,
    AcmastId text,
    Dt timestamp,
    IntSlabItemID text,
    IntRate numeric not null default 0,
    Remark text not null default '',
    Pt smallint not null default 0,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    Edt timestamp not null,
    LocId text not null,
    PhId text not null,
    Tno text not null default '',
    primary key (AcIntDetId)
);

create table Loan (
    LoanId varchar(40) not null,
    AcmastId varchar(40),
    R smallint not null default 0,
    T smallint not null default 0,
    BID varchar(40),
    SlNo integer not null default 0,
    LocId varchar(40) not null,
    EDT timestamp not null,
    PhId varchar(40) not null,
    LnTermType smallint not null default 0,
    SancDt timestamp,
    IsAgriCulture smallint not null default 0,
    LnPurpId varchar(40),
    LnPurpDesc varchar(50) not null default '',
    LnPriorityType smallint not null default 0,
    IntToPr smallint not null default 0,
    IntTrPrdType smallint not null default 0,
    IntwlPrd smallint not null default 0,
    IntwlPrdtype smallint not null default 0,
    IntToPrStartDt timestamp,
    Dt timestamp,
    IntRate numeric not null default 0,
    PintRate numeric not null default 0,
    SancAmt numeric not null default 0,
    IsMultiRepay smallint not null default 0,
    IntType smallint not null default 0,
    BmrNo varchar(20) not null default '',
    BmrDt timestamp,
    IsMultiDisp smallint not null default 0,
    AcHdIntRate numeric not null default 0,
    DiscriIntRate numeric not null default 0,
    DiscrReason varchar(250) not null default '',
    SecurityType smallint not null default 0,
    Tno varchar(30) not null default '',
    LoanType smallint not null default 0,
    TotBags smallint not null default 0,
    DPNno varchar(40) not null default '',
    IsJointAc smallint not null default 0,
    LnSourceId varchar(40),
    NpaLnCode varchar(5) not null default '',
    TotSecuAmt numeric not null default 0,
    RIntRate numeric not null default 0,
    TotSancAmt numeric not null default 0,
    NpaExAmt numeric not null default 0,
    NpaExRisId varchar(40),
    PayDmdInt numeric not null default 0,
    PayDmdPR numeric not null default 0,
    AcopMode smallint not null default 0,
    primary key (LoanId)
);

create table DrawCCLMast (
    DrawCCLMastID text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    MID text not null,
    UID text,
    UN text not null default '',
    UCID text,
    UC text not null default '',
    AID text,
    AP text not null default '',
    SecID text,
    TNo text not null default '',
    AcmastId text,
    Dt timestamp,
    FactAcmastId text,
    AcHeadId text,
    primary key (DrawCCLMastID)
);

create table DrawCCLDet (
    DrawCCLDetID text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    AcmastId text,
    FactAcmastId text,
    DrawCCLMastID text,
    Dt timestamp,
    EffectDt timestamp,
    SecurityType smallint not null default 0,
    Remark text not null default '',
    Amount numeric not null default 0,
    DrawRate numeric not null default 0,
    DrawLimit numeric not null default 0,
    LoanType smallint not null default 0,
    primary key (DrawCCLDetID)
);

create table LnInsuMast (
    LnInsuMastID text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    MID text not null,
    OID text,
    UN text not null default '',
    UCID text,
    UC text not null default '',
    AID text,
    AP text not null default '',
    SecID text,
    TNo text not null default '',
    Dt timestamp,
    AcmastId text not null,
    AcHeadId text not null,
    FactAcmastId text,
    PolicyNo text not null default '',
    InsValue numeric not null default 0,
    Amount numeric not null default 0,
    MatDt timestamp,
    RcptNo text not null default '',
    RcptDate timestamp,
    Remark text not null default '',
    ParentID text,
    primary key (LnInsuMastID)
);

create table PledgeGold (
    PledgeGoldId varchar(40) not null,
    AcmastId varchar(40) not null,
    GoldDesc varchar(500) not null default '',
    GrossWt numeric not null default 0,
    NetWt numeric not null default 0,
    Rate numeric not null default 0,
    Amount numeric not null default 0,
    R smallint not null default 0,
    T smallint not null default 0,
    BID varchar(40),
    SLNo integer not null default 0,
    LocId varchar(40) not null,
    EDT timestamp not null,
    PhId varchar(40) not null,
    Tno varchar(30) not null default '',
    GoldDescK varchar(1000) not null default '',
    Remark varchar(250) not null default '',
    PuritRate numeric not null default 0,
    PuritWt numeric not null default 0,
    TotNos integer not null default 0,
    primary key (PledgeGoldId)
);

create table pledgepl (
    PledgePLID varchar(40) not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID varchar(40) not null,
    EDt timestamp not null,
    PhID varchar(40) not null,
    MID varchar(40) not null,
    UID varchar(40),
    UN varchar(20) not null default '',
    UCID varchar(40),
    UC varchar(20) not null default '',
    AID varchar(40),
    AP varchar(20) not null default '',
    SecID varchar(40),
    TNo varchar(30) not null default '',
    ParentId varchar(40),
    BillMastid varchar(40),
    BillDetId varchar(40),
    StockBookId varchar(40),
    AcmastId varchar(40) not null,
    ItMastId varchar(40),
    Dt timestamp,
    TrackNo varchar(50) not null default '',
    VcTypeId varchar(40),
    VcTypeSubId varchar(40),
    PledgePLBaseId varchar(40) not null,
    RefType smallint not null default 0,
    FactAcmastId varchar(40),
    GodownNo varchar(40) not null default '',
    YadastuNo varchar(40) not null default '',
    ConsABillMID varchar(40),
    Amount numeric not null default 0,
    primary key (PledgePLID)
);

create table PledgeVL (
    PledgeVLId varchar(40) not null,
    AcmastId varchar(40) not null,
    VehicleNo varchar(40) not null default '',
    FaceValue numeric not null default 0,
    ChaseNo varchar(40) not null default '',
    EngineNo varchar(40) not null default '',
    R smallint not null default 0,
    T smallint not null default 0,
    SLNo integer not null default 0,
    LocId varchar(40) not null,
    EDT timestamp not null,
    PhId varchar(40) not null,
    BillNo varchar(40) not null default '',
    Amount numeric not null default 0,
    SalesTax numeric not null default 0,
    Remark varchar(100) not null default '',
    Tno varchar(30) not null default '',
    Model varchar(40) not null default '',
    VehicleName varchar(75) not null default '',
    MatDt timestamp,
    MID varchar(40) not null default '',
    OID varchar(40),
    UN varchar(20) not null default '',
    UCID varchar(40),
    UC varchar(20) not null default '',
    AID varchar(40),
    AP varchar(20) not null default '',
    SecID varchar(40),
    Dt timestamp,
    Factacmastid varchar(40),
    AcHeadId varchar(40),
    ParentID varchar(40),
    RcptNo text not null default '',
    primary key (PledgeVLId)
);

create table PledgeLand (
    PledgeLandID varchar(40) not null,
    AcmastId varchar(40) not null,
    R smallint not null default 0,
    T smallint not null default 0,
    BID varchar(40),
    SLNo integer not null default 0,
    LocId varchar(40) not null,
    EDT timestamp not null,
    PhId varchar(40) not null,
    SarveNo varchar(40) not null default '',
    Theerve varchar(40) not null default '',
    Remark varchar(500) not null default '',
    Extent varchar(40) not null default '',
    LandTypeId varchar(40),
    VillageId varchar(40),
    LndOwner varchar(40) not null default '',
    Tno varchar(30) not null default '',
    PartyLandId varchar(40),
    Amount numeric not null default 0,
    East numeric not null default 0,
    West numeric not null default 0,
    North numeric not null default 0,
    South numeric not null default 0,
    HouseNO varchar(40) not null default '',
    LandAmount numeric not null default 0,
    BldgAmount numeric not null default 0,
    primary key (PledgeLandID)
);

create table PledgeSalary (
    PledgeSalaryID text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    SecID text,
    AcmastId text,
    Remark text not null default '',
    PaySalDmdMastID text,
    primary key (PledgeSalaryID)
);

create table PledgeCrop (
    PledgeCropID text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    AcmastId text not null,
    CropId text,
    Acre text not null default '',
    Cent text not null default '',
    SarveNo text not null default '',
    Amount numeric not null default 0,
    Remark text not null default '',
    LnUsedMastID text,
    primary key (PledgeCropID)
);

create table IntTran (
    IntTranId text not null,
    FactAcmastId text,
    AcParentId text,
    AcmastId text,
    IntAmendId text,
    WefDt timestamp,
    IntRate numeric not null default 0,
    R smallint not null default 0,
    T smallint not null default 0,
    BID text,
    SLNO integer not null default 0,
    LocId text not null,
    EDT timestamp not null,
    PhId text not null,
    ElementID text,
    Tno text not null default '',
    InstAmt numeric not null default 0,
    InstPrd smallint not null default 0,
    InstPrdtype smallint not null default 0,
    primary key (IntTranId)
);

create table LimitCCLMast (
    LimitCCLMastID varchar(40) not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID varchar(40) not null,
    EDt timestamp not null,
    PhID varchar(40) not null,
    MID varchar(40) not null,
    UID varchar(40),
    UN varchar(20) not null default '',
    UCID varchar(40),
    UC varchar(20) not null default '',
    AID varchar(40),
    AP varchar(20) not null default '',
    SecID varchar(40),
    TNo varchar(30) not null default '',
    AcmastId varchar(40),
    Dt timestamp,
    RefNo varchar(40) not null default '',
    FactAcmastId varchar(40),
    AcHeadId varchar(40),
    flag smallint not null default 0,
    BillMastId varchar(40),
    VomastId varchar(40),
    primary key (LimitCCLMastID)
);

create table DispMast (
    DispMastID text not null,
    AcmastId text,
    FactAcmastId text,
    DispName text not null default '',
    Dt timestamp,
    FromDt timestamp,
    ToDt timestamp,
    Amount numeric not null default 0,
    IsManualFed smallint not null default 0,
    R smallint not null default 0,
    T smallint not null default 0,
    BID text,
    SlNo integer not null default 0,
    LocId text not null,
    EDT timestamp not null,
    PhId text not null,
    Tno text not null default '',
    LnAddsancMID text,
    primary key (DispMastID)
);

create table LimitCCLDet (
    LimitCCLDetID varchar(40) not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID varchar(40) not null,
    EDt timestamp not null,
    PhID varchar(40) not null,
    TNo varchar(30) not null default '',
    LimitCCLMastID varchar(40),
    AcmastId varchar(40),
    FactAcmastId varchar(40),
    Dt timestamp,
    EffectDt timestamp,
    DueDt timestamp,
    Amount numeric not null default 0,
    RenwalType smallint not null default 0,
    Remark varchar(500) not null default '',
    IntwlPrd smallint not null default 0,
    IntwlPrdtype smallint not null default 0,
    flag smallint not null default 0,
    BillMastId varchar(40),
    VomastId varchar(40),
    primary key (LimitCCLDetID)
);

create table PledgePlDet (
    PledgePLDetID text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    PledgePLId text,
    AcmastId text not null,
    BillMastId text,
    BillDetId text,
    Dt timestamp,
    Dr numeric not null default 0,
    Cr numeric not null default 0,
    ItMastId text,
    Rate numeric not null default 0,
    RatePer text not null default '',
    Qty numeric not null default 0,
    Amount numeric not null default 0,
    PurchQty numeric not null default 0,
    SalesQty numeric not null default 0,
    RefType smallint not null default 0,
    RackId text,
    PledgePLbaseId text not null,
    UnitId text,
    VcTypeId text,
    VcTypeSubId text,
    SecurityOutID text,
    FactAcmastId text,
    primary key (PledgePLDetID)
);

create table RPayMast (
    RPayMastID varchar(40) not null,
    AcmastId varchar(40) not null,
    RpayType smallint not null default 0,
    RPayAmt numeric not null default 0,
    FirstDt timestamp,
    FirstAmt numeric not null default 0,
    IntwlPrd smallint not null default 0,
    IntwlPrdtype smallint not null default 0,
    IntwlAmt numeric not null default 0,
    R smallint not null default 0,
    T smallint not null default 0,
    BID varchar(40),
    SLNo integer not null default 0,
    LocId varchar(40) not null,
    EDT timestamp not null,
    PhId varchar(40) not null,
    IntRate numeric not null default 0,
    EmiAmt numeric not null default 0,
    NoOfInstment integer not null default 0,
    CalcEmiAmt numeric not null default 0,
    AcParentId varchar(40) not null,
    FactAcmastId varchar(40),
    TNO varchar(30) not null default '',
    UID varchar(40),
    UCID varchar(40),
    UN varchar(20) not null default '',
    UC varchar(20) not null default '',
    AP varchar(20) not null default '',
    AID varchar(40),
    Mid varchar(40) not null,
    SecID varchar(40),
    EndDt timestamp,
    IntFromDt timestamp,
    IntToDt timestamp,
    IntAmount numeric not null default 0,
    IsReShedule smallint not null default 0,
    Dt timestamp,
    IsReSheduleEOM smallint not null default 0,
    LnAddsancMId varchar(40),
    RHLPrdM smallint not null default 0,
    OID varchar(40),
    IsRenewal smallint not null default 0,
    RHLPrdD smallint not null default 0,
    primary key (RPayMastID)
);

create table RPayDet (
    RPayDetID varchar(40) not null,
    RPayMastId varchar(40),
    AcmastId varchar(40) not null,
    Dt timestamp,
    Amount numeric not null default 0,
    R smallint not null default 0,
    T smallint not null default 0,
    BID varchar(40),
    SLNo integer not null default 0,
    LocId varchar(40) not null,
    EDT timestamp not null,
    PhId varchar(40) not null,
    EmiAmt numeric not null default 0,
    IntAmt numeric not null default 0,
    FactAcmastId varchar(40),
    Tno varchar(30) not null default '',
    FromDt timestamp,
    IsReShedule smallint not null default 0,
    LnAddsancMId varchar(40),
    PreviousDt timestamp,
    primary key (RPayDetID)
);

create table PledgeLN (
    PledgeLNID text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    AcmastId text not null,
    LnAcHeadId text,
    LnAcSubId text,
    Remark text not null default '',
    primary key (PledgeLNID)
);

create table IntAmend (
    IntAmendId text not null,
    dt timestamp,
    RefNo text not null default '',
    TNO text not null default '',
    SlNo integer not null default 0,
    LocId text not null,
    UID text,
    UCID text,
    R smallint not null default 0,
    T smallint not null default 0,
    BID text,
    UN text not null default '',
    UC text not null default '',
    AP text not null default '',
    AID text,
    EDT timestamp not null,
    SecId text,
    mid text not null,
    PhId text not null,
    AmendTypeId text,
    primary key (IntAmendId)
);

create table LnAddsancM (
    LnAddsancMID varchar(40) not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID varchar(40) not null,
    EDt timestamp not null,
    PhID varchar(40) not null,
    MID varchar(40) not null,
    OID varchar(40),
    UN varchar(20) not null default '',
    UCID varchar(40),
    UC varchar(20) not null default '',
    AID varchar(40),
    AP varchar(20) not null default '',
    SecID varchar(40),
    TNo varchar(30) not null default '',
    Dt timestamp,
    AcParentId varchar(40),
    AcmastId varchar(40),
    SancAmt numeric not null default 0,
    IntwlPrd smallint not null default 0,
    IntwlPrdtype smallint not null default 0,
    RpayDt timestamp,
    IsMultiRepay smallint not null default 0,
    primary key (LnAddsancMID)
);

create table LnUsedMast (
    LnUsedMastID text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    MID text not null,
    UID text,
    UN text not null default '',
    UCID text,
    UC text not null default '',
    AID text,
    AP text not null default '',
    SecID text,
    TNo text not null default '',
    Name text not null default '',
    LnUsedClassCode text not null default '',
    primary key (LnUsedMastID)
);

create table LnVerifyMast (
    LnVerifyMastID varchar(40) not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID varchar(40) not null,
    EDt timestamp not null,
    PhID varchar(40) not null,
    MID varchar(40) not null,
    UID varchar(40),
    UN varchar(20) not null default '',
    UCID varchar(40),
    UC varchar(20) not null default '',
    AID varchar(40),
    AP varchar(20) not null default '',
    SecID varchar(40),
    TNo varchar(30) not null default '',
    Dt timestamp,
    PartyMastId varchar(40),
    Remark varchar(100) not null default '',
    StatusDt timestamp,
    TotGWt numeric not null default 0,
    TotNWt numeric not null default 0,
    TotAmount numeric not null default 0,
    AcHeadId varchar(40) not null,
    TotPuritWt numeric not null default 0,
    primary key (LnVerifyMastID)
);

create table LnVerifyDet (
    LnVerifyDetID text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    LnVerifyMastID text not null,
    AcmastId text not null,
    IsVerified smallint not null default 0,
    PledgeGoldId text not null,
    AcHeadId text not null,
    primary key (LnVerifyDetID)
);

create table PayOrgMast (
    PayOrgMastID text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    MID text not null,
    UID text,
    UN text not null default '',
    UCID text,
    UC text not null default '',
    AID text,
    AP text not null default '',
    SecID text,
    TNo text not null default '',
    OrgClassCode text not null default '',
    PayOrgNo text not null default '',
    Pfix text not null default '',
    VcNo integer not null default 0,
    Sfix text not null default '',
    NomastId text,
    Name text not null default '',
    Add1 text not null default '',
    Add2 text not null default '',
    Add3 text not null default '',
    Post text not null default '',
    PinCode text not null default '',
    PinMastId text,
    VillageId text,
    AreaId text,
    Dt timestamp,
    PhoneCode text not null default '',
    PhoneNo text not null default '',
    Email text not null default '',
    CEName text not null default '',
    OrgTypeId text,
    DesignationId text,
    POfName text not null default '',
    PofAdd1 text not null default '',
    PofAdd2 text not null default '',
    PofAdd3 text not null default '',
    PofPost text not null default '',
    PofPinCode text not null default '',
    PofPinMastId text,
    PofAreaId text,
    PofVillageId text,
    PofPhoneCode text not null default '',
    PofPhoneNo text not null default '',
    HPayOrgMastID text,
    NoEntryType smallint not null default 0,
    PartyMastId text,
    NoLocId text,
    salute text not null default '',
    PofSalute text not null default '',
    PofEmail text not null default '',
    Pzero text not null default '',
    primary key (PayOrgMastID)
);

create table PayOrgMastK (
    PayOrgMastKID text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    Lang text not null default '',
    NameK text not null default '',
    Add1K text not null default '',
    Add2K text not null default '',
    Add3K text not null default '',
    PostK text not null default '',
    PofNameK text not null default '',
    PofAdd1K text not null default '',
    PofAdd2K text not null default '',
    PofAdd3K text not null default '',
    PofPostK text not null default '',
    PayOrgMastID text not null,
    PartyMastId text,
    SaluteK text not null default '',
    PofSaluteK text not null default '',
    primary key (PayOrgMastKID)
);

create table PayOrgExtra (
    PayOrgExtraID text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    WagedayType smallint not null default 0,
    WageDays smallint not null default 0,
    Remark text not null default '',
    PayOrgMastID text not null,
    primary key (PayOrgExtraID)
);

create table PayOrgEmp (
    PayOrgEmpID text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    PayOrgMastID text not null,
    PartyMastId text not null,
    EmpNo text not null default '',
    PayDeptId text,
    PaySubDeptId text,
    DesignationId text,
    PrintOrdName text not null default '',
    PrintOrder smallint not null default 0,
    MetalNo text not null default '',
    primary key (PayOrgEmpID)
);

create table Acmast (
    AcmastId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    MID text,
    OID text,
    UID text,
    UN text not null default '',
    UCID text,
    UC text not null default '',
    AID text,
    AP text not null default '',
    SecID text,
    TNo text not null default '',
    AcParentId text,
    Type smallint not null default 0,
    NomastId text,
    NoEntryType smallint not null default 0,
    Account text not null default '',
    Pfix text not null default '',
    Pzero text not null default '',
    Vcno integer not null default 0,
    Sfix text not null default '',
    Salute text not null default '',
    Name text not null default '',
    Prelation text not null default '',
    Pname text not null default '',
    PartyMastId text,
    AcOpenDt timestamp,
    IsClosed smallint not null default 0,
    BillMastId text,
    BalSheet smallint not null default 0,
    HasSubAc smallint not null default 0,
    LinkSub smallint not null default 0,
    Inveffect smallint not null default 0,
    isFromCenter smallint not null default 0,
    Extcode text,
    EccNo text,
    primary key (AcmastId)
);

create table AcExtra (
    AcExtraId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    AcMastId text,
    IgnorePayD smallint not null default 0,
    AcSubBaseId text,
    InstAmt numeric not null default 0,
    primary key (AcExtraId)
);

create table AcmastK (
    AcmastKId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    AcMastId text,
    Lang text not null default '',
    SaluteK text not null default '',
    NameK text not null default '',
    PnameK text not null default '',
    primary key (AcmastKId)
);

create table AcMem (
    AcMemId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    AcmastId text,
    PartyMastId text,
    DesignationId text,
    ShareRate numeric not null default 0,
    primary key (AcMemId)
);

create table LogMast (
    LogMastId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    MID text,
    OID text,
    UID text,
    UN text not null default '',
    UCID text,
    UC text not null default '',
    AID text,
    AP text not null default '',
    SecID text,
    TNo text not null default '',
    TableName text not null default '',
    RefId text,
    EntryType smallint not null default 0,
    LogDesc text not null default '',
    primary key (LogMastId)
);

create table AcNote (
    AcNoteId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    AcMastId text,
    Note text not null default '',
    primary key (AcNoteId)
);

create table Nominee (
    NomineeId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    AcmastId text,
    PartymastId text,
    Name text not null default '',
    RelationId text,
    Add1 text not null default '',
    BirthDt timestamp,
    GuarName text not null default '',
    GuarAdd1 text not null default '',
    Minor smallint not null default 0,
    primary key (NomineeId)
);

create table DispTrack (
    DispTrackId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text,
    EDt timestamp,
    PhID text,
    TNo text not null default '',
    DispMastId text,
    AcmastId text,
    FactAcmastId text,
    BillMastId text,
    VoMastId text,
    LnAddsancMID text,
    Dt timestamp,
    Amount numeric not null default 0,
    FulfillAmount numeric not null default 0,
    primary key (DispTrackId)
);

create table PledgeDP (
    PledgeDPId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    AcmastId text,
    DpAcHeadId text,
    DpAcSubId text,
    InAcHeadId text,
    InAcSubId text,
    OutPledgeId text,
    FactOutPledgeId text,
    RenvAcmastId text,
    ReleaseDt timestamp,
    SecurityOutId text,
    Remark text not null default '',
    primary key (PledgeDPId)
);

create table Surity (
    SurityId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    AcmastId text,
    PartyMastId text,
    AcHeadId text,
    AcSubId text,
    SurOrder smallint not null default 0,
    primary key (SurityId)
);

create table PledgeOthr (
    PledgeOthrId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    AcmastId text,
    PledgeType smallint not null default 0,
    DocNo text not null default '',
    PledgeDesc text not null default '',
    FaceValue numeric not null default 0,
    SurndrValue numeric not null default 0,
    MatDt timestamp,
    MatAmt numeric not null default 0,
    Remark text not null default '',
    primary key (PledgeOthrId)
);

create table BillMast (
    BillMastId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    MID text,
    OID text,
    UID text,
    UN text not null default '',
    UCID text,
    UC text not null default '',
    AID text,
    AP text not null default '',
    SecID text,
    TNo text not null default '',
    NoMastId text,
    NoEntryType smallint not null default 0,
    VcTypeId text,
    VcTypeSubId text,
    VoFormType smallint not null default 0,
    BillNo text not null default '',
    Pfix text not null default '',
    Pzero text not null default '',
    Vcno integer not null default 0,
    Sfix text not null default '',
    Dt timestamp,
    AcHeadId text,
    AcSubId text,
    TotDr numeric not null default 0,
    TotCr numeric not null default 0,
    primary key (BillMastId)
);

create table VoMast (
    VoMastId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    BillMastId text,
    AcMastId text,
    AcHeadId text,
    AcSubId text,
    VoTrTypeId text,
    VoTrTypeSubId text,
    ElementId text,
    Amount numeric not null default 0,
    DrCrType smallint not null default 0,
    Dt timestamp,
    UptoIntDt timestamp,
    AcSubBal numeric not null default 0,
    Remark text not null default '',
    primary key (VoMastId)
);

create table BillExtra (
    BillExtraId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    BillMastId text,
    primary key (BillExtraId)
);

create table BillOp (
    BillOpId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    BillMastId text,
    AcmastId text,
    AcSubId text,
    Amount numeric not null default 0,
    DrCrType smallint not null default 0,
    IssueAmt numeric not null default 0,
    IssueBalAmt numeric not null default 0,
    IssueDt timestamp,
    UptoIntDt timestamp,
    LastTranDt timestamp,
    IntAmt numeric not null default 0,
    PIntAmt numeric not null default 0,
    RIntAmt numeric not null default 0,
    OdAmt numeric not null default 0,
    IntActuAmt numeric not null default 0,
    PintActuAmt numeric not null default 0,
    EmiRunBal numeric not null default 0,
    primary key (BillOpId)
);

create table VoLoanDet (
    VoLoanDetId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    BillMastId text,
    VoucherID text,
    VoMastId text,
    AcMastID text,
    AcHeadID text,
    AcSubID text,
    ElementID text,
    SecID text,
    IsManualFed smallint not null default 0,
    EffectDt timestamp,
    TillDt timestamp,
    TotIssue numeric not null default 0,
    TotDmd numeric not null default 0,
    Amount numeric not null default 0,
    Dr numeric not null default 0,
    Cr numeric not null default 0,
    Issuetype smallint not null default 0,
    IsFinalIssue smallint not null default 0,
    IsOpBal smallint not null default 0,
    Ismemo smallint not null default 0,
    TrIntPrince smallint not null default 0,
    ActionCode text,
    Remark text not null default '',
    primary key (VoLoanDetId)
);

create table Voucher (
    VoucherId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    BillMastId text,
    VoMastId text,
    Dt timestamp,
    VcTypeId text,
    VcTypeSubId text,
    VoTrTypeId text,
    AcMastId text,
    AcHeadId text,
    AcSubId text,
    Dr numeric not null default 0,
    Cr numeric not null default 0,
    PrefixId text,
    DescAcMastId text,
    DescAcSubId text,
    SecID text,
    Remark text not null default '',
    CqLeafNo text not null default '',
    primary key (VoucherId)
);

create table VoLnUsedDet (
    VoLnUsedDetId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    TNo text not null default '',
    BillMastId text,
    VoMastId text,
    AcmastId text,
    AcSubId text,
    Dt timestamp,
    LnUsedMastID text,
    LnToolMastID text,
    LnSourceId text,
    Dr numeric not null default 0,
    Cr numeric not null default 0,
    primary key (VoLnUsedDetId)
);

-- Tables and views that no DataSet layout holds, read by the jobs.

create table LnToolMast (
    LnToolMastID varchar(40) not null primary key,
    LnToolName varchar(100) not null default '',
    LnUsedClassCode varchar(40),
    R smallint not null default 0,
    T smallint not null default 0
);

create view DispTrackView as
select t.DispTrackId, t.DispMastId, t.AcmastId, t.FactAcmastId, m.DispName, m.SlNo, m.Dt,
       t.Amount, t.FulfillAmount, t.R, t.T
from DispTrack t join DispMast m on m.DispMastID = t.DispMastId
where t.R = 0 and m.R = 0;

-- The shared masters read by the maker's classes: number series, general master, locations,
-- places, finger impressions, units and items.

-- The number master: one row a series. A series of accounts belongs to an account head at a
-- location and section (BusinessRules.Account.getNomastid); the series of transactions (by voucher
-- subtype, AllMast.NoMastId) and of pay organisations (#PAYORGMAST) leave them empty.
-- NoEntryType 0 automatic (NomastDB takes LastNo + 1), 1 manual (the entry's own Pfix/Vcno/Sfix).
-- A number reads Pfix + zeros padding the running number to NoWidth digits + number + Sfix.
create table Nomast (
    NomastId text not null,
    Name text not null default '',
    AcMastId text,
    LocID text,
    SecID text,
    NoEntryType smallint not null default 0,
    Pfix text not null default '',
    NoWidth smallint not null default 0,
    Sfix text not null default '',
    LastNo integer not null default 0,
    primary key (NomastId)
);

-- The general master: castes, relations, voucher subtypes, ... (ParentId: the group a row is in).
-- ActId is the code the programs test (#SC, #ST); NoMastId the number series of a voucher subtype.
create table AllMast (
    AllMastId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    ParentId text,
    Name text not null default '',
    NameK text not null default '',
    ActId text not null default '',
    NoMastId text,
    primary key (AllMastId)
);

-- The account a loan head (AcMastId) posts an element (#INT-NORMAL, #INT-PENAL, ...) to.
create table AcElement (
    AcElementId text not null,
    R smallint not null default 0,
    AcMastId text not null,
    ElementId text not null,
    ElementAcMastId text not null,
    primary key (AcElementId)
);

-- Locations and their sections (ParentId: a section's location), with the branch prefix.
create table LocSec (
    LocSecId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    ParentId text,
    BrName text not null default '',
    BrPfix text not null default '',
    PrintOrder integer not null default 0,
    BookBeginDt timestamp,
    primary key (LocSecId)
);

-- Places (villages, towns) and the taluk, district and state each lies in; a village is a place.
create table PlaceMast (
    PlaceMastId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    PlaceName text not null default '',
    PlaceNameK text not null default '',
    TalukId text,
    DistrictId text,
    StateId text,
    primary key (PlaceMastId)
);

create view Village as
    select PlaceMastId as VillageId, PlaceName, PlaceNameK, TalukId, DistrictId, StateId, R, T from PlaceMast;

-- The customers' finger impressions, one row a finger.
create table FingerMast (
    FingerMastId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    PartyMastId text not null,
    FingerNo smallint not null default 0,
    FingerImage bytea,
    primary key (FingerMastId)
);

-- Units of measure: a unit of type '#C1' converts to ConvQty of ConvUnitId.
create table Unit (
    UnitId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    Name text not null default '',
    UnitTypeId text,
    ConvUnitId text,
    ConvQty numeric not null default 1,
    primary key (UnitId)
);

-- The item master (Inventory.DS.ItMastItemDS / ItMastGroupDS): pledge-loan items are Type 6,
-- their groups Type 5; an item's ItParentId is its group.
create table ItMast (
    ItMastId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    LocID text not null,
    EDt timestamp not null,
    PhID text not null,
    Type smallint not null default 0,
    CitCode text not null default '',
    ItName text not null default '',
    ItAliasName text not null default '',
    ItParentId text,
    UnitId text,
    BasicUnitId text,
    ConvQty numeric not null default 1,
    RackId text,
    primary key (ItMastId)
);

create table ItUnit (
    ItUnitId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    ItMastId text not null,
    UnitId text,
    ConvQty numeric not null default 1,
    primary key (ItUnitId)
);

create table TradeItConfig (
    TradeItConfigId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    ItMastId text not null,
    primary key (TradeItConfigId)
);

-- The live pledge-loan item groups, and the live items with their group's name.
create view PLItemGrp as
    select * from ItMast where Type = 5 and R = 0;

create view PLItAll as
    select ItMast.*, Grp.ItName as PLItemGrpName
    from ItMast left join ItMast Grp on Grp.ItMastId = ItMast.ItParentId
    where ItMast.R = 0;

-- Settings, account heads, code lists, slabs, user locations and parties.

-- The settings of the whole bank, by id ("#CM530"): ConfigMast.getConfigN/S/DByID.
create table ConfigMast (
    ConfigMastId text not null,
    Name text not null default '',
    NumValue numeric not null default 0,
    StrValue text not null default '',
    ConfigDt timestamp,
    primary key (ConfigMastId)
);

-- The settings made per account head (AcmastId): one row a head, or one a date (ConfigDt) where
-- the setting is dated (#CM508). ConfigMast.getAcConfig*ByAcMastID, UserConfig.
create table UserConfig (
    UserConfigId text not null,
    R smallint not null default 0,
    ConfigMastId text not null,
    AcmastId text not null,
    NumValue numeric not null default 0,
    StrValue text not null default '',
    ConfigDt timestamp,
    primary key (UserConfigId)
);

-- The account heads (the chart), whose sub-accounts are the Acmast rows with AcParentId = AcMastId.
-- AcSuperId is the head's group (#ACMASLOANSASSET, #ACMASLOANSBORROWINGS, ...), AcActId its type
-- (#LTL, #LCCL, #LDL, ...); the flags and interest settings are copied to a new loan.
create table Account (
    AcMastId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    Account text not null default '',
    AccountK text not null default '',
    AcSuperId text,
    AcActId text,
    PrintOrder integer not null default 0,
    BalSheet smallint not null default 0,
    HasSubAc smallint not null default 0,
    LinkSub smallint not null default 0,
    Inveffect smallint not null default 0,
    IntToPr smallint not null default 0,
    IntTrPrdType smallint not null default 0,
    IntwlPrd integer not null default 0,
    IntwlPrdtype smallint not null default 0,
    NpaLnCode text not null default '',
    PaySalDmdMastId text,
    primary key (AcMastId)
);

-- The code lists: a code (Type 2) of the list PLEntityId (#LOANSECURITY, #SALUTE, #LNLUC,
-- #CCLLOANSUBTYPE: the cash-credit loan types, #PRDSLSUBTYPE: the asset classes of the slabs).
create table PLCodeMast (
    PLCodeMastId text not null,
    PLEntityId text not null,
    Type smallint not null default 2,
    IntCode integer,
    StrCode text,
    PLCodeName text not null default '',
    PLCodeNameK text not null default '',
    primary key (PLCodeMastId)
);

-- The postal pin codes: the post office, its regional name, its district.
create table PinMast (
    PinMastId text not null,
    R smallint not null default 0,
    PinCode text not null default '',
    Post text not null default '',
    PostK text not null default '',
    DistrictId text,
    primary key (PinMastId)
);

-- The product slab sets: a set of a type (PrdSlabTypeId) in use from Dt, with the NPA period
-- (IntwlPrd in IntwlPrdtype units: 1 months, 2 days, else years).
create table PrdSlabTr (
    PrdSlabTrId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    Name text not null default '',
    PrdSlabTypeId text,
    Dt timestamp not null,
    IntwlPrd integer not null default 0,
    IntwlPrdtype smallint not null default 0,
    primary key (PrdSlabTrId)
);

-- The slabs of a set in SlNo order: each reaches up to UptoValue (an amount, or a period in
-- IntwlPrdtype units) and has its asset class (PrdSlSubType, an IntCode of #PRDSLSUBTYPE).
create table PrdSlabTrDet (
    PrdSlabTrDetId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    PrdSlabTrId text not null,
    SlNo integer not null default 0,
    Name text not null default '',
    PrdSlSubType integer not null default 0,
    UptoValue numeric not null default 0,
    IntwlPrdtype smallint not null default 0,
    Provision1 numeric not null default 0,
    Provision2 numeric not null default 0,
    PrintOrder integer not null default 0,
    primary key (PrdSlabTrDetId)
);

create view PrdSlabTrDetALL as
    select PrdSlabTrDet.*, PLCodeMast.PLCodeName as PrdSlSubTypeName
    from PrdSlabTrDet left join PLCodeMast on PLCodeMast.PLEntityId = '#PRDSLSUBTYPE'
        and PLCodeMast.Type = 2 and PLCodeMast.IntCode = PrdSlabTrDet.PrdSlSubType
    where PrdSlabTrDet.R = 0;

-- The locations (LocSec) each user may view.
create table UserViewLoc (
    UserId text not null,
    ViewLocId text not null,
    R smallint not null default 0,
    primary key (UserId, ViewLocId)
);

-- The customers, and their names in a regional language (Lang) in PartyMastK.
create table PartyMast (
    PartyMastId text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    PartyNo text not null default '',
    MemberNo text not null default '',
    Salute text not null default '',
    Name text not null default '',
    Prelation text not null default '',
    Pname text not null default '',
    DoorNo text not null default '',
    Add1 text not null default '',
    Add2 text not null default '',
    Add3 text not null default '',
    Post text not null default '',
    PinCode text not null default '',
    Sex text not null default '',
    BirthDt timestamp,
    MobileNo text not null default '',
    ResPhoneCode text not null default '',
    ResPhoneNo text not null default '',
    primary key (PartyMastId)
);

create table PartyMastK (
    PartyMastId text not null,
    Lang text not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SaluteK text not null default '',
    NameK text not null default '',
    PnameK text not null default '',
    DoorNoK text not null default '',
    Add1K text not null default '',
    Add2K text not null default '',
    Add3K text not null default '',
    PostK text not null default '',
    primary key (PartyMastId, Lang)
);

-- Insurance, verification, release, vehicle tax, opening balance, other charges (group D).
create table SecurityOut (
    SecurityOutID varchar(40) not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID varchar(40) not null,
    EDt timestamp not null,
    PhID varchar(40) not null,
    MID varchar(40) not null,
    UID varchar(40),
    UN varchar(20) not null default '',
    UCID varchar(40),
    UC varchar(20) not null default '',
    AID varchar(40),
    AP varchar(20) not null default '',
    SecID varchar(40),
    TNo varchar(30) not null default '',
    BillmastId varchar(40),
    AcmastId varchar(40) not null,
    AcHeadId varchar(40) not null,
    Dt timestamp not null,
    VomastId varchar(40),
    IsSecuirtyOut smallint not null default 0,
    BalQty numeric not null default 0,
    SecurityType varchar(5) not null default '',
    OID varchar(40),
    OutModeId varchar(40),
    Remark varchar(100) not null default '',
    primary key (SecurityOutID)
);

-- The loan-usage lines of the loans (VoLnUsedDet) with their item, tool and source names.
create view VoLnUsedTrackView as
select d.VoLnUsedDetId, d.VomastId, d.AcmastId, d.AcSubId, d.Dt, d.LnUsedMastID, d.LnToolMastID, d.LnSourceId,
       u.Name as LnUsedMastName, t.LnToolName, s.Name as LnSource, d.Dr, d.Cr
from VoLnUsedDet d
left join LnUsedMast u on u.LnUsedMastID = d.LnUsedMastID
left join LnToolMast t on t.LnToolMastID = d.LnToolMastID
left join AllMast s on s.AllMastId = d.LnSourceId
where d.R = 0 and d.T = 0;
