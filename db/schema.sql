-- The bank's database as it stands on the PostgreSQL replacement.

create schema if not exists dbo;

-- Numbers every entry as it is posted (TNo): DataAccess.DataBase takes the next one for a row whose TNo is empty.
create sequence TNoSeq;

create table PaySalDmdMast (
    PaySalDmdMastID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    MID citext not null,
    OID citext,
    UN citext not null default '',
    UCID citext,
    UC citext not null default '',
    AID citext,
    AP citext not null default '',
    SecID citext,
    TNo citext not null default '',
    PayOrgMastId citext,
    Name citext not null default '',
    PMFieldType smallint not null default 0,
    PMFieldName citext not null default '',
    primary key (PaySalDmdMastID)
);

create table PaySalDmdDet (
    PaySalDmdDetID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    PaySalDmdMastId citext not null,
    PaySalDmdColId citext,
    AcmastId citext,
    AmountType smallint not null default 0,
    Amount numeric not null default 0,
    RcptAdjOrder smallint not null default 0,
    PrintOrder smallint not null default 0,
    DmdElementCode citext not null default '',
    primary key (PaySalDmdDetID)
);

create table AcIntDet (
    AcIntDetId citext not null,
    AcmastId citext,
    Dt timestamp,
    IntSlabItemID citext,
    IntRate numeric not null default 0,
    Remark citext not null default '',
    Pt smallint not null default 0,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    Edt timestamp not null,
    LocId citext not null,
    PhId citext not null,
    Tno citext not null default '',
    primary key (AcIntDetId)
);

create table Loan (
    LoanId citext not null,
    AcmastId citext,
    R smallint not null default 0,
    T smallint not null default 0,
    BID citext,
    SlNo integer not null default 0,
    LocId citext not null,
    EDT timestamp not null,
    PhId citext not null,
    LnTermType smallint not null default 0,
    SancDt timestamp,
    IsAgriCulture smallint not null default 0,
    LnPurpId citext,
    LnPurpDesc citext not null default '',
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
    BmrNo citext not null default '',
    BmrDt timestamp,
    IsMultiDisp smallint not null default 0,
    AcHdIntRate numeric not null default 0,
    DiscriIntRate numeric not null default 0,
    DiscrReason citext not null default '',
    SecurityType smallint not null default 0,
    Tno citext not null default '',
    LoanType smallint not null default 0,
    TotBags smallint not null default 0,
    DPNno citext not null default '',
    IsJointAc smallint not null default 0,
    LnSourceId citext,
    NpaLnCode citext not null default '',
    TotSecuAmt numeric not null default 0,
    RIntRate numeric not null default 0,
    TotSancAmt numeric not null default 0,
    NpaExAmt numeric not null default 0,
    NpaExRisId citext,
    PayDmdInt numeric not null default 0,
    PayDmdPR numeric not null default 0,
    AcopMode smallint not null default 0,
    primary key (LoanId)
);

create table DrawCCLMast (
    DrawCCLMastID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    MID citext not null,
    UID citext,
    UN citext not null default '',
    UCID citext,
    UC citext not null default '',
    AID citext,
    AP citext not null default '',
    SecID citext,
    TNo citext not null default '',
    AcmastId citext,
    Dt timestamp,
    FactAcmastId citext,
    AcHeadId citext,
    primary key (DrawCCLMastID)
);

create table DrawCCLDet (
    DrawCCLDetID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    AcmastId citext,
    FactAcmastId citext,
    DrawCCLMastID citext,
    Dt timestamp,
    EffectDt timestamp,
    SecurityType smallint not null default 0,
    Remark citext not null default '',
    Amount numeric not null default 0,
    DrawRate numeric not null default 0,
    DrawLimit numeric not null default 0,
    LoanType smallint not null default 0,
    primary key (DrawCCLDetID)
);

create table LnInsuMast (
    LnInsuMastID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    MID citext not null,
    OID citext,
    UN citext not null default '',
    UCID citext,
    UC citext not null default '',
    AID citext,
    AP citext not null default '',
    SecID citext,
    TNo citext not null default '',
    Dt timestamp,
    AcmastId citext not null,
    AcHeadId citext not null,
    FactAcmastId citext,
    PolicyNo citext not null default '',
    InsValue numeric not null default 0,
    Amount numeric not null default 0,
    MatDt timestamp,
    RcptNo citext not null default '',
    RcptDate timestamp,
    Remark citext not null default '',
    ParentID citext,
    primary key (LnInsuMastID)
);

create table PledgeGold (
    PledgeGoldId citext not null,
    AcmastId citext not null,
    GoldDesc citext not null default '',
    GrossWt numeric not null default 0,
    NetWt numeric not null default 0,
    Rate numeric not null default 0,
    Amount numeric not null default 0,
    R smallint not null default 0,
    T smallint not null default 0,
    BID citext,
    SLNo integer not null default 0,
    LocId citext not null,
    EDT timestamp not null,
    PhId citext not null,
    Tno citext not null default '',
    GoldDescK citext not null default '',
    Remark citext not null default '',
    PuritRate numeric not null default 0,
    PuritWt numeric not null default 0,
    TotNos integer not null default 0,
    primary key (PledgeGoldId)
);

create table pledgepl (
    PledgePLID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    MID citext not null,
    UID citext,
    UN citext not null default '',
    UCID citext,
    UC citext not null default '',
    AID citext,
    AP citext not null default '',
    SecID citext,
    TNo citext not null default '',
    ParentId citext,
    BillMastid citext,
    BillDetId citext,
    StockBookId citext,
    AcmastId citext not null,
    ItMastId citext,
    Dt timestamp,
    TrackNo citext not null default '',
    VcTypeId citext,
    VcTypeSubId citext,
    PledgePLBaseId citext not null,
    RefType smallint not null default 0,
    FactAcmastId citext,
    GodownNo citext not null default '',
    YadastuNo citext not null default '',
    ConsABillMID citext,
    Amount numeric not null default 0,
    primary key (PledgePLID)
);

create table PledgeVL (
    PledgeVLId citext not null,
    AcmastId citext not null,
    VehicleNo citext not null default '',
    FaceValue numeric not null default 0,
    ChaseNo citext not null default '',
    EngineNo citext not null default '',
    R smallint not null default 0,
    T smallint not null default 0,
    SLNo integer not null default 0,
    LocId citext not null,
    EDT timestamp not null,
    PhId citext not null,
    BillNo citext not null default '',
    Amount numeric not null default 0,
    SalesTax numeric not null default 0,
    Remark citext not null default '',
    Tno citext not null default '',
    Model citext not null default '',
    VehicleName citext not null default '',
    MatDt timestamp,
    MID citext not null default '',
    OID citext,
    UN citext not null default '',
    UCID citext,
    UC citext not null default '',
    AID citext,
    AP citext not null default '',
    SecID citext,
    Dt timestamp,
    Factacmastid citext,
    AcHeadId citext,
    ParentID citext,
    RcptNo citext not null default '',
    primary key (PledgeVLId)
);

create table PledgeLand (
    PledgeLandID citext not null,
    AcmastId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    BID citext,
    SLNo integer not null default 0,
    LocId citext not null,
    EDT timestamp not null,
    PhId citext not null,
    SarveNo citext not null default '',
    Theerve citext not null default '',
    Remark citext not null default '',
    Extent citext not null default '',
    LandTypeId citext,
    VillageId citext,
    LndOwner citext not null default '',
    Tno citext not null default '',
    PartyLandId citext,
    Amount numeric not null default 0,
    East numeric not null default 0,
    West numeric not null default 0,
    North numeric not null default 0,
    South numeric not null default 0,
    HouseNO citext not null default '',
    LandAmount numeric not null default 0,
    BldgAmount numeric not null default 0,
    primary key (PledgeLandID)
);

create table PledgeSalary (
    PledgeSalaryID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    SecID citext,
    AcmastId citext,
    Remark citext not null default '',
    PaySalDmdMastID citext,
    primary key (PledgeSalaryID)
);

create table PledgeCrop (
    PledgeCropID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    AcmastId citext not null,
    CropId citext,
    Acre citext not null default '',
    Cent citext not null default '',
    SarveNo citext not null default '',
    Amount numeric not null default 0,
    Remark citext not null default '',
    LnUsedMastID citext,
    primary key (PledgeCropID)
);

create table IntTran (
    IntTranId citext not null,
    FactAcmastId citext,
    AcParentId citext,
    AcmastId citext,
    IntAmendId citext,
    WefDt timestamp,
    IntRate numeric not null default 0,
    R smallint not null default 0,
    T smallint not null default 0,
    BID citext,
    SLNO integer not null default 0,
    LocId citext not null,
    EDT timestamp not null,
    PhId citext not null,
    ElementID citext,
    Tno citext not null default '',
    InstAmt numeric not null default 0,
    InstPrd smallint not null default 0,
    InstPrdtype smallint not null default 0,
    primary key (IntTranId)
);

create table LimitCCLMast (
    LimitCCLMastID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    MID citext not null,
    UID citext,
    UN citext not null default '',
    UCID citext,
    UC citext not null default '',
    AID citext,
    AP citext not null default '',
    SecID citext,
    TNo citext not null default '',
    AcmastId citext,
    Dt timestamp,
    RefNo citext not null default '',
    FactAcmastId citext,
    AcHeadId citext,
    flag smallint not null default 0,
    BillMastId citext,
    VomastId citext,
    primary key (LimitCCLMastID)
);

create table DispMast (
    DispMastID citext not null,
    AcmastId citext,
    FactAcmastId citext,
    DispName citext not null default '',
    Dt timestamp,
    FromDt timestamp,
    ToDt timestamp,
    Amount numeric not null default 0,
    IsManualFed smallint not null default 0,
    R smallint not null default 0,
    T smallint not null default 0,
    BID citext,
    SlNo integer not null default 0,
    LocId citext not null,
    EDT timestamp not null,
    PhId citext not null,
    Tno citext not null default '',
    LnAddsancMID citext,
    primary key (DispMastID)
);

create table LimitCCLDet (
    LimitCCLDetID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    LimitCCLMastID citext,
    AcmastId citext,
    FactAcmastId citext,
    Dt timestamp,
    EffectDt timestamp,
    DueDt timestamp,
    Amount numeric not null default 0,
    RenwalType smallint not null default 0,
    Remark citext not null default '',
    IntwlPrd smallint not null default 0,
    IntwlPrdtype smallint not null default 0,
    flag smallint not null default 0,
    BillMastId citext,
    VomastId citext,
    primary key (LimitCCLDetID)
);

create table PledgePlDet (
    PledgePLDetID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    PledgePLId citext,
    AcmastId citext not null,
    BillMastId citext,
    BillDetId citext,
    Dt timestamp,
    Dr numeric not null default 0,
    Cr numeric not null default 0,
    ItMastId citext,
    Rate numeric not null default 0,
    RatePer citext not null default '',
    Qty numeric not null default 0,
    Amount numeric not null default 0,
    PurchQty numeric not null default 0,
    SalesQty numeric not null default 0,
    RefType smallint not null default 0,
    RackId citext,
    PledgePLbaseId citext not null,
    UnitId citext,
    VcTypeId citext,
    VcTypeSubId citext,
    SecurityOutID citext,
    FactAcmastId citext,
    primary key (PledgePLDetID)
);

create table RPayMast (
    RPayMastID citext not null,
    AcmastId citext not null,
    RpayType smallint not null default 0,
    RPayAmt numeric not null default 0,
    FirstDt timestamp,
    FirstAmt numeric not null default 0,
    IntwlPrd smallint not null default 0,
    IntwlPrdtype smallint not null default 0,
    IntwlAmt numeric not null default 0,
    R smallint not null default 0,
    T smallint not null default 0,
    BID citext,
    SLNo integer not null default 0,
    LocId citext not null,
    EDT timestamp not null,
    PhId citext not null,
    IntRate numeric not null default 0,
    EmiAmt numeric not null default 0,
    NoOfInstment integer not null default 0,
    CalcEmiAmt numeric not null default 0,
    AcParentId citext not null,
    FactAcmastId citext,
    TNO citext not null default '',
    UID citext,
    UCID citext,
    UN citext not null default '',
    UC citext not null default '',
    AP citext not null default '',
    AID citext,
    Mid citext not null,
    SecID citext,
    EndDt timestamp,
    IntFromDt timestamp,
    IntToDt timestamp,
    IntAmount numeric not null default 0,
    IsReShedule smallint not null default 0,
    Dt timestamp,
    IsReSheduleEOM smallint not null default 0,
    LnAddsancMId citext,
    RHLPrdM smallint not null default 0,
    OID citext,
    IsRenewal smallint not null default 0,
    RHLPrdD smallint not null default 0,
    primary key (RPayMastID)
);

create table RPayDet (
    RPayDetID citext not null,
    RPayMastId citext,
    AcmastId citext not null,
    Dt timestamp,
    Amount numeric not null default 0,
    R smallint not null default 0,
    T smallint not null default 0,
    BID citext,
    SLNo integer not null default 0,
    LocId citext not null,
    EDT timestamp not null,
    PhId citext not null,
    EmiAmt numeric not null default 0,
    IntAmt numeric not null default 0,
    FactAcmastId citext,
    Tno citext not null default '',
    FromDt timestamp,
    IsReShedule smallint not null default 0,
    LnAddsancMId citext,
    PreviousDt timestamp,
    primary key (RPayDetID)
);

create table PledgeLN (
    PledgeLNID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    AcmastId citext not null,
    LnAcHeadId citext,
    LnAcSubId citext,
    Remark citext not null default '',
    primary key (PledgeLNID)
);

create table IntAmend (
    IntAmendId citext not null,
    dt timestamp,
    RefNo citext not null default '',
    TNO citext not null default '',
    SlNo integer not null default 0,
    LocId citext not null,
    UID citext,
    UCID citext,
    R smallint not null default 0,
    T smallint not null default 0,
    BID citext,
    UN citext not null default '',
    UC citext not null default '',
    AP citext not null default '',
    AID citext,
    EDT timestamp not null,
    SecId citext,
    mid citext not null,
    PhId citext not null,
    AmendTypeId citext,
    primary key (IntAmendId)
);

create table LnAddsancM (
    LnAddsancMID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    MID citext not null,
    OID citext,
    UN citext not null default '',
    UCID citext,
    UC citext not null default '',
    AID citext,
    AP citext not null default '',
    SecID citext,
    TNo citext not null default '',
    Dt timestamp,
    AcParentId citext,
    AcmastId citext,
    SancAmt numeric not null default 0,
    IntwlPrd smallint not null default 0,
    IntwlPrdtype smallint not null default 0,
    RpayDt timestamp,
    IsMultiRepay smallint not null default 0,
    primary key (LnAddsancMID)
);

create table LnUsedMast (
    LnUsedMastID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    MID citext not null,
    UID citext,
    UN citext not null default '',
    UCID citext,
    UC citext not null default '',
    AID citext,
    AP citext not null default '',
    SecID citext,
    TNo citext not null default '',
    Name citext not null default '',
    LnUsedClassCode citext not null default '',
    primary key (LnUsedMastID)
);

create table LnVerifyMast (
    LnVerifyMastID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    MID citext not null,
    UID citext,
    UN citext not null default '',
    UCID citext,
    UC citext not null default '',
    AID citext,
    AP citext not null default '',
    SecID citext,
    TNo citext not null default '',
    Dt timestamp,
    PartyMastId citext,
    Remark citext not null default '',
    StatusDt timestamp,
    TotGWt numeric not null default 0,
    TotNWt numeric not null default 0,
    TotAmount numeric not null default 0,
    AcHeadId citext not null,
    TotPuritWt numeric not null default 0,
    primary key (LnVerifyMastID)
);

create table LnVerifyDet (
    LnVerifyDetID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    LnVerifyMastID citext not null,
    AcmastId citext not null,
    IsVerified smallint not null default 0,
    PledgeGoldId citext not null,
    AcHeadId citext not null,
    primary key (LnVerifyDetID)
);

create table PayOrgMast (
    PayOrgMastID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    MID citext not null,
    UID citext,
    UN citext not null default '',
    UCID citext,
    UC citext not null default '',
    AID citext,
    AP citext not null default '',
    SecID citext,
    TNo citext not null default '',
    OrgClassCode citext not null default '',
    PayOrgNo citext not null default '',
    Pfix citext not null default '',
    VcNo integer not null default 0,
    Sfix citext not null default '',
    NomastId citext,
    Name citext not null default '',
    Add1 citext not null default '',
    Add2 citext not null default '',
    Add3 citext not null default '',
    Post citext not null default '',
    PinCode citext not null default '',
    PinMastId citext,
    VillageId citext,
    AreaId citext,
    Dt timestamp,
    PhoneCode citext not null default '',
    PhoneNo citext not null default '',
    Email citext not null default '',
    CEName citext not null default '',
    OrgTypeId citext,
    DesignationId citext,
    POfName citext not null default '',
    PofAdd1 citext not null default '',
    PofAdd2 citext not null default '',
    PofAdd3 citext not null default '',
    PofPost citext not null default '',
    PofPinCode citext not null default '',
    PofPinMastId citext,
    PofAreaId citext,
    PofVillageId citext,
    PofPhoneCode citext not null default '',
    PofPhoneNo citext not null default '',
    HPayOrgMastID citext,
    NoEntryType smallint not null default 0,
    PartyMastId citext,
    NoLocId citext,
    salute citext not null default '',
    PofSalute citext not null default '',
    PofEmail citext not null default '',
    Pzero citext not null default '',
    primary key (PayOrgMastID)
);

create table PayOrgMastK (
    PayOrgMastKID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    Lang citext not null default '',
    NameK citext not null default '',
    Add1K citext not null default '',
    Add2K citext not null default '',
    Add3K citext not null default '',
    PostK citext not null default '',
    PofNameK citext not null default '',
    PofAdd1K citext not null default '',
    PofAdd2K citext not null default '',
    PofAdd3K citext not null default '',
    PofPostK citext not null default '',
    PayOrgMastID citext not null,
    PartyMastId citext,
    SaluteK citext not null default '',
    PofSaluteK citext not null default '',
    primary key (PayOrgMastKID)
);

create table PayOrgExtra (
    PayOrgExtraID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    WagedayType smallint not null default 0,
    WageDays smallint not null default 0,
    Remark citext not null default '',
    PayOrgMastID citext not null,
    primary key (PayOrgExtraID)
);

create table PayOrgEmp (
    PayOrgEmpID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    PayOrgMastID citext not null,
    PartyMastId citext not null,
    EmpNo citext not null default '',
    PayDeptId citext,
    PaySubDeptId citext,
    DesignationId citext,
    PrintOrdName citext not null default '',
    PrintOrder smallint not null default 0,
    MetalNo citext not null default '',
    primary key (PayOrgEmpID)
);

create table Acmast (
    AcmastId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    MID citext,
    OID citext,
    UID citext,
    UN citext not null default '',
    UCID citext,
    UC citext not null default '',
    AID citext,
    AP citext not null default '',
    SecID citext,
    TNo citext not null default '',
    AcParentId citext,
    Type smallint not null default 0,
    NomastId citext,
    NoEntryType smallint not null default 0,
    Account citext not null default '',
    Pfix citext not null default '',
    Pzero citext not null default '',
    Vcno integer not null default 0,
    Sfix citext not null default '',
    Salute citext not null default '',
    Name citext not null default '',
    Prelation citext not null default '',
    Pname citext not null default '',
    PartyMastId citext,
    AcOpenDt timestamp,
    IsClosed smallint not null default 0,
    BillMastId citext,
    BalSheet smallint not null default 0,
    HasSubAc smallint not null default 0,
    LinkSub smallint not null default 0,
    Inveffect smallint not null default 0,
    isFromCenter smallint not null default 0,
    Extcode citext,
    EccNo citext,
    primary key (AcmastId)
);

create table AcExtra (
    AcExtraId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    AcMastId citext,
    IgnorePayD smallint not null default 0,
    AcSubBaseId citext,
    InstAmt numeric not null default 0,
    primary key (AcExtraId)
);

create table AcmastK (
    AcmastKId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    AcMastId citext,
    Lang citext not null default '',
    SaluteK citext not null default '',
    NameK citext not null default '',
    PnameK citext not null default '',
    primary key (AcmastKId)
);

create table AcMem (
    AcMemId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    AcmastId citext,
    PartyMastId citext,
    DesignationId citext,
    ShareRate numeric not null default 0,
    primary key (AcMemId)
);

create table LogMast (
    LogMastId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    MID citext,
    OID citext,
    UID citext,
    UN citext not null default '',
    UCID citext,
    UC citext not null default '',
    AID citext,
    AP citext not null default '',
    SecID citext,
    TNo citext not null default '',
    TableName citext not null default '',
    RefId citext,
    EntryType smallint not null default 0,
    LogDesc citext not null default '',
    primary key (LogMastId)
);

create table AcNote (
    AcNoteId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    AcMastId citext,
    Note citext not null default '',
    primary key (AcNoteId)
);

create table Nominee (
    NomineeId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    AcmastId citext,
    PartymastId citext,
    Name citext not null default '',
    RelationId citext,
    Add1 citext not null default '',
    BirthDt timestamp,
    GuarName citext not null default '',
    GuarAdd1 citext not null default '',
    Minor smallint not null default 0,
    primary key (NomineeId)
);

create table DispTrack (
    DispTrackId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    DispMastId citext,
    AcmastId citext,
    FactAcmastId citext,
    BillMastId citext,
    VoMastId citext,
    LnAddsancMID citext,
    Dt timestamp,
    Amount numeric not null default 0,
    FulfillAmount numeric not null default 0,
    primary key (DispTrackId)
);

create table PledgeDP (
    PledgeDPId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    AcmastId citext,
    DpAcHeadId citext,
    DpAcSubId citext,
    InAcHeadId citext,
    InAcSubId citext,
    OutPledgeId citext,
    FactOutPledgeId citext,
    RenvAcmastId citext,
    ReleaseDt timestamp,
    SecurityOutId citext,
    Remark citext not null default '',
    primary key (PledgeDPId)
);

create table Surity (
    SurityId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    AcmastId citext,
    PartyMastId citext,
    AcHeadId citext,
    AcSubId citext,
    SurOrder smallint not null default 0,
    primary key (SurityId)
);

create table PledgeOthr (
    PledgeOthrId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    AcmastId citext,
    PledgeType smallint not null default 0,
    DocNo citext not null default '',
    PledgeDesc citext not null default '',
    FaceValue numeric not null default 0,
    SurndrValue numeric not null default 0,
    MatDt timestamp,
    MatAmt numeric not null default 0,
    Remark citext not null default '',
    primary key (PledgeOthrId)
);

create table BillMast (
    BillMastId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    MID citext,
    OID citext,
    UID citext,
    UN citext not null default '',
    UCID citext,
    UC citext not null default '',
    AID citext,
    AP citext not null default '',
    SecID citext,
    TNo citext not null default '',
    NoMastId citext,
    NoEntryType smallint not null default 0,
    VcTypeId citext,
    VcTypeSubId citext,
    VoFormType smallint not null default 0,
    BillNo citext not null default '',
    Pfix citext not null default '',
    Pzero citext not null default '',
    Vcno integer not null default 0,
    Sfix citext not null default '',
    Dt timestamp,
    AcHeadId citext,
    AcSubId citext,
    TotDr numeric not null default 0,
    TotCr numeric not null default 0,
    primary key (BillMastId)
);

create table VoMast (
    VoMastId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    BillMastId citext,
    AcMastId citext,
    AcHeadId citext,
    AcSubId citext,
    VoTrTypeId citext,
    VoTrTypeSubId citext,
    ElementId citext,
    Amount numeric not null default 0,
    DrCrType smallint not null default 0,
    Dt timestamp,
    UptoIntDt timestamp,
    AcSubBal numeric not null default 0,
    Remark citext not null default '',
    primary key (VoMastId)
);

create table BillExtra (
    BillExtraId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    BillMastId citext,
    primary key (BillExtraId)
);

create table BillOp (
    BillOpId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    BillMastId citext,
    AcmastId citext,
    AcSubId citext,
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
    VoLoanDetId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    BillMastId citext,
    VoucherID citext,
    VoMastId citext,
    AcMastID citext,
    AcHeadID citext,
    AcSubID citext,
    ElementID citext,
    SecID citext,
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
    ActionCode citext,
    Remark citext not null default '',
    primary key (VoLoanDetId)
);

create table Voucher (
    VoucherId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    BillMastId citext,
    VoMastId citext,
    Dt timestamp,
    VcTypeId citext,
    VcTypeSubId citext,
    VoTrTypeId citext,
    AcMastId citext,
    AcHeadId citext,
    AcSubId citext,
    Dr numeric not null default 0,
    Cr numeric not null default 0,
    PrefixId citext,
    DescAcMastId citext,
    DescAcSubId citext,
    SecID citext,
    Remark citext not null default '',
    CqLeafNo citext not null default '',
    primary key (VoucherId)
);

create table VoLnUsedDet (
    VoLnUsedDetId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    TNo citext not null default '',
    BillMastId citext,
    VoMastId citext,
    AcmastId citext,
    AcSubId citext,
    Dt timestamp,
    LnUsedMastID citext,
    LnToolMastID citext,
    LnSourceId citext,
    Dr numeric not null default 0,
    Cr numeric not null default 0,
    primary key (VoLnUsedDetId)
);

-- Tables and views that no DataSet layout holds, read by the jobs.

create table LnToolMast (
    LnToolMastID citext not null primary key,
    LnToolName citext not null default '',
    LnUsedClassCode citext,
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
    NomastId citext not null,
    Name citext not null default '',
    AcMastId citext,
    LocID citext,
    SecID citext,
    NoEntryType smallint not null default 0,
    Pfix citext not null default '',
    NoWidth smallint not null default 0,
    Sfix citext not null default '',
    LastNo integer not null default 0,
    primary key (NomastId)
);

-- The general master: castes, relations, voucher subtypes, ... (ParentId: the group a row is in).
-- ActId is the code the programs test (#SC, #ST); NoMastId the number series of a voucher subtype.
create table AllMast (
    AllMastId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    ParentId citext,
    Name citext not null default '',
    NameK citext not null default '',
    ActId citext not null default '',
    NoMastId citext,
    primary key (AllMastId)
);

-- The account a loan head (AcMastId) posts an element (#INT-NORMAL, #INT-PENAL, ...) to.
create table AcElement (
    AcElementId citext not null,
    R smallint not null default 0,
    AcMastId citext not null,
    ElementId citext not null,
    ElementAcMastId citext not null,
    primary key (AcElementId)
);

-- Locations and their sections (ParentId: a section's location), with the branch prefix.
create table LocSec (
    LocSecId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    ParentId citext,
    BrName citext not null default '',
    BrPfix citext not null default '',
    PrintOrder integer not null default 0,
    BookBeginDt timestamp,
    primary key (LocSecId)
);

-- Places (villages, towns) and the taluk, district and state each lies in; a village is a place.
create table PlaceMast (
    PlaceMastId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    PlaceName citext not null default '',
    PlaceNameK citext not null default '',
    TalukId citext,
    DistrictId citext,
    StateId citext,
    primary key (PlaceMastId)
);

create view Village as
    select PlaceMastId as VillageId, PlaceName, PlaceNameK, TalukId, DistrictId, StateId, R, T from PlaceMast;

-- The customers' finger impressions, one row a finger.
create table FingerMast (
    FingerMastId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    PartyMastId citext not null,
    FingerNo smallint not null default 0,
    FingerImage bytea,
    primary key (FingerMastId)
);

-- Units of measure: a unit of type '#C1' converts to ConvQty of ConvUnitId.
create table Unit (
    UnitId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    Name citext not null default '',
    UnitTypeId citext,
    ConvUnitId citext,
    ConvQty numeric not null default 1,
    primary key (UnitId)
);

-- The item master (Inventory.DS.ItMastItemDS / ItMastGroupDS): pledge-loan items are Type 6,
-- their groups Type 5; an item's ItParentId is its group.
create table ItMast (
    ItMastId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    Type smallint not null default 0,
    CitCode citext not null default '',
    ItName citext not null default '',
    ItAliasName citext not null default '',
    ItParentId citext,
    UnitId citext,
    BasicUnitId citext,
    ConvQty numeric not null default 1,
    RackId citext,
    primary key (ItMastId)
);

create table ItUnit (
    ItUnitId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    ItMastId citext not null,
    UnitId citext,
    ConvQty numeric not null default 1,
    primary key (ItUnitId)
);

create table TradeItConfig (
    TradeItConfigId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    ItMastId citext not null,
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
    ConfigMastId citext not null,
    Name citext not null default '',
    NumValue numeric not null default 0,
    StrValue citext not null default '',
    ConfigDt timestamp,
    primary key (ConfigMastId)
);

-- The settings made per account head (AcmastId): one row a head, or one a date (ConfigDt) where
-- the setting is dated (#CM508). ConfigMast.getAcConfig*ByAcMastID, UserConfig.
create table UserConfig (
    UserConfigId citext not null,
    R smallint not null default 0,
    ConfigMastId citext not null,
    AcmastId citext not null,
    NumValue numeric not null default 0,
    StrValue citext not null default '',
    ConfigDt timestamp,
    primary key (UserConfigId)
);

-- The account heads (the chart), whose sub-accounts are the Acmast rows with AcParentId = AcMastId.
-- AcSuperId is the head's group (#ACMASLOANSASSET, #ACMASLOANSBORROWINGS, ...), AcActId its type
-- (#LTL, #LCCL, #LDL, ...); the flags and interest settings are copied to a new loan. DrCr 1: the
-- balances of the head's accounts read with the other sign.
create table Account (
    AcMastId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    Account citext not null default '',
    AccountK citext not null default '',
    AcSuperId citext,
    AcActId citext,
    PrintOrder integer not null default 0,
    BalSheet smallint not null default 0,
    HasSubAc smallint not null default 0,
    LinkSub smallint not null default 0,
    Inveffect smallint not null default 0,
    IntToPr smallint not null default 0,
    IntTrPrdType smallint not null default 0,
    IntwlPrd integer not null default 0,
    IntwlPrdtype smallint not null default 0,
    NpaLnCode citext not null default '',
    PaySalDmdMastId citext,
    DrCr smallint not null default 0,
    primary key (AcMastId)
);

-- The code lists: a code (Type 2) of the list PLEntityId (#LOANSECURITY, #SALUTE, #LNLUC,
-- #CCLLOANSUBTYPE: the cash-credit loan types, #PRDSLSUBTYPE: the asset classes of the slabs).
create table PLCodeMast (
    PLCodeMastId citext not null,
    PLEntityId citext not null,
    Type smallint not null default 2,
    IntCode integer,
    StrCode citext,
    PLCodeName citext not null default '',
    PLCodeNameK citext not null default '',
    primary key (PLCodeMastId)
);

-- The postal pin codes: the post office, its regional name, its district.
create table PinMast (
    PinMastId citext not null,
    R smallint not null default 0,
    PinCode citext not null default '',
    Post citext not null default '',
    PostK citext not null default '',
    DistrictId citext,
    primary key (PinMastId)
);

-- The product slab sets: a set of a type (PrdSlabTypeId) in use from Dt, with the NPA period
-- (IntwlPrd in IntwlPrdtype units: 1 months, 2 days, else years).
create table PrdSlabTr (
    PrdSlabTrId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    Name citext not null default '',
    PrdSlabTypeId citext,
    Dt timestamp not null,
    IntwlPrd integer not null default 0,
    IntwlPrdtype smallint not null default 0,
    primary key (PrdSlabTrId)
);

-- The slabs of a set in SlNo order: each reaches up to UptoValue (an amount, or a period in
-- IntwlPrdtype units) and has its asset class (PrdSlSubType, an IntCode of #PRDSLSUBTYPE).
create table PrdSlabTrDet (
    PrdSlabTrDetId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    PrdSlabTrId citext not null,
    SlNo integer not null default 0,
    Name citext not null default '',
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
    UserId citext not null,
    ViewLocId citext not null,
    R smallint not null default 0,
    primary key (UserId, ViewLocId)
);

-- The customers, and their names in a regional language (Lang) in PartyMastK.
create table PartyMast (
    PartyMastId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    PartyNo citext not null default '',
    MemberNo citext not null default '',
    Salute citext not null default '',
    Name citext not null default '',
    Prelation citext not null default '',
    Pname citext not null default '',
    DoorNo citext not null default '',
    Add1 citext not null default '',
    Add2 citext not null default '',
    Add3 citext not null default '',
    Post citext not null default '',
    PinCode citext not null default '',
    Sex citext not null default '',
    BirthDt timestamp,
    MobileNo citext not null default '',
    ResPhoneCode citext not null default '',
    ResPhoneNo citext not null default '',
    primary key (PartyMastId)
);

create table PartyMastK (
    PartyMastId citext not null,
    Lang citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SaluteK citext not null default '',
    NameK citext not null default '',
    PnameK citext not null default '',
    DoorNoK citext not null default '',
    Add1K citext not null default '',
    Add2K citext not null default '',
    Add3K citext not null default '',
    PostK citext not null default '',
    primary key (PartyMastId, Lang)
);

-- Insurance, verification, release, vehicle tax, opening balance, other charges (group D).
create table SecurityOut (
    SecurityOutID citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    SlNo integer not null default 0,
    LocID citext not null,
    EDt timestamp not null,
    PhID citext not null,
    MID citext not null,
    UID citext,
    UN citext not null default '',
    UCID citext,
    UC citext not null default '',
    AID citext,
    AP citext not null default '',
    SecID citext,
    TNo citext not null default '',
    BillmastId citext,
    AcmastId citext not null,
    AcHeadId citext not null,
    Dt timestamp not null,
    VomastId citext,
    IsSecuirtyOut smallint not null default 0,
    BalQty numeric not null default 0,
    SecurityType citext not null default '',
    OID citext,
    OutModeId citext,
    Remark citext not null default '',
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
-- Loan status, DCB, NPA.
-- Subsidy lines of loan vouchers (element #SUBSIDY), by effect date.
create view VoLoanDetSubSidy as
select VoLoanDet.* from VoLoanDet where VoLoanDet.ElementID = '#SUBSIDY' and VoLoanDet.R = 0;
-- Other-charge lines of loan vouchers: neither principal, interest nor subsidy.
create view VoLoanDetOTR as
select VoLoanDet.* from VoLoanDet
where VoLoanDet.R = 0 and VoLoanDet.ElementID not in ('#PRINCIPLE', '#INT-NORMAL', '#INT-PENAL', '#INT-REBATE', '#INT-ODINT', '#INT-OCHINT', '#SUBSIDY');
-- The banks' branches a loan account may name (LoanViewAll.OrgBrMastId), with the bank's name.
create table OrgBrMast (
    OrgBrMastId citext not null,
    R smallint not null default 0,
    BrName citext not null default '',
    OrgName citext not null default '',
    primary key (OrgBrMastId)
);
create view OrgBrMastAll as
select OrgBrMast.* from OrgBrMast where OrgBrMast.R = 0;
-- The self-help groups' circles (AcExtra.ShgCircleId) with their centre and animator (an
-- account), read by the status register of customer 5.
create table ShgCentre (
    ShgCentreID citext not null,
    Name citext not null default '',
    primary key (ShgCentreID)
);
create table ShgCircle (
    ShgCircleID citext not null,
    Code citext not null default '',
    ShgCentreID citext,
    AnimatorAcSubId citext,
    primary key (ShgCircleID)
);
-- The account heads a report item (RepItemMastID) lists, as the bank sets them: #167 the secured
-- and #168 the unsecured loan heads of the old NPA proforma.
create table RepItemDet (
    RepItemDetId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    RepItemMastID citext not null,
    AcmastId citext,
    primary key (RepItemDetId)
);
-- The members of a party that is a body (its office-bearers): a customer of the bank
-- (PartyChildId) or a person named only here.
create table PartyMem (
    PartyMemId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    PartyMastId citext not null,
    PartyChildId citext,
    DesignationId citext,
    Code integer not null default 0,
    JoinDt timestamp,
    Salute citext not null default '',
    Name citext not null default '',
    Prelation citext not null default '',
    Pname citext not null default '',
    DoorNo citext not null default '',
    Add1 citext not null default '',
    Add2 citext not null default '',
    Add3 citext not null default '',
    Post citext not null default '',
    PinCode citext not null default '',
    Sex citext not null default '',
    PhoneCode citext not null default '',
    PhoneNo citext not null default '',
    DOB timestamp,
    primary key (PartyMemId)
);
-- Views and SQL functions shared by the jobs.

-- What the shared views read and the tables above lack: the head's prefix, the customer's
-- contacts, place, codes (AllMast ids) and share (member) account, the account's extra settings.
alter table Account add column if not exists AcPfix citext not null default '';
alter table PartyMast add column if not exists MobileCode citext not null default '';
alter table PartyMast add column if not exists OfficePhoneCode citext not null default '';
alter table PartyMast add column if not exists OfficePhoneNo citext not null default '';
alter table PartyMast add column if not exists Email citext not null default '';
alter table PartyMast add column if not exists ContactPerson citext not null default '';
alter table PartyMast add column if not exists Panno citext not null default '';
alter table PartyMast add column if not exists PassPortNo citext not null default '';
alter table PartyMast add column if not exists VoterIdNo citext not null default '';
alter table PartyMast add column if not exists DLNo citext not null default '';
alter table PartyMast add column if not exists RationCrdNo citext not null default '';
alter table PartyMast add column if not exists SrCitizen smallint not null default 0;
alter table PartyMast add column if not exists PfNo citext not null default '';
alter table PartyMast add column if not exists PartyRefNo citext not null default '';
alter table PartyMast add column if not exists VillageId citext;
alter table PartyMast add column if not exists AreaId citext;
alter table PartyMast add column if not exists OccupationId citext;
alter table PartyMast add column if not exists DesignationId citext;
alter table PartyMast add column if not exists CategoryId citext;
alter table PartyMast add column if not exists CasteId citext;
alter table PartyMast add column if not exists MemHdId citext;
alter table PartyMast add column if not exists MemId citext;
alter table AcExtra add column if not exists IntroPartyId citext;
alter table AcExtra add column if not exists OperatePartyId citext;
alter table AcExtra add column if not exists OperateNos smallint not null default 0;
alter table AcExtra add column if not exists CollectorAcId citext;
alter table AcExtra add column if not exists CollectorSubId citext;
alter table AcExtra add column if not exists ShgCircleId citext;
alter table AcExtra add column if not exists OrgBrMastId citext;
alter table AcExtra add column if not exists IsSms smallint not null default 0;
alter table AcExtra add column if not exists IsIVR smallint not null default 0;

-- The live customers.
create view PartyList as
    select * from PartyMast where R = 0;

-- The live sub-accounts (Acmast) with their head (Account), branch (LocSec), customer, the
-- customer's place, codes and share account, and the account's extra settings (AcExtra).
-- ShortAc is the account's number (Pfix, Vcno, Sfix); AcPfix the head's prefix.
create view AcSubAll as
select a.AcmastId, a.R, a.T, a.SlNo, a.LocID, a.SecID, a.PhID, a.MID, a.TNo, a.EDt, a.AcParentId, a.Type,
       a.Account, a.Pfix, a.Pzero, a.Vcno, a.Sfix, (a.Pfix || a.Vcno || a.Sfix)::citext as ShortAc,
       a.Salute, a.Name, a.Prelation, a.Pname, a.PartyMastId, a.AcOpenDt, a.IsClosed, a.BillMastId,
       a.BalSheet, a.HasSubAc, a.LinkSub, a.EccNo,
       h.Account as AcParentName, h.AccountK as AcParentNameK, h.AcSuperId, h.AcActId, h.AcPfix, h.PrintOrder,
       h.DrCr,
       l.BrName, l.BrPfix,
       p.PartyNo, p.MemberNo, p.DoorNo, p.Add1, p.Add2, p.Add3, p.Post, p.PinCode, p.Sex, p.BirthDt,
       p.MobileCode, p.MobileNo, p.ResPhoneCode, p.ResPhoneNo, p.OfficePhoneCode, p.OfficePhoneNo, p.Email,
       p.ContactPerson, p.Panno, p.PassPortNo, p.VoterIdNo, p.DLNo, p.RationCrdNo, p.SrCitizen, p.PfNo, p.PartyRefNo,
       p.VillageId, p.CasteId, p.MemHdId, p.MemId,
       v.PlaceName, v.PlaceNameK, tk.PlaceName as TalukName, tk.PlaceNameK as TalukNameK,
       ds.PlaceName as DistrictName, ds.PlaceNameK as DistrictNameK, st.PlaceName as StateName, st.PlaceNameK as StateNameK,
       ''::citext as CountryName, ''::citext as CountryNameK,
       ar.Name as AreaName, ar.NameK as AreaNameK, oc.Name as OccupationName, dg.Name as DesignationName, ct.Name as CategoryName,
       mh.AcPfix as MemAcPfix, mh.Account as MemAcParentName, (m.Pfix || m.Vcno || m.Sfix)::citext as MemShortAc,
       x.IgnorePayD, x.AcSubBaseId, x.InstAmt, x.IntroPartyId, ip.Name as IntroName, x.OperatePartyId, x.OperateNos,
       x.CollectorAcId, x.CollectorSubId, x.ShgCircleId, x.OrgBrMastId, x.IsSms, x.IsIVR
from Acmast a
left join Account h on h.AcMastId = a.AcParentId
left join LocSec l on l.LocSecId = a.LocID
left join PartyMast p on p.PartyMastId = a.PartyMastId
left join PlaceMast v on v.PlaceMastId = p.VillageId
left join PlaceMast tk on tk.PlaceMastId = v.TalukId
left join PlaceMast ds on ds.PlaceMastId = v.DistrictId
left join PlaceMast st on st.PlaceMastId = v.StateId
left join AllMast ar on ar.AllMastId = p.AreaId
left join AllMast oc on oc.AllMastId = p.OccupationId
left join AllMast dg on dg.AllMastId = p.DesignationId
left join AllMast ct on ct.AllMastId = p.CategoryId
left join Acmast m on m.AcmastId = p.MemId
left join Account mh on mh.AcMastId = m.AcParentId
left join AcExtra x on x.AcMastId = a.AcmastId and x.R = 0
left join PartyMast ip on ip.PartyMastId = x.IntroPartyId
where a.R = 0;

create view AcSub as
    select * from AcSubAll;

-- The account's names in a regional language: the account's own (AcmastK) where it has them,
-- else its customer's (PartyMastK, whose language is PartyLang).
create view AcSubK as
select a.AcmastId, coalesce(k.Lang, pk.Lang) as Lang, pk.Lang as PartyLang,
       coalesce(k.SaluteK, pk.SaluteK) as SaluteK, coalesce(k.NameK, pk.NameK) as NameK,
       coalesce(k.PnameK, pk.PnameK) as PNameK, pk.DoorNoK, pk.Add1K, pk.Add2K, pk.Add3K, pk.PostK
from Acmast a
left join AcmastK k on k.AcMastId = a.AcmastId and k.R = 0
left join PartyMastK pk on pk.PartyMastId = a.PartyMastId and pk.R = 0 and (k.Lang is null or pk.Lang = k.Lang)
where a.R = 0 and (k.AcmastKId is not null or pk.PartyMastId is not null);

-- The live loans: the sanction (Loan) with the account's head.
create view LoanView as
select Loan.*, a.AcParentId, h.AcSuperId, h.AcActId
from Loan join Acmast a on a.AcmastId = Loan.AcmastId
left join Account h on h.AcMastId = a.AcParentId
where Loan.R = 0 and a.R = 0;

-- The live loan accounts: the sub-account (AcSubAll without TNo, which the queries joining a loan's
-- rows read unqualified from those rows) with its sanction (Loan), the purpose's name and the
-- head of the account it renews (AcSubParentId of AcSubBaseId); LnSecuCode S for a loan that holds
-- security, U for one that holds none.
create view LoanViewAll as
select s.AcmastId, s.R, s.T, s.SlNo, s.LocID, s.SecID, s.PhID, s.MID, s.EDt, s.AcParentId, s.Type, s.Account,
       s.Pfix, s.Pzero, s.Vcno, s.Sfix, s.ShortAc, s.Salute, s.Name, s.Prelation, s.Pname, s.PartyMastId,
       s.AcOpenDt, s.IsClosed, s.BillMastId, s.BalSheet, s.HasSubAc, s.LinkSub, s.EccNo, s.AcParentName,
       s.AcParentNameK, s.AcSuperId, s.AcActId, s.AcPfix, s.PrintOrder, s.DrCr, s.BrName, s.BrPfix,
       s.PartyNo, s.MemberNo, s.DoorNo, s.Add1, s.Add2, s.Add3, s.Post, s.PinCode, s.Sex, s.BirthDt,
       s.MobileCode, s.MobileNo, s.ResPhoneCode, s.ResPhoneNo, s.OfficePhoneCode, s.OfficePhoneNo, s.Email,
       s.ContactPerson, s.Panno, s.PassPortNo, s.VoterIdNo, s.DLNo, s.RationCrdNo, s.SrCitizen, s.PfNo,
       s.PartyRefNo, s.VillageId, s.CasteId, s.MemHdId, s.MemId, s.PlaceName, s.PlaceNameK, s.TalukName,
       s.TalukNameK, s.DistrictName, s.DistrictNameK, s.StateName, s.StateNameK, s.CountryName,
       s.CountryNameK, s.AreaName, s.AreaNameK, s.OccupationName, s.DesignationName, s.CategoryName,
       s.MemAcPfix, s.MemAcParentName, s.MemShortAc, s.IgnorePayD, s.AcSubBaseId, s.InstAmt, s.IntroPartyId,
       s.IntroName, s.OperatePartyId, s.OperateNos, s.CollectorAcId, s.CollectorSubId, s.ShgCircleId,
       s.OrgBrMastId, s.IsSms, s.IsIVR,
       n.LoanId, n.LnTermType, n.SancDt, n.IsAgriCulture, n.LnPurpId, n.LnPurpDesc, n.LnPriorityType,
       n.IntToPr, n.IntTrPrdType, n.IntwlPrd, n.IntwlPrdtype, n.IntToPrStartDt, n.Dt, n.IntRate, n.PintRate,
       n.SancAmt, n.IsMultiRepay, n.IntType, n.BmrNo, n.BmrDt, n.IsMultiDisp, n.AcHdIntRate, n.DiscriIntRate,
       n.DiscrReason, n.SecurityType, n.LoanType, n.TotBags, n.DPNno, n.IsJointAc, n.LnSourceId, n.NpaLnCode,
       n.TotSecuAmt, n.RIntRate, n.TotSancAmt, n.NpaExAmt, n.NpaExRisId, n.PayDmdInt, n.PayDmdPR, n.AcopMode,
       n.AcopMode as OperateType, pp.Name as LoanPurposeName, pp.NameK as LoanPurposeNameK,
       b.AcParentId as AcSubParentId, case when n.TotSecuAmt > 0 then 'S' else 'U' end as LnSecuCode
from AcSubAll s
join Loan n on n.AcmastId = s.AcmastId and n.R = 0
left join AllMast pp on pp.AllMastId = n.LnPurpId
left join Acmast b on b.AcmastId = s.AcSubBaseId;

-- The live repayment schedule rows with their schedule's head, renewal flag and date
-- (EffectDt), and the instalment in all (TotRPayAmt = principal + interest).
create view RPayDetAll as
select d.*, m.AcParentId, m.IsRenewal, m.Dt as EffectDt, d.Amount + d.IntAmt as TotRPayAmt
from RPayDet d join RPayMast m on m.RPayMastID = d.RPayMastId
where d.R = 0 and m.R = 0;

-- The live deposits pledged to loans (PledgeDP): the loan's head (LnAcParentId) and the
-- deposit account's number, name and head.
create view PledgeDpAll as
select d.*, ln.AcParentId as LnAcParentId, dp.Account, dp.Pfix, dp.Vcno, dp.Sfix,
       (dp.Pfix || dp.Vcno || dp.Sfix)::citext as ShortAc, dp.Name,
       h.Account as AcParentName, h.AccountK as AcParentNameK, h.AcPfix
from PledgeDP d
left join Acmast ln on ln.AcmastId = d.AcmastId
left join Acmast dp on dp.AcmastId = d.DpAcSubId
left join Account h on h.AcMastId = d.DpAcHeadId
where d.R = 0;

-- The balance of a sub-account (acSubId under head acHeadId): Cr - Dr of its live vouchers, so a
-- loan that is owed comes back negative; SubAcClBal up to and on asOnDt, SubAcOpBal before
-- fromDt. yrStartDt is not needed (the vouchers of every year count); locId/secId '#ALL' = all.
create function dbo.SubAcClBal(pAcSubId citext, pAcHeadId citext, pAsOnDt timestamp, pYrStartDt timestamp, pLocId citext, pSecId citext)
returns numeric language sql stable as $$
    select coalesce(sum(Cr - Dr), 0) from Voucher
    where R = 0 and AcMastId = pAcHeadId and AcSubId = pAcSubId and Dt::date <= pAsOnDt::date
      and (upper(pLocId) = '#ALL' or LocID = pLocId) and (upper(pSecId) = '#ALL' or SecID = pSecId) $$;

create function dbo.SubAcOpBal(pAcSubId citext, pAcHeadId citext, pFromDt timestamp, pYrStartDt timestamp, pLocId citext, pSecId citext)
returns numeric language sql stable as $$
    select coalesce(sum(Cr - Dr), 0) from Voucher
    where R = 0 and AcMastId = pAcHeadId and AcSubId = pAcSubId and Dt::date < pFromDt::date
      and (upper(pLocId) = '#ALL' or LocID = pLocId) and (upper(pSecId) = '#ALL' or SecID = pSecId) $$;

-- Interest, repay schedule, CCL limits, extra sanction, alerts, voucher checks.

-- The interest-slab items (Type 2 = an item under a slab parent such as '#ISLBLOAN').
create table IntSlabItem (
    IntSlabItemID citext not null,
    IntSlabItemName citext not null default '',
    IntSlabParentID citext,
    Type smallint not null default 0,
    R smallint not null default 0,
    T smallint not null default 0,
    primary key (IntSlabItemID)
);

-- The live drawing-power rows with their entry's user and the security type's name.
create view DrawCCLDetALL as
select d.*, m.MID, m.SecID, c.PLCodeName as SecurityTypeName
from DrawCCLDet d join DrawCCLMast m on m.DrawCCLMastID = d.DrawCCLMastID
left join PLCodeMast c on c.PLEntityId = '#LOANSECURITY' and c.Type = 2 and c.IntCode = d.SecurityType
where d.R = 0 and m.R = 0;

-- The live CCL limit rows (sanction and renewals) with their entry's user.
create view LimitCCLDetAll as
select d.*, m.MID, m.RefNo, m.AcHeadId
from LimitCCLDet d join LimitCCLMast m on m.LimitCCLMastID = d.LimitCCLMastID
where d.R = 0 and m.R = 0;
-- The live loan detail of the voucher lines (VoLoanDet) with the voucher's date (VoDt), number
-- (BillNo), transaction type and voucher type, the head's group and type, and the kind of the
-- element (ElementType: P principal, I interest, IO interest on overdue or other charges, O other).
create view VoLoanDetAll as
select d.*, coalesce(b.Dt, v.Dt) as VoDt, b.BillNo, v.VoTrTypeId, v.VcTypeId, h.AcSuperId, h.AcActId,
       case when d.ElementID = '#PRINCIPLE' then 'P'
            when d.ElementID in ('#INT-NORMAL', '#INT-PENAL', '#INT-REBATE') then 'I'
            when d.ElementID in ('#INT-ODINT', '#INT-OCHINT') then 'IO'
            else 'O' end as ElementType
from VoLoanDet d
left join BillMast b on b.BillMastId = d.BillMastId
left join Voucher v on v.VoucherId = d.VoucherID
left join Account h on h.AcMastId = d.AcHeadID
where d.R = 0;

-- Its principal lines, and its interest lines (normal, penal, rebate).
create view VoLoanDetPr as
    select * from VoLoanDetAll where ElementID = '#PRINCIPLE';

create view VoLoanDetInt as
    select * from VoLoanDetAll where ElementID in ('#INT-NORMAL', '#INT-PENAL', '#INT-REBATE');

-- The issues (disbursements) of a loan: its principal debits by a loan issue, or by its opening
-- balance. LnIssueDt/LnLastIssueDt: the date of the first/last issue up to and on pAsOnDt (the
-- date it takes effect), the sanction date when there is none; LnIssueAmt: their total.
create function dbo.LnIssueDt(pAcmastId citext, pSancDt timestamp, pAsOnDt timestamp)
returns timestamp language sql stable as $$
    select coalesce(min(coalesce(EffectDt, VoDt)), pSancDt) from VoLoanDetPr
    where AcSubID = pAcmastId and Dr > 0 and (VoTrTypeId = '#LNISSUE' or IsOpBal = 1) and VoDt::date <= pAsOnDt::date $$;

create function dbo.LnLastIssueDt(pAcmastId citext, pSancDt timestamp, pAsOnDt timestamp)
returns timestamp language sql stable as $$
    select coalesce(max(coalesce(EffectDt, VoDt)), pSancDt) from VoLoanDetPr
    where AcSubID = pAcmastId and Dr > 0 and (VoTrTypeId = '#LNISSUE' or IsOpBal = 1) and VoDt::date <= pAsOnDt::date $$;

create function dbo.LnIssueAmt(pAcmastId citext, pAsOnDt timestamp)
returns numeric language sql stable as $$
    select coalesce(sum(Dr), 0) from VoLoanDetPr
    where AcSubID = pAcmastId and Dr > 0 and (VoTrTypeId = '#LNISSUE' or IsOpBal = 1) and VoDt::date <= pAsOnDt::date $$;

-- The issues that make up a cash-credit loan's outstanding balance pBal (positive for a loan owed)
-- as on pAsOnDt: taking the issues from the latest back until they cover pBal, GetIssuedtForBal is
-- the date of the earliest of them (pBookBeginDt when there is no issue), GetIssueAmtForBal their
-- total. Nothing outstanding: no date, 0.
create function dbo.GetIssuedtForBal(pAcmastId citext, pAsOnDt timestamp, pBal numeric, pBookBeginDt timestamp)
returns timestamp language plpgsql stable as $$
declare
    r record;
    total numeric := 0;
    issueDt timestamp := pBookBeginDt;
begin
    if coalesce(pBal, 0) <= 0 then
        return null;
    end if;
    for r in select coalesce(EffectDt, VoDt) as Dt, Dr from VoLoanDetPr
             where AcSubID = pAcmastId and Dr > 0 and (VoTrTypeId = '#LNISSUE' or IsOpBal = 1) and VoDt::date <= pAsOnDt::date
             order by coalesce(EffectDt, VoDt) desc loop
        total := total + r.Dr;
        issueDt := r.Dt;
        exit when total >= pBal;
    end loop;
    return issueDt;
end $$;

-- The same with the book-begin date as text (a setting, '' when unset).
create function dbo.GetIssuedtForBal(pAcmastId citext, pAsOnDt timestamp, pBal numeric, pBookBeginDt citext)
returns timestamp language sql stable as $$
    select dbo.GetIssuedtForBal(pAcmastId, pAsOnDt, pBal, nullif(trim(pBookBeginDt), '')::timestamp) $$;

create function dbo.GetIssueAmtForBal(pAcmastId citext, pAsOnDt timestamp, pBal numeric)
returns numeric language plpgsql stable as $$
declare
    r record;
    total numeric := 0;
begin
    if coalesce(pBal, 0) <= 0 then
        return 0;
    end if;
    for r in select Dr from VoLoanDetPr
             where AcSubID = pAcmastId and Dr > 0 and (VoTrTypeId = '#LNISSUE' or IsOpBal = 1) and VoDt::date <= pAsOnDt::date
             order by coalesce(EffectDt, VoDt) desc loop
        total := total + r.Dr;
        exit when total >= pBal;
    end loop;
    return total;
end $$;

-- The date of the last live voucher line crediting the sub-account, up to and on pAsOnDt.
create function dbo.getLastCrVoucherDt(pAcSubId citext, pAsOnDt timestamp, pLocId citext, pSecId citext)
returns timestamp language sql stable as $$
    select max(Dt) from Voucher
    where R = 0 and AcSubId = pAcSubId and Cr > 0 and Dt::date <= pAsOnDt::date
      and (upper(pLocId) = '#ALL' or LocID = pLocId) and (upper(pSecId) = '#ALL' or SecID = pSecId) $$;

-- The loan's instalment as on pAsOnDt: the EMI (else the amount a period, IntwlAmt) of its live
-- repayment schedule in force then (the latest dated up to pAsOnDt, else its first).
create function dbo.LnInstAmt(pAcmastId citext, pAsOnDt timestamp)
returns numeric language sql stable as $$
    select case when EmiAmt <> 0 then EmiAmt else IntwlAmt end from RPayMast
    where R = 0 and AcmastId = pAcmastId
    order by case when coalesce(Dt, FirstDt)::date <= pAsOnDt::date then 0 else 1 end,
             case when coalesce(Dt, FirstDt)::date <= pAsOnDt::date then coalesce(Dt, FirstDt) end desc,
             coalesce(Dt, FirstDt)
    limit 1 $$;

-- The largest EMI of the loan's live repayment schedule rows due up to and on pAsOnDt.
create function dbo.getMaxEMIAmt(pAcmastId citext, pAsOnDt timestamp, pLocId citext, pSecId citext)
returns numeric language sql stable as $$
    select coalesce(max(EmiAmt), 0) from RPayDetAll
    where AcmastId = pAcmastId and Dt::date <= pAsOnDt::date
      and (upper(pLocId) = '#ALL' or LocId = pLocId) $$;

-- The balance (Cr - Dr, as SubAcClBal) that a linked head (pLinkedHeadId, e.g. service charges)
-- holds for the sub-account pAcSubId of head pAcHeadId: its live voucher lines posted to the
-- linked head (AcMastId) for that sub-account (AcHeadId, AcSubId), up to and on pAsOnDt.
create function dbo.LinkedSubAcClBal(pLinkedHeadId citext, pAcHeadId citext, pAcSubId citext, pAsOnDt timestamp, pYrStartDt timestamp, pLocId citext, pSecId citext)
returns numeric language sql stable as $$
    select coalesce(sum(Cr - Dr), 0) from Voucher
    where R = 0 and AcMastId = pLinkedHeadId and AcHeadId = pAcHeadId and AcSubId = pAcSubId and Dt::date <= pAsOnDt::date
      and (upper(coalesce(pLocId, '#ALL')) = '#ALL' or LocID = pLocId) and (upper(coalesce(pSecId, '#ALL')) = '#ALL' or SecID = pSecId) $$;

-- Pay organisations.
-- The live pay organisations.
create view PayOrgAll as
    select * from PayOrgMast where R = 0;

-- The live pay organisations' disbursing officers, with the officer's village (and its taluk,
-- district and state), area and designation.
create view PayOrgDispOfAll as
select o.PayOrgMastID, o.R, o.T, o.LocID, o.PhID, o.SecID, o.PayOrgNo, o.Pfix, o.Vcno, o.Sfix, o.Name,
       o.POfName, o.PofAdd1, o.PofAdd2, o.PofAdd3, o.PofPost, o.PofPinCode, o.PofPinMastId, o.PofAreaId,
       o.PofVillageId, o.PofPhoneCode, o.PofPhoneNo, o.PofSalute, o.PofEmail, o.DesignationId,
       v.PlaceName, tk.PlaceName as Talukname, ds.PlaceName as DistrictName, st.PlaceName as StateName, ''::citext as CountryName,
       v.PlaceNameK, tk.PlaceNameK as TaluknameK, ds.PlaceNameK as DistrictNameK, st.PlaceNameK as StateNameK, ''::citext as CountryNameK,
       ar.Name as AreaName, ar.NameK as AreaNameK, dg.Name as DesignationName, dg.NameK as DesignationNameK
from PayOrgMast o
left join PlaceMast v on v.PlaceMastId = o.PofVillageId
left join PlaceMast tk on tk.PlaceMastId = v.TalukId
left join PlaceMast ds on ds.PlaceMastId = v.DistrictId
left join PlaceMast st on st.PlaceMastId = v.StateId
left join AllMast ar on ar.AllMastId = o.PofAreaId
left join AllMast dg on dg.AllMastId = o.DesignationId
where o.R = 0;

-- Pledge reports and lookups.
-- The quantities pledged (PurchQty) and taken back (SalesQty) of each live pledge-loan pledge
-- (PledgePLbaseId) of an account.
create view PledgePLRefSum as
select AcmastId, PledgePLbaseId, sum(PurchQty) as PurchQty, sum(SalesQty) as SalesQty
from PledgePlDet where R = 0 and T = 0
group by AcmastId, PledgePLbaseId;
-- The code lists kept in the general master (AllMast, by ParentId: '#CASTE', '#DESIGNATION',
-- '#LANDTYPE', '#LOANPURPOSE', '#LOANSOURCE') and in PLCodeMast (codes, Type 2, by PLEntityId:
-- '#INTERESTTYPE', '#LOANTERMS', '#LOANPRIORITY', '#ACOPMODE', '#PARTYSTATUS', '#PLEDGETYPE').
create view Caste as
    select AllMastId as CasteId, * from AllMast where ParentId = '#CASTE' and R = 0;

create view Designation as
    select AllMastId as DesignationId, * from AllMast where ParentId = '#DESIGNATION' and R = 0;

create view LandType as
    select AllMastId as LandTypeId, * from AllMast where ParentId = '#LANDTYPE' and R = 0;

create view LoanPurpose as
    select * from AllMast where ParentId = '#LOANPURPOSE' and R = 0;

create view LoanSource as
    select * from AllMast where ParentId = '#LOANSOURCE' and R = 0;

create view InterestType as
    select * from PLCodeMast where PLEntityId = '#INTERESTTYPE' and Type = 2;

create view LoanTerms as
    select * from PLCodeMast where PLEntityId = '#LOANTERMS' and Type = 2;

create view LoanPriority as
    select * from PLCodeMast where PLEntityId = '#LOANPRIORITY' and Type = 2;

create view AcOpMode as
    select * from PLCodeMast where PLEntityId = '#ACOPMODE' and Type = 2;

create view PartyStatus as
    select * from PLCodeMast where PLEntityId = '#PARTYSTATUS' and Type = 2;

create view PledgeType as
    select * from PLCodeMast where PLEntityId = '#PLEDGETYPE' and Type = 2;

-- The live securities of the loans with the names of their codes and places. The gold's
-- SecurityOutDt is the day it was given back: the loan's live release (SecurityOut).
create view PledgeGoldAll as
    select PledgeGold.*, (select max(o.Dt) from SecurityOut o where o.AcmastId = PledgeGold.AcmastId and o.R = 0) as SecurityOutDt
    from PledgeGold where R = 0;

create view PledgeLandAll as
select l.*, v.PlaceName, v.PlaceNameK, tk.PlaceName as TalukName, tk.PlaceNameK as TalukNameK,
       ds.PlaceName as DistrictName, ds.PlaceNameK as DistrictNameK, st.PlaceName as StateName, st.PlaceNameK as StateNameK,
       ''::citext as CountryName, ''::citext as CountryNameK, lt.Name as LandTypeName, lt.NameK as LandTypeNameK
from PledgeLand l
left join PlaceMast v on v.PlaceMastId = l.VillageId
left join PlaceMast tk on tk.PlaceMastId = v.TalukId
left join PlaceMast ds on ds.PlaceMastId = v.DistrictId
left join PlaceMast st on st.PlaceMastId = v.StateId
left join LandType lt on lt.LandTypeId = l.LandTypeId
where l.R = 0;

create view PledgeOthrAll as
select o.*, pt.PLCodeName as PledgeTypeName, pt.PLCodeNameK as PledgeTypeNameK
from PledgeOthr o left join PledgeType pt on pt.IntCode = o.PledgeType
where o.R = 0;

-- A salary pledge: the pay organisation of the salary demand it is made on, with its place, area
-- and type (AllMast).
create view PledgeSalaryAll as
select s.*, o.PayOrgMastID as PayOrgMastId, o.OrgClassCode, o.PayOrgNo, o.salute, o.Name, o.Add1, o.Add2, o.Add3, o.Post,
       o.PinCode, o.Dt, o.PhoneCode, o.PhoneNo, o.Email, o.CEName, ot.Name as OrgTypeName, ar.Name as AreaName,
       v.PlaceName, tk.PlaceName as TalukName, ds.PlaceName as DistrictName, st.PlaceName as StateName, ''::citext as CountryName
from PledgeSalary s
left join PaySalDmdMast d on d.PaySalDmdMastID = s.PaySalDmdMastID
left join PayOrgMast o on o.PayOrgMastID = d.PayOrgMastId
left join AllMast ot on ot.AllMastId = o.OrgTypeId
left join AllMast ar on ar.AllMastId = o.AreaId
left join PlaceMast v on v.PlaceMastId = o.VillageId
left join PlaceMast tk on tk.PlaceMastId = v.TalukId
left join PlaceMast ds on ds.PlaceMastId = v.DistrictId
left join PlaceMast st on st.PlaceMastId = v.StateId
where s.R = 0;

-- A crop pledge: the crop's name is the loan use it is entered under (LnUsedMast), else its code.
create view PledgeCropAll as
select c.*, coalesce(u.Name, cm.Name, '') as CropName
from PledgeCrop c
left join LnUsedMast u on u.LnUsedMastID = c.LnUsedMastID
left join AllMast cm on cm.AllMastId = c.CropId
where c.R = 0;

-- The share (member) accounts: the sub-accounts that are a customer's member account (MemId).
create view ShareViewAll as
select s.*, ''::citext as BmrNo, null::timestamp as BmrDt, 0 as IsExpired, ''::citext as OrgTypeName, ''::citext as OrgSaluteName,
       ''::citext as TinNo, ''::citext as CstNo, ''::citext as TaxNo, ''::citext as FaxNo, ''::citext as AadharIdNo
from AcSubAll s
where exists (select 1 from PartyMast p where p.MemId = s.AcmastId);

-- Two queries name columns as dbo.LoanViewAll.Col and dbo.ShareViewAll.Col: the same views under
-- schema dbo, which the replacement's connections search first.
create view dbo.LoanViewAll as
    select * from public.LoanViewAll;

create view dbo.ShareViewAll as
    select * from public.ShareViewAll;

-- The live sureties of the loans (AcmastId) with the surety's sub-account (AcSubId under AcHeadId).
create view SurityViewAll as
select u.SurityId, u.AcmastId, u.PartyMastId, u.AcHeadId, u.AcSubId, u.SurOrder, u.R, u.T,
       s.LocID, s.SecID, s.Account, s.Pfix, s.Vcno, s.Sfix, s.ShortAc, s.Salute, s.Name, s.Prelation, s.Pname,
       s.DoorNo, s.Add1, s.Add2, s.Add3, s.Post, s.PinCode, s.AcOpenDt, s.Email, s.MobileCode, s.MobileNo, s.ResPhoneCode, s.ResPhoneNo,
       s.Sex, s.OfficePhoneCode, s.OfficePhoneNo, s.AreaName, s.AreaNameK, s.OccupationName, s.DesignationName,
       s.BirthDt, s.CategoryName, s.IsClosed, s.AcParentName, s.AcParentNameK, s.AcPfix, s.PlaceName, s.PlaceNameK,
       s.TalukName, s.TalukNameK, s.DistrictName, s.DistrictNameK, s.StateName, s.StateNameK, s.CountryName,
       s.CountryNameK, s.PartyNo, s.MemberNo
from Surity u left join AcSubAll s on s.AcmastId = u.AcSubId
where u.R = 0;

-- The live members of an account (AcMem) with the customer and the designation's name.
create view AcMemView as
select m.*, p.PartyNo, p.MemberNo, p.Salute, p.Name, p.Prelation, p.Pname, p.DoorNo, p.Add1, p.Add2, p.Add3, p.Post,
       p.PinCode, d.Name as DesignationName
from AcMem m
left join PartyMast p on p.PartyMastId = m.PartyMastId
left join AllMast d on d.AllMastId = m.DesignationId
where m.R = 0;

-- The legal actions taken on loans: each has its date, number and action code.
create table LnLegalAction (
    LnLegalActionId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    AcmastId citext not null,
    ActionDt timestamp not null,
    ActionNo citext not null default '',
    ActionCode citext not null default '',
    Remark citext not null default '',
    primary key (LnLegalActionId)
);

-- The loan's latest live legal action up to and on pAsOnDt (any date when null), of the action
-- pActionCode (any when null): its date, number and code.
create function dbo.LoanLatestLegalActiondt(pAcmastId citext, pAsOnDt timestamp, pActionCode citext)
returns timestamp language sql stable as $$
    select max(ActionDt) from LnLegalAction
    where R = 0 and AcmastId = pAcmastId and (pAsOnDt is null or ActionDt::date <= pAsOnDt::date)
      and (pActionCode is null or ActionCode = pActionCode) $$;

create function dbo.LoanLatestLegalActionNo(pAcmastId citext, pAsOnDt timestamp, pActionCode citext)
returns citext language sql stable as $$
    select ActionNo from LnLegalAction
    where R = 0 and AcmastId = pAcmastId and (pAsOnDt is null or ActionDt::date <= pAsOnDt::date)
      and (pActionCode is null or ActionCode = pActionCode)
    order by ActionDt desc limit 1 $$;

create function dbo.LoanLatestLegalActioncode(pAcmastId citext, pAsOnDt timestamp)
returns citext language sql stable as $$
    select ActionCode from LnLegalAction
    where R = 0 and AcmastId = pAcmastId and (pAsOnDt is null or ActionDt::date <= pAsOnDt::date)
    order by ActionDt desc limit 1 $$;

-- The gold pledged on each live loan account (its packet): the account's head, opening date and
-- branch, the weights, and the day the gold was given back.
create view GldInOutView as
select a.AcParentId, h.Account as AcHeadName, a.AcOpenDt, a.AcmastId, g.NetWt, g.GrossWt, g.SecurityOutDt, a.LocID as LocId
from Acmast a
left join Account h on h.AcMastId = a.AcParentId
join (select AcmastId, sum(NetWt) as NetWt, sum(GrossWt) as GrossWt, max(SecurityOutDt) as SecurityOutDt
      from PledgeGoldAll where T = 0 group by AcmastId) g on g.AcmastId = a.AcmastId
where a.R = 0;

-- The gold loans verified, by the date of the verification (LnVerifyMast.StatusDt).
create view LoanVerifyAll as
select g.AcmastId, m.StatusDt, m.LnVerifyMastID, d.PledgeGoldId
from LnVerifyDet d
join LnVerifyMast m on m.LnVerifyMastID = d.LnVerifyMastID and m.R = 0
join PledgeGold g on g.PledgeGoldId = d.PledgeGoldId
where d.R = 0 and d.IsVerified = 1;
-- Guarantors, loan application, salary demand list (group D).

-- The loans a party stands surety for: the surety row (PartyMastId and, for a member, AcSubId:
-- the guarantor) with the guaranteed loan's columns (LoanViewAll; its borrower as LnPartyMastId).
create view SurityWithBaseLoan as
select u.SurityId, u.PartyMastId, u.AcHeadId as SurAcHeadId, u.AcSubId, u.SurOrder, l.PartyMastId as LnPartyMastId,
       l.acmastid, l.r, l.t, l.slno, l.locid, l.secid, l.phid, l.mid, l.edt, l.acparentid, l.type,
       l.account, l.pfix, l.pzero, l.vcno, l.sfix, l.shortac, l.salute, l.name, l.prelation,
       l.pname, l.acopendt, l.isclosed, l.billmastid, l.balsheet, l.hassubac, l.linksub, l.eccno,
       l.acparentname, l.acparentnamek, l.acsuperid, l.acactid, l.acpfix, l.printorder, l.drcr,
       l.brname, l.brpfix, l.partyno, l.memberno, l.doorno, l.add1, l.add2, l.add3, l.post,
       l.pincode, l.sex, l.birthdt, l.mobilecode, l.mobileno, l.resphonecode, l.resphoneno,
       l.officephonecode, l.officephoneno, l.email, l.contactperson, l.panno, l.passportno,
       l.voteridno, l.dlno, l.rationcrdno, l.srcitizen, l.pfno, l.partyrefno, l.villageid,
       l.casteid, l.memhdid, l.memid, l.placename, l.placenamek, l.talukname, l.taluknamek,
       l.districtname, l.districtnamek, l.statename, l.statenamek, l.countryname, l.countrynamek,
       l.areaname, l.areanamek, l.occupationname, l.designationname, l.categoryname, l.memacpfix,
       l.memacparentname, l.memshortac, l.ignorepayd, l.acsubbaseid, l.instamt, l.intropartyid,
       l.introname, l.operatepartyid, l.operatenos, l.collectoracid, l.collectorsubid,
       l.shgcircleid, l.orgbrmastid, l.issms, l.isivr, l.loanid, l.lntermtype, l.sancdt,
       l.isagriculture, l.lnpurpid, l.lnpurpdesc, l.lnprioritytype, l.inttopr, l.inttrprdtype,
       l.intwlprd, l.intwlprdtype, l.inttoprstartdt, l.dt, l.intrate, l.pintrate, l.sancamt,
       l.ismultirepay, l.inttype, l.bmrno, l.bmrdt, l.ismultidisp, l.achdintrate, l.discriintrate,
       l.discrreason, l.securitytype, l.loantype, l.totbags, l.dpnno, l.isjointac, l.lnsourceid,
       l.npalncode, l.totsecuamt, l.rintrate, l.totsancamt, l.npaexamt, l.npaexrisid, l.paydmdint,
       l.paydmdpr, l.acopmode, l.operatetype, l.loanpurposename, l.loanpurposenamek, l.acsubparentid
from Surity u join LoanViewAll l on l.AcmastId = u.AcmastId
where u.R = 0 and u.T = 0;

-- The same for the sureties who are not members (no sub-account of their own).
create view SurityNonMemViewAll as
select * from SurityWithBaseLoan where AcSubId is null or AcSubId = '';

-- Other-charge lines of loan vouchers (as VoLoanDetOTR) with their bill's and voucher's columns.
create view VoLoanDetOTRAll as
select * from VoLoanDetAll
where ElementID not in ('#PRINCIPLE', '#INT-NORMAL', '#INT-PENAL', '#INT-REBATE', '#INT-ODINT', '#INT-OCHINT', '#SUBSIDY');

-- A customer's machinery (MachItemId: the item, an AllMast row) and houses, shown on the loan application.
create table PartyMachine (
    PartyMachineId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    PartyMastId citext not null,
    MachItemId citext,
    primary key (PartyMachineId)
);

create table PartyHouse (
    PartyHouseId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    PartyMastId citext not null,
    primary key (PartyHouseId)
);

-- A member's crop statements (NcsMast on the member's share account AcSubId, FromDt to ToDt) and
-- their crops (NcsDet: crop, unit, quantity, rate, amount).
create table NcsMast (
    NcsMastId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    AcSubId citext,
    RefNo citext not null default '',
    FromDt timestamp,
    ToDt timestamp,
    Acres numeric not null default 0,
    TotAmount numeric not null default 0,
    primary key (NcsMastId)
);

create table NcsDet (
    NcsDetId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    NcsMastId citext not null,
    NcsCropId citext,
    NcsUnitId citext,
    Qty numeric not null default 0,
    Rate numeric not null default 0,
    Amount numeric not null default 0,
    primary key (NcsDetId)
);

create table NcsCrop (
    NcsCropId citext not null,
    Name citext not null default '',
    NameK citext not null default '',
    primary key (NcsCropId)
);

create table NcsUnit (
    NcsUnitId citext not null,
    Name citext not null default '',
    NameK citext not null default '',
    primary key (NcsUnitId)
);

-- The departments and sub-departments of the pay organisations, in their print order.
create table PayDepartMent (
    PayDepartMentId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    PayOrgMastId citext,
    Name citext not null default '',
    PayDeptOrder integer not null default 0,
    primary key (PayDepartMentId)
);

create table PaySubDepartMent (
    PaySubDepartMentId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    PayDepartMentId citext,
    Name citext not null default '',
    PaySubDeptOrder integer not null default 0,
    primary key (PaySubDepartMentId)
);

-- The loan account job.

-- The deposit accounts' own settings, as Loan holds the loan accounts': a joint account or not,
-- and how it is operated (OperateType 2: jointly); the deposit amount, the instalment and its
-- period, the cheque facility.
create table Deposit (
    DepositId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    AcmastId citext not null,
    IsJointAc smallint not null default 0,
    OperateType smallint not null default 0,
    DpAmt numeric not null default 0,
    InstAmt numeric not null default 0,
    InstPrd integer not null default 0,
    InstPrdType smallint not null default 0,
    IsCqFacilty smallint not null default 0,
    primary key (DepositId)
);

-- The live deposit accounts (under heads of group #ACMASDEPOSITLIABILITIES), their customer and settings.
create view DepositViewAll as
select a.AcmastId, a.AcParentId, a.Account, a.Name, a.PartyMastId, a.LocID, a.SecID, a.IsClosed,
       coalesce(d.IsJointAc, 0) as IsJointAc, coalesce(d.OperateType, 0) as OperateType
from Acmast a
join Account h on h.AcMastId = a.AcParentId and h.AcSuperId = '#ACMASDEPOSITLIABILITIES'
left join Deposit d on d.AcmastId = a.AcmastId and d.R = 0
where a.R = 0;

-- The live locker accounts (under heads of type #LOCKER); their PledgeDP rows are the deposits
-- pledged to the locker.
create view LockerViewAll as
select a.AcmastId, a.AcParentId, a.Account, a.Name, a.PartyMastId, a.IsClosed, h.Account as AcParentName
from Acmast a
join Account h on h.AcMastId = a.AcParentId and h.AcActId = '#LOCKER'
where a.R = 0;
-- Loan accounts: registers.

-- The live loan-use lines (VoLnUsedDet: what an issue or receipt of principal was for) with the
-- voucher's date (VoDt), number (BillNo) and the transaction type of the loan's voucher line, the
-- element (the principal), the amounts tracked (TrackDr, TrackCr) and the names of the use, the
-- tool and the source.
create view VoLnUsedDetAll as
select d.*, coalesce(b.Dt, d.Dt) as VoDt, b.BillNo,
       (select v.VoTrTypeId from Voucher v where v.BillMastId = d.BillMastId and v.AcSubId = d.AcSubId and v.R = 0 limit 1) as VoTrTypeId,
       '#PRINCIPLE'::citext as ElementID, d.Dr as TrackDr, d.Cr as TrackCr,
       u.Name as LnUsedMastName, t.LnToolName, s.Name as LnSource, s.NameK as LnSourceK
from VoLnUsedDet d
left join BillMast b on b.BillMastId = d.BillMastId
left join LnUsedMast u on u.LnUsedMastID = d.LnUsedMastID
left join LnToolMast t on t.LnToolMastID = d.LnToolMastID
left join AllMast s on s.AllMastId = d.LnSourceId
where d.R = 0 and d.T = 0;

-- Loan accounts: voter lists.

-- The members on the voter list already made (the old list), by customer; the voter lists of the
-- loan module add the borrowers to them.
create table ShareVoter (
    ShareVoterId citext not null,
    R smallint not null default 0,
    PartyMastId citext not null,
    primary key (ShareVoterId)
);

create view ShareVoterViewAll as
    select * from ShareVoter where R = 0;
-- Loan status, DCB, NPA (statements, registers, NPA lists).

-- The ledger summary: a sub-account's (AcSubId) live voucher lines under its head (AcMastId), by
-- location and date; Bal = Cr - Dr, as SubAcClBal.
create view AcSubSum as
select AcMastId, AcSubId, LocID, Dt, sum(Dr) as Dr, sum(Cr) as Cr, sum(Cr - Dr) as Bal
from Voucher where R = 0
group by AcMastId, AcSubId, LocID, Dt;

-- The recovery state a loan account is put in on a date (LnRecoveryCode: N normal, U unsecured,
-- L loss asset); the latest one (by Dt, then TNo) up to a date holds.
create table AcActiveState (
    AcActiveStateId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    AcSubId citext not null,
    Dt timestamp not null,
    TNo citext not null default '',
    LnRecoveryCode citext not null default 'N',
    primary key (AcActiveStateId)
);

-- Loan accounts: address lists.

-- What the address list reads of a customer and the party master lacks: the party number's parts,
-- the day the customer was entered and the category of the address to write to (ComAddressId).
alter table PartyMast add column if not exists Pfix citext not null default '';
alter table PartyMast add column if not exists Vcno integer not null default 0;
alter table PartyMast add column if not exists Sfix citext not null default '';
alter table PartyMast add column if not exists Dt timestamp;
alter table PartyMast add column if not exists ComAddressId citext;

-- A customer's addresses, one a category (AddCategoryId, e.g. '#PA' permanent), and their names in
-- a regional language.
create table Address (
    AddressId citext not null,
    R smallint not null default 0,
    T smallint not null default 0,
    PartyMastId citext not null,
    AddCategoryId citext,
    Salute citext not null default '',
    OrgSaluteId citext,
    Name citext not null default '',
    Prelation citext not null default '',
    Pname citext not null default '',
    DoorNo citext not null default '',
    Add1 citext not null default '',
    Add2 citext not null default '',
    Add3 citext not null default '',
    Post citext not null default '',
    PinCode citext not null default '',
    primary key (AddressId)
);

create table AddressK (
    AddressId citext not null,
    Lang citext not null,
    R smallint not null default 0,
    SaluteK citext not null default '',
    NameK citext not null default '',
    PnameK citext not null default '',
    DoorNoK citext not null default '',
    Add1K citext not null default '',
    Add2K citext not null default '',
    Add3K citext not null default '',
    PostK citext not null default '',
    primary key (AddressId, Lang)
);

-- The live addresses with the name of the organisation's salutation (AllMast).
create view AddressAll as
select a.*, os.Name as OrgSaluteName, os.NameK as OrgSaluteNameK
from Address a left join AllMast os on os.AllMastId = a.OrgSaluteId
where a.R = 0;

-- The live customers with their member account's number parts and head prefix, area and place.
create view PartyAll as
select p.*, m.Pfix as MemNoPfix, m.Vcno as MemNoVcno, m.Sfix as MemNoSfix, mh.AcPfix as MemHdPfix,
       ar.Name as AreaName, ar.NameK as AreaNameK, v.PlaceName as VillageName, v.PlaceNameK,
       tk.PlaceName as TalukName, tk.PlaceNameK as TalukNameK, ds.PlaceName as DistrictName, ds.PlaceNameK as DistrictNameK,
       st.PlaceName as StateName, st.PlaceNameK as StateNameK, ''::citext as CountryName, ''::citext as CountryNameK
from PartyMast p
left join Acmast m on m.AcmastId = p.MemId
left join Account mh on mh.AcMastId = m.AcParentId
left join AllMast ar on ar.AllMastId = p.AreaId
left join PlaceMast v on v.PlaceMastId = p.VillageId
left join PlaceMast tk on tk.PlaceMastId = v.TalukId
left join PlaceMast ds on ds.PlaceMastId = v.DistrictId
left join PlaceMast st on st.PlaceMastId = v.StateId
where p.R = 0;
-- Loan status, DCB, NPA: the sureties of each loan (the loan as Base...), with the surety's
-- member account.
create view SurityWithSurityMemLoan as
select s.SurityId, s.AcmastId, s.AcSubId, s.PartyMastId, l.AcParentId as BaseAcParentId, l.AcParentName as BaseAcParentName,
       l.AcPfix as BaseAcPfix, l.AcParentNameK as BaseAcParentNameK, l.PrintOrder as BasePrintOrder, l.Pfix as BasePfix,
       l.Vcno as BaseVcno, l.Sfix as BaseSfix, l.IsClosed as LnIsClosed, m.PrintOrder, s.Pfix, s.Vcno, s.Sfix, s.ShortAc, s.AcPfix,
       s.Salute, s.Name, s.Prelation, s.Pname, s.DoorNo, s.Add1, s.Add2, s.Add3, s.Post, s.PinCode, s.AreaName,
       s.PlaceName, s.TalukName, s.DistrictName, s.StateName, s.CountryName, s.PlaceNameK, s.TalukNameK, s.DistrictNameK,
       s.StateNameK, s.CountryNameK, s.LocID as LocId, s.MobileNo, s.ResPhoneCode, s.ResPhoneNo, s.OfficePhoneCode, s.OfficePhoneNo
from SurityViewAll s
join LoanViewAll l on l.AcmastId = s.AcmastId
left join AcSubAll m on m.AcmastId = s.AcSubId;

-- The interest rates in force on the loans (rate, element and date from which it holds).
create view intRateTran as
    select * from IntTran where R = 0;

-- The voucher-loan lines of interest on overdue principal and on other charges.
create view VoLoanDetOtrInt as
    select * from VoLoanDetAll where ElementID in ('#INT-ODINT', '#INT-OCHINT');

-- The voucher sub-types (VcTypeSubId of a bill) and the narrations written on bills.
create table VoucherBillType (
    VoucherBillTypeId citext not null,
    Name citext not null default '',
    Pfix citext not null default '',
    R smallint not null default 0,
    T smallint not null default 0,
    primary key (VoucherBillTypeId)
);

create table Narration (
    NarrationId citext not null,
    BillMastId citext,
    Narration citext not null default '',
    R smallint not null default 0,
    T smallint not null default 0,
    primary key (NarrationId)
);

-- Salary demand list (group D): the live deposit accounts with their amounts (Deposit).
create view DepoSitView as
select * from Deposit where R = 0;
