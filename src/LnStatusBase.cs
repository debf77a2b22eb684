/*
 * Builds loan status results by loading loan-master rows into a DataSet and enriching each row
 * with computed status figures. Most public query methods fetch rows through LoanMast or
 * LoanStatusDB and then call fillLoanStatus with an LnStatusConfig. fillLoanStatus walks every
 * table and row. For each asset or borrowing loan it computes a status through getLnStatusByID,
 * copies that status into the row, and can also classify the row into a period or amount slab and
 * total its other charges. getLnStatusByID first fills the per-loan and per-account fields of the
 * config through setlnStatusConfigByID and setLnStatusConfig, and only then runs the status
 * calculation. One LnStatusConfig instance is shared across all rows of a fill, and its per-loan
 * fields are rewritten for each row.
 */
using System;
using System.Data;
using BusinessRules;
using Loan.DAL;
namespace Loan {
    public abstract partial class LnStatusBase
    {
        /// <summary>
        /// Thin pass-through: a new LoanStatusDB is created on each call and its result is returned
        /// as is.
        /// </summary>
        public decimal getTotDispAmount( string acmastID )
        {
            LoanStatusDB lnStatus = new LoanStatusDB( );
            return lnStatus.getTotDispAmount( acmastID );
        }
        public decimal getTotIntTrToPrinceAmount( string acsubID )
        {
            LoanStatusDB lnStatus = new LoanStatusDB( );
            return lnStatus.getTotIntTrToPrinceAmount( acsubID );
        }
        /// <summary>
        /// Despite its own name, this forwards to LoanStatusDB.getTotRecoveryChargeTrToPrinceAmount
        /// with the sub-account id.
        /// </summary>
        public decimal getTotIntRecoveryChargeTrToPrinceAmount( string acsubID )
        {
            LoanStatusDB lnStatus = new LoanStatusDB( );
            return lnStatus.getTotRecoveryChargeTrToPrinceAmount( acsubID );
        }
        /// <summary>
        /// Convenience overload that passes "#ALL" as the balance condition, with the other
        /// arguments unchanged.
        /// </summary>
        public DataSet getLiabilityByPartyMastID( string partyMastID , string statusUpToDate , string strLocId , string yrStartDt , string bookBeginDT )
        {
            return this.getLiabilityByPartyMastID( partyMastID , "#ALL" , statusUpToDate , strLocId , yrStartDt , bookBeginDT );
        }
        public DataSet getLiabilityByPartyMastID( string partyMastID , string balcondistring , string statusUpToDate , string strLocID , string yrStartDt , string bookBeginDT )
        {
            LoanMast lnmast = new LoanMast( );
            // Excludes rows whose Acparentid is '#LAP' and keeps only loans of the party opened on
            // or before the status date. Quotes in the values are doubled first, so a party id a'b
            // becomes 'a''b' inside the literal.
            string filterString = "LoanViewall.Acparentid != '#LAP' and " +" LoanViewAll.PartyMastId ='" +escapeSqlLiteral( partyMastID ) +"' AND acopendt <='" +escapeSqlLiteral( statusUpToDate ) +"'";
            // A null order string is passed, so row order is left to LoanMast.
            DataSet dsLiability = lnmast.getLoanMastStatusByCondi( filterString , balcondistring, statusUpToDate , null , yrStartDt);
            // Status and interest are both taken up to the same date, and both interest and other
            // charges are processed for every returned row.
            LnStatusConfig lnStatusConfig = new LnStatusConfig( );
            lnStatusConfig.processInterest = true;
            lnStatusConfig.lnStatusUpToDate = statusUpToDate;
            lnStatusConfig.lnIntUpToDate = statusUpToDate;
            lnStatusConfig.processOtherCharges = true;

            this.fillLoanStatus( dsLiability , lnStatusConfig , strLocID , bookBeginDT );
            return dsLiability;
        }
        public DataSet getLoanMastStatusByPartMastId( string strPartyMastId , string statusDate , string orderString , string strLocId , string yrStartDt , string bookBeginDT )
        {
            // Same as the full overload with no extra filter (null).
            return this.getLoanMastStatusByPartMastId( strPartyMastId , statusDate , orderString , strLocId , yrStartDt , bookBeginDT , null );
        }
        public DataSet getLoanMastStatusByPartMastId( string strPartyMastId , string statusDate , string orderString , string strLocId , string yrStartDt , string bookBeginDT , string strExtraFilterString )
        {
            LoanStatusDB lnStatus = new LoanStatusDB( );
            // Unlike the liability methods, the filter here is built inside LoanStatusDB from the
            // party id and the optional extra filter.
            DataSet ds = lnStatus.getLoanMastStatusByPartMastId( strPartyMastId , statusDate , orderString , yrStartDt , strExtraFilterString );
            LnStatusConfig lnStatusConfig = new LnStatusConfig( );
            lnStatusConfig.processInterest = true;
            lnStatusConfig.lnStatusUpToDate = statusDate;
            lnStatusConfig.lnIntUpToDate = statusDate;
            lnStatusConfig.processOtherCharges = true;
            this.fillLoanStatus( ds , lnStatusConfig , strLocId , bookBeginDT );
            return ds;
        }
        public DataSet getLiabilityByMemID( string memID , string statusUpToDate , string strLocID , string yrStartDt , string bookBeginDT )
        {
            // Argument order differs from the full overload: strLocID comes before balcondistring.
            // "#ALL" and a null advanced filter are supplied.
            return this.getLiabilityByMemID( memID , statusUpToDate , strLocID , "#ALL" , null , yrStartDt , bookBeginDT );
        }
        public DataSet getLiabilityByMemID( string memID , string statusUpToDate , string strLocID , string balcondistring , string advfilterstring , string yrStartDt , string bookBeginDT )
        {
            LoanMast lnmast = new LoanMast( );
            string filterString = "LoanViewAll.MemId='" +escapeSqlLiteral( memID ) +"' AND acopendt <='" +escapeSqlLiteral( statusUpToDate ) +"'";
            // The advanced filter is joined with AND verbatim, so it must already be a complete
            // SQL condition with its literals quoted.
            if( advfilterstring != null )
            {
                filterString = filterString +" AND " +advfilterstring;
            }
            DataSet dsLiability = lnmast.getLoanMastStatusByCondi( filterString , balcondistring, statusUpToDate , null , yrStartDt );
            LnStatusConfig lnStatusConfig = new LnStatusConfig( );
            lnStatusConfig.processInterest = true;
            lnStatusConfig.lnStatusUpToDate = statusUpToDate;
            lnStatusConfig.lnIntUpToDate = statusUpToDate;
            lnStatusConfig.processOtherCharges = true;
            this.fillLoanStatus( dsLiability , lnStatusConfig , strLocID , bookBeginDT );
            return dsLiability;
        }
        /// <summary>
        /// Doubles every single quote so a value can sit inside a '...' SQL literal; for example,
        /// x'y becomes x''y. A null stays null, and concatenating null into the filter adds nothing
        /// between the quotes.
        /// </summary>
        private static string escapeSqlLiteral( string value )
        {
            return value == null ? null : value.Replace( "'" , "''" );
        }
        public DataSet getLoanSancIssueAndBalAmtByParty( string partyMastID , string additionalFilterCondiString , string statusDate , string yrStartDt )
        {
            LoanStatusDB lnStatus = new LoanStatusDB( );
            // Returns LoanStatusDB's DataSet without running fillLoanStatus on it.
            return lnStatus.getLoanSancIssueAndBalAmtByParty( partyMastID , additionalFilterCondiString , statusDate, yrStartDt );
        }
        public void fillLoanStatus( DataSet sourceDataSet , LnStatusConfig lnStatusConfig , string strLocID ,string bookBeginDT )
        {
            // A null DataSet is ignored. Each table is filled on its own with the same config
            // object, so values set for one row remain on the config until the next loan rewrites
            // them.
            if( sourceDataSet != null )
            {
                foreach( DataTable dt in sourceDataSet.Tables )
                {
                    this.fillLoanStatus( dt , lnStatusConfig , strLocID , bookBeginDT );
                }
            }
        }
        private void fillLoanStatus( DataTable paraFillTable , LnStatusConfig lnStatusConfig , string strLocId , string bookBeginDT )
        {
            // addStattusFileds runs before the row-count check, so it is applied even to empty
            // tables.
            this.addStattusFileds( paraFillTable );
            if( paraFillTable.Rows.Count != 0 )
            {
                // One PrdSlabTr is reused for all slab lookups in this table, and slabDs is
                // reassigned on every processed row.
                PrdSlabTr prdSlabTr = new PrdSlabTr( );
                DataSet slabDs = null;
                foreach( DataRow row in paraFillTable.Rows )
                {
                    //@In case of 3p loans filtering is not required.Since the source Dataa table contains only assets and borrowings rows.
                    string memSuperId = row["AcSuperId"] == System.DBNull.Value ? string.Empty : row["AcSuperId"].ToString( );
                    // Only rows whose trimmed AcSuperId is one of these two ids are processed. A
                    // DBNull AcSuperId becomes an empty string and is skipped, and so are all
                    // other rows.
                    if( memSuperId.Trim() == "#ACMASLOANSASSET" || memSuperId.Trim() == "#ACMASLOANSBORROWINGS" )
                    {
                        //@Calling logic for Valdiyanatha NPA Calc- Start
                        if( lnStatusConfig.setVaidyanathaNPAData )
                        {
                            // When setVaidyanathaNPAData is on, rows with activity #LDL or slab
                            // #LOSSAC or #UNSECURED are skipped entirely, so they receive neither
                            // status nor other charges.
                            if( row["AcActId"].ToString( ) == "#LDL" || row["PRDSLABID"].ToString( ) == "#LOSSAC" || row["PRDSLABID"].ToString( ) == "#UNSECURED" )
                            {
                                continue;
                            }
                        }
                        //@Calling logic for Valdiyanatha NPA Calc- End
                        slabDs = this.getLnStatusByID( row["AcmastId"].ToString( ) , lnStatusConfig , strLocId , bookBeginDT );
                        // Status columns and slabs are set only when the status table has a row;
                        // only the first status row is copied into the source row.
                        if( slabDs.Tables[0].Rows.Count != 0 )
                        {
                            DataRow srcRow = slabDs.Tables[0].Rows[0];
                            this.setStatusRow( srcRow , row );
                            // The period slab is looked up from the overdue date (ODDT) up to the
                            // status date, and only when a non-empty slab id is configured. If
                            // nothing matches, the slab columns are left unchanged.
                            if( lnStatusConfig.showLnODPeriodSlab && srcRow["ODDT"] != System.DBNull.Value )
                            {
                                if( lnStatusConfig.prdSlabTrID != null &&lnStatusConfig.prdSlabTrID !=string.Empty)
                                {
                                    DataSet ds = prdSlabTr.getPeriodSlab( lnStatusConfig.prdSlabTrID , Common.Utility.CleanDate( srcRow["ODDt"].ToString( ) ) , lnStatusConfig.lnStatusUpToDate );
                                    if( ds != null && ds.Tables[0].Rows.Count !=0)
                                    {
                                        row["PRDSLABSLNO"] = ds.Tables[0].Rows[0]["SLNO"];
                                        row["PRDSLABID"] = ds.Tables[0].Rows[0]["PrdSlabTrDetID"];
                                        row["PRDSLABNAME"] = ds.Tables[0].Rows[0]["Name"];
                                        row["PRDSLABSUBID"] = ds.Tables[0].Rows[0]["PrdSlSubType"];
                                        row["PRDSLABSUBNAME"] = ds.Tables[0].Rows[0]["PrdSlSubTypeName"];
                                        row["PRDPRINTORDER"] = ds.Tables[0].Rows[0]["PrintOrder"];
                                    }
                                }
                            }
                            // This block can overwrite the ODDT-based slab with one measured from
                            // LastInstDt. The amount-slab branch runs only when this outer
                            // condition is false. If this condition holds but LastInstDt is after
                            // the status date, neither slab update happens here.
                            if( lnStatusConfig.showLnFullODPeriodSlab && srcRow["ODDT"] != System.DBNull.Value && srcRow["LastInstDt"] != System.DBNull.Value )
                            {
                                // Both dates are parsed with DateTime.Parse, so an unparseable
                                // LastInstDt or lnStatusUpToDate throws here. For example, with
                                // LastInstDt 2-Jan and status date 31-Mar, the slab is looked up.
                                if( System.DateTime.Parse(srcRow["LastInstDt"].ToString( )) <= System.DateTime.Parse(lnStatusConfig.lnStatusUpToDate))
                                {
                                    if( lnStatusConfig.prdSlabTrID != null && lnStatusConfig.prdSlabTrID != string.Empty)
                                    {						
                                        DataSet ds = prdSlabTr.getPeriodSlab( lnStatusConfig.prdSlabTrID , Common.Utility.CleanDate( srcRow["LastInstDt"].ToString( ) ) , lnStatusConfig.lnStatusUpToDate );
                                        if( ds != null && ds.Tables[0].Rows.Count !=0)
                                        {
                                            row["PRDSLABSLNO"] = ds.Tables[0].Rows[0]["SLNO"];
                                            row["PRDSLABID"] = ds.Tables[0].Rows[0]["PrdSlabTrDetID"];
                                            row["PRDSLABNAME"] = ds.Tables[0].Rows[0]["Name"];
                                            row["PRDSLABSUBID"] = ds.Tables[0].Rows[0]["PrdSlSubType"];
                                            row["PRDSLABSUBNAME"] = ds.Tables[0].Rows[0]["PrdSlSubTypeName"];
                                        }
                                    }
                                }
                            }
                            else if( lnStatusConfig.showLnODAmountSlab && srcRow["TOTOD"] != System.DBNull.Value )
                            {
                                if( lnStatusConfig.prdSlabTrID != null && lnStatusConfig.prdSlabTrID != string.Empty)
                                {
                                    // TOTOD is parsed as a decimal from its string form and
                                    // matched against the amount ranges of the configured slab.
                                    DataSet ds = prdSlabTr.getAmountSlab( lnStatusConfig.prdSlabTrID , decimal.Parse(srcRow["TOTOD"].ToString()));
                                    if( ds != null && ds.Tables[0].Rows.Count != 0 )
                                    {
                                        row["PRDSLABSLNO"] = ds.Tables[0].Rows[0]["SLNO"];
                                        row["PRDSLABID"] = ds.Tables[0].Rows[0]["PrdSlabTrDetID"];
                                        row["PRDSLABNAME"] = ds.Tables[0].Rows[0]["Name"];
                                        row["PRDSLABSUBID"] = ds.Tables[0].Rows[0]["PrdSlSubType"];
                                        row["PRDSLABSUBNAME"] = ds.Tables[0].Rows[0]["PrdSlSubTypeName"];
                                    }
                                }
                            }
                        }
                        //@Processing of other charges
                        if( lnStatusConfig.processOtherCharges )
                        {
                            // Runs for every processed row, even when no status row was returned.
                            // The charges are taken as of lnStatusUpToDate with no bill excluded.
                            row["TOTOTHCHARGE"] =(object) this.getTOTOTHCHARGE( row["AcParentId"].ToString( ) , row["AcMastId"].ToString( ) , lnStatusConfig.lnStatusUpToDate , null );
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the outstanding other-charge amount as a positive number, read from the summed
        /// Bal column of the first table.
        /// </summary>
        public decimal getTOTOTHCHARGE( string acParentId , string acmastID , string asondate , string excludeBillMastID )
        {
            LnOtherCharges lnOtherChrg = new LnOtherCharges( );
            DataSet ds = lnOtherChrg.getLnOthrChargeStatusByID( acParentId , acmastID , asondate , excludeBillMastID );
            decimal balAmount = 0;
            // A null DataSet or an empty first table gives 0 without calling Compute.
            if( ds != null && ds.Tables[0].Rows.Count != 0 )
            {
                // Sum over all rows; Compute returns DBNull when every Bal is null, and that is
                // treated as 0.
                object balCompute = ds.Tables[0].Compute( "Sum(Bal)" , "1=1" );
                decimal sumBalAmt = balCompute == System.DBNull.Value ? 0 : decimal.Parse( balCompute.ToString( ) );
                // Only a negative total counts as owed. Bal rows of -300 and 100 sum to -200, so
                // 200 is returned; a total of 50 returns 0.
                balAmount = sumBalAmt < 0 ? System.Math.Abs( sumBalAmt ) : 0;
            }
            return balAmount;
        }
        public void fillLoanPeriodSlabByID( DataRow mySouceRow , string prdSlabTrId , string paraODDt , string paraStatusDt )
        {
            // A null or empty overdue date leaves the row untouched; otherwise the period slab is
            // found from that cleaned date up to paraStatusDt.
            if( paraODDt == null || paraODDt == string.Empty || paraODDt == "" )
            {
            }
            else
            {
                PrdSlabTr prdSlabTr = new PrdSlabTr( );
                // getPeriodSlab receives the overdue date after Common.Utility.CleanDate, while
                // the status date is passed as given.
                DataSet ds = prdSlabTr.getPeriodSlab( prdSlabTrId , Common.Utility.CleanDate( paraODDt ) , paraStatusDt );
                if( ds != null && ds.Tables[0].Rows.Count != 0 )
                {
                    mySouceRow["PRDSLABSLNO"] = ds.Tables[0].Rows[0]["SLNO"];
                    mySouceRow["PRDSLABID"] = ds.Tables[0].Rows[0]["PrdSlabTrDetID"];
                    mySouceRow["PRDSLABNAME"] = ds.Tables[0].Rows[0]["Name"];
                    mySouceRow["PRDSLABSUBID"] = ds.Tables[0].Rows[0]["PrdSlSubType"];
                    mySouceRow["PRDSLABSUBNAME"] = ds.Tables[0].Rows[0]["PrdSlSubTypeName"];
                    // Unlike fillLoanStatus, this also copies the two provision columns and the
                    // print order, so the target row must have those columns.
                    mySouceRow["Provision1"]=ds.Tables[0].Rows[0]["Provision1"];
                    mySouceRow["Provision2"]=ds.Tables[0].Rows[0]["Provision2"];
                    mySouceRow["PrdPrintOrder"] = ds.Tables[0].Rows[0]["PrintOrder"];
                }
            }
        }
        public void fillLoanPeriodSlab( DataRow mySouceRow , LnStatusConfig lnStatusConfig , string paraODDt , string paraStatusDt )
        {
            // Uses the slab id from the config; any other config field has no effect here.
            this.fillLoanPeriodSlabByID( mySouceRow , lnStatusConfig.prdSlabTrID , paraODDt , paraStatusDt );
        }
        public DataSet getLnStatusALL( string condiString , string balCondi , string statusUpToDate , string statusCondi , string orderString , LnStatusConfig lnStatusConfig, string strLocId , string yrStartDt , string bookBeginDT )
        {
            LoanMast mast = new LoanMast( );
            // The config is passed into LoanMast as well, so the same object shapes both the row
            // query and the status fill.
            DataSet ds = mast.getLoanMastStatusByCondi( condiString , balCondi , statusUpToDate , orderString , lnStatusConfig , yrStartDt );
            this.fillLoanStatus( ds , lnStatusConfig , strLocId , bookBeginDT );
            return ds;
        }
        public DataSet getLnStatusALLCIBIL( string condiString , string balCondi , string statusUpToDate , string statusCondi , string orderString , LnStatusConfig lnStatusConfig, string strLocId , string yrStartDt , string bookBeginDT )
        {
            LoanMast mast = new LoanMast( );
            // Same flow as getLnStatusALL, but rows come from LoanMast's CIBIL query.
            DataSet ds = mast.getLoanMastStatusByCondiCIBIL( condiString , balCondi , statusUpToDate , orderString , lnStatusConfig , yrStartDt );
            this.fillLoanStatus( ds , lnStatusConfig , strLocId , bookBeginDT );
            return ds;
        }
        public DataSet getClosedLnStatusALLCIBIL( string condiString , string balCondi , string statusUpToDate , string statusCondi , string orderString , LnStatusConfig lnStatusConfig, string strLocId , string yrStartDt , string bookBeginDT,string strCloseFromDt , string strCloseToDt )
        {
            LoanMast mast = new LoanMast( );
            // Same flow for closed loans, with the closing date range passed to LoanMast.
            DataSet ds = mast.getClosedLoanMastStatusByCondiCIBIL( condiString , balCondi , statusUpToDate , orderString , lnStatusConfig , yrStartDt,strCloseFromDt,strCloseToDt );
            this.fillLoanStatus( ds , lnStatusConfig , strLocId , bookBeginDT );
            return ds;
        }
        public DataSet getMemberLnStatusALL( string condiString , string balCondi , string shareBalCondi , string statusUpToDate , string statusCondi , string orderString , LnStatusConfig lnStatusConfig, string strLocId , string yrStartDt , string bookBeginDT )
        {
            LoanMast mast = new LoanMast( );
            // Member variant: the share balance condition is forwarded to LoanMast with the loan
            // balance condition.
            DataSet ds = mast.getMemberLoanMastStatusByCondi( condiString , balCondi , shareBalCondi , statusUpToDate , orderString , lnStatusConfig , yrStartDt );
            this.fillLoanStatus( ds , lnStatusConfig , strLocId , bookBeginDT );
            return ds;
        }
        public DataSet getAllMemberWithLoanStatusByCondi( string shareFiltreString , string loanFilterString , string shareBalCondiString , string loanBalCondiString , string statusDate , string orderString , LnStatusConfig lnStatusConfig, string strLocID , string yrStartDt , string bookBeginDT )
        {
            LoanStatusDB lnStatus = new LoanStatusDB( );
            // Rows come from LoanStatusDB with separate share and loan filters, then every table
            // is filled with status.
            DataSet ds = lnStatus.getAllMemberWithLoanStatusByCondi( shareFiltreString , loanFilterString ,shareBalCondiString , loanBalCondiString , statusDate , orderString , lnStatusConfig , yrStartDt );
            this.fillLoanStatus( ds , lnStatusConfig , strLocID , bookBeginDT );
            return ds;
        }
        public DataSet getLnStatusALLWithNextRcpt( string condiString , string balCondi , string statusUpToDate , string statusCondi , string orderString , LnStatusConfig lnStatusConfig , string strLocId , string rcptfdt , string rcpttdt , string yrStartDt , string bookBeginDT )
        {
            LoanMast mast = new LoanMast( );
            // The receipt date range goes only to the row query; the status fill uses the config's
            // dates.
            DataSet ds = mast.getLoanMastStatusByCondiWithNextRcpt( condiString , balCondi , statusUpToDate , orderString , lnStatusConfig , rcptfdt , rcpttdt , yrStartDt );
            this.fillLoanStatus( ds , lnStatusConfig , strLocId , bookBeginDT );
            return ds;
        }
        public DataSet getDCBLnStatusALL( string condiString , string dcbFromDt , string dcbToDt , string statusCondi , string orderString , LnStatusConfig lnStatusConfig , string strLocId , string yrStartDt , string bookBeginDT )
        {
            LoanMast mast = new LoanMast( );
            // The DCB from and to dates replace the balance condition and status date of the other
            // queries.
            DataSet ds = mast.getDCBLoanMastStatusByCondi( condiString , dcbFromDt , dcbToDt , orderString , lnStatusConfig , yrStartDt );
            this.fillLoanStatus( ds , lnStatusConfig , strLocId , bookBeginDT );
            return ds;
        }
        public DataSet getLnStatusByID( string acsubID , LnStatusConfig lnStatusConfig ,string strLocID ,string bookBeginDT )
        {
            // Order matters: the config must be filled for this loan before getlnStatus runs, and
            // getlnStatus writes into the dataset passed by ref.
            DataSet statusDataSet = this.createOutputDataset( );
            this.setlnStatusConfigByID( acsubID , lnStatusConfig );
            this.getlnStatus( lnStatusConfig , ref statusDataSet , strLocID , bookBeginDT );
            return statusDataSet;
        }
        public DataSet getLnStatusWIPDSByID( string acSubID , string statusUpToDate, string strLocID, string bookBeginDT )
        {
            // Uses a fresh config with only the status date and interest flag set. The interest
            // date is left empty, so setlnStatusConfigByID sets it to the cleaned status date.
            LnStatusConfig statusConfig = new LnStatusConfig( );
            statusConfig.lnStatusUpToDate = statusUpToDate;
            statusConfig.processInterest=true;
            this.setlnStatusConfigByID( acSubID , statusConfig );
            int recd = 0;
            object errormsg = null;
            // The record count and error message returned by ref are discarded; only the DataSet
            // is returned.
            return this.getLnStatusWIPDS( statusConfig , ref recd , ref errormsg ,strLocID , bookBeginDT );
        }
        private void setlnStatusConfigByID(string acSubID,LnStatusConfig lnStatusConfig)
        {
            LoanBase theLoanMasterTable=new LoanBase();
            // Reads the first row of the loan feature data. If the id matches nothing, Rows[0]
            // throws.
            DataSet ds=theLoanMasterTable.getLoanMastFeature(acSubID);
            DataRow theLoanRow=ds.Tables[0].Rows[0];
            lnStatusConfig.lnAcSuperId=theLoanRow["AcSuperId"].ToString();
            lnStatusConfig.lnAcActId=theLoanRow["AcActId"].ToString();
            
            // lnAcmastId takes the loan's AcParentId, and all later per-account configuration
            // lookups in setLnStatusConfig key on it.
            lnStatusConfig.lnAcmastId=theLoanRow["AcParentId"].ToString();			
            lnStatusConfig.lnAcSubId=acSubID;
            lnStatusConfig.lnAcSubLocID = theLoanRow["LocId"].ToString();
            // These flags are parsed with int.Parse from the row's text, so a DBNull or
            // non-numeric value throws.
            lnStatusConfig.lnIntTrToPrince=int.Parse(theLoanRow["intToPr"].ToString());
            lnStatusConfig.lnIsClosed=int.Parse(theLoanRow["IsClosed"].ToString());
            lnStatusConfig.lnIntType=int.Parse(theLoanRow["IntType"].ToString());
            lnStatusConfig.lnRepayType=int.Parse(theLoanRow["IsMultiRepay"].ToString());
            // The status date is cleaned before the check below, because an empty interest date is
            // set straight from it.
            lnStatusConfig.lnStatusUpToDate=Common.Utility.CleanDate(lnStatusConfig.lnStatusUpToDate);
            lnStatusConfig.loantype=int.Parse( theLoanRow["LoanType"].ToString());
            lnStatusConfig.lnIsmultirepay = int.Parse(theLoanRow["Ismultirepay"].ToString());

            // An empty interest date defaults to the status date; a given one is cleaned
            // separately, so the two can differ.
            if(lnStatusConfig.lnIntUpToDate==null ||lnStatusConfig.lnIntUpToDate==string.Empty)
            {
                lnStatusConfig.lnIntUpToDate=lnStatusConfig.lnStatusUpToDate;
            }
            else
            {
                lnStatusConfig.lnIntUpToDate=Common.Utility.CleanDate(lnStatusConfig.lnIntUpToDate);
            }
            
            // Runs last because it needs the account id, activity id, sub-account id and
            // multi-repay flag set above.
            this.setLnStatusConfig(lnStatusConfig);
        }
        private void setLnStatusConfig(LnStatusConfig lnStatusConfig)
        {
            // Both interest-on-charges flags are reset to 0 first, so a config reused across rows
            // does not keep the previous loan's flags. Fields assigned only inside branches below
            // keep any earlier value.
            ConfigMast myConfig=new ConfigMast();
            lnStatusConfig.processLnIntOnOdCharges = 0;
            lnStatusConfig.processLnIntOnOtherCharges = 0;
            //@If its CCL,then We need to know the Day of the month on which Each issue is repaibale.IE will be used for interest calc.
            if(lnStatusConfig.lnAcActId == "#LCCL")
            {
                // The CCL value is read from a global config and parsed from its string form.
                lnStatusConfig.lnCCLRpaydtforeachIssue=int.Parse(myConfig.getConfigNByID("#CM696").ToString());
            }
            //As per the new requirement.Interest calculation prd type will come at loan level with exceptions for CCL and BCCL.
            //Accordingly if the calc type is daywise then for CC and BCC the arrear periods need to be merged wth CCL and BCCL.
            lnStatusConfig.loanIntCalcPrdType = (int)myConfig.getAcConfigNByAcMastID("#CM549", lnStatusConfig.lnAcmastId);				

            //we need to check the config even if the interest is not processed because interest processing may be overrided by
            //the Interest process UI.
            	
            //@WATCHOUT>>Configurations for deciding,wheter to calculate interest for odcharges or not is put into the original config stucture of loan mast.
            //Intereset for AD - Start
            if( ( int )myConfig.getAcConfigNByAcMastID( "#CM427" , lnStatusConfig.lnAcmastId ) == 1 )
            {
                // Sanction date is read only when the account enables #CM427.
                LoanMast loanMast = new LoanMast( );
                string dtLoanSanctioned = loanMast.getLoanSancDate( lnStatusConfig.lnAcSubId );				
                DateTime actAsOnDate = myConfig.getConfigDByID( "#CM831" );  //@Date from which CM for int on od charges is effective
          
                // Enabled only for loans sanctioned on or after the configured date; a loan
                // sanctioned the day before stays at 0.
                if( System.DateTime.Parse( dtLoanSanctioned ).Date >= actAsOnDate.Date )
                {
                    lnStatusConfig.processLnIntOnOdCharges = 1;
                    lnStatusConfig.lnIntOnODChargesCalcType= (int)myConfig.getAcConfigNByAcMastID("#CM487",lnStatusConfig.lnAcmastId);
                    lnStatusConfig.lnIntOnODChargesIntType= (int)myConfig.getConfigNByID("#CM489");
                    // Calc types 1 and 3 read a grace period, and type 2 reads a due period and
                    // balance choice. Any other value sets neither.
                    if(lnStatusConfig.lnIntOnODChargesCalcType==1 || lnStatusConfig.lnIntOnODChargesCalcType==3)
                    {
                        lnStatusConfig.lnIntOnOdChargesGracePeriod=(int)myConfig.getConfigNByID("#CM429");
                    }
                    else if (lnStatusConfig.lnIntOnODChargesCalcType==2)
                    {
                        lnStatusConfig.lnIntOnODChargesDuePeriod=(int)myConfig.getConfigNByID("#CM488");		
                        lnStatusConfig.lnIntOnODChargesForWhatBal=(int)myConfig.getConfigNByID("#CM498");
                    }
                }
            }
            //Int on OD charges - End
                        
            //Interest charged on other charges exist - Start
            if( ( int )myConfig.getAcConfigNByAcMastID( "#CM428" , lnStatusConfig.lnAcmastId ) == 1 )
            {
                // Set only when the account-level #CM428 value is exactly 1.
                lnStatusConfig.processLnIntOnOtherCharges = 1;
            }
            //Interest charged on other charges exist - End

            
            //Penality interest calc system <OverDues or Default>
            lnStatusConfig.lnPenalIntCalcSystem = (int)myConfig.getAcConfigNByAcMastID("#CM527",lnStatusConfig.lnAcmastId);
            
            //Rebate -Start
            
            lnStatusConfig.processRebateInterest =(int) myConfig.getAcConfigNByAcMastID("#CM718",lnStatusConfig.lnAcmastId);
            // The rebate calc type and OD grace days are read only when account-level rebate
            // processing is 1.
            if(lnStatusConfig.processRebateInterest==1)
            {
                lnStatusConfig.rebateIntCalcType = (int)myConfig.getConfigNByID("#CM508");					
                lnStatusConfig.rebateCalcOdGraceDays = (int)myConfig.getConfigNByID("#CM802");					
            }
            //Rebate -End
            
            //Interest adjustment for min int days - Start
            lnStatusConfig.lnIntIgnoreExcessMinInt = (int)myConfig.getAcConfigNByAcMastID("#CM656",lnStatusConfig.lnAcmastId);
            // The min-interest days are loaded only when both the account flag and the global
            // event value are 1.
            if(lnStatusConfig.lnIntIgnoreExcessMinInt == 1)
            {
                lnStatusConfig.lnMinIntEvent = (int)myConfig.getConfigNByID("#CM514");
                if(lnStatusConfig.lnMinIntEvent==1)
                {
                    lnStatusConfig.lnMinIntDays = (int)myConfig.getAcConfigNByAcMastID("#CM251",lnStatusConfig.lnAcmastId);				
                }
            }
            // The renewal flag is read only when interest is processed and the loan is not
            // multi-repay.
            if(lnStatusConfig.processInterest)
            {
                //@Renwal periods - Start
                if(lnStatusConfig.lnIsmultirepay==0)
                {
                    lnStatusConfig.isRenwalEnabled=(int)myConfig.getAcConfigNByAcMastID("#CM715",lnStatusConfig.lnAcmastId);
                }
                //@Renwal periods - End
            }
            // Accounts with #LCCL or #LBCCL activity do not have this value assigned here.
            if (lnStatusConfig.lnAcActId != "#LCCL" && lnStatusConfig.lnAcActId != "#LBCCL")
            {
                lnStatusConfig.lnIntTrToPrinceODDtType = (int)myConfig.getAcConfigNByAcMastID("#CM747", lnStatusConfig.lnAcmastId);
            } 
        }
    }
}
