/*
 * Builds vendor ledger summaries for a date range from bank records, payments and verified route
 * entries. Each summary has an opening balance and the period's advances, deliveries and remaining
 * balance. The route method builds one summary per branch on a route, and the vendor method builds
 * one for a single active branch. Both use the same formulas and create a new context on each
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DATAMODEL;


namespace BusinessEntities.EntityBO
{
	public class Ledger
	{
		/// <summary>
		/// Replaced on every call, so it only ever holds the context of the latest query.
		/// </summary>
		db_dalviDorEntities context;
		#region Select Date Ledger


		/// <summary>
		/// Includes inactive branches, since only ROUTE_ID is filtered, and returns an empty list
		/// when the route has no branches.
		/// </summary>
		public List<DATAMODEL.CUSTOM_MODEL.VLedgerCM> GetRouteLedgersByID(int RouteID,DateTime S_date,DateTime E_date)
		{
			List<DATAMODEL.CUSTOM_MODEL.VLedgerCM> ledgers = new List<DATAMODEL.CUSTOM_MODEL.VLedgerCM>();
			context = new db_dalviDorEntities();
			List<VENDOR_BRANCH> Vendor_Branch = context.VENDOR_BRANCH.Where(vb => vb.ROUTE_ID == RouteID).ToList();


			foreach (VENDOR_BRANCH v in Vendor_Branch)
			{
				DATAMODEL.CUSTOM_MODEL.VLedgerCM ledger=new DATAMODEL.CUSTOM_MODEL.VLedgerCM();

				// First half of the opening balance: active bank records with STATUS 1 plus
				// payment advances, both dated strictly before S_date.
				ledger.Advance_Amount =(double)v.BANK_RECORDS.Where(bk => bk.IS_ACTIVE == true && bk.STATUS == 1 && bk.ISSUE_DATE < S_date).Sum(sm => sm.AMOUNT).Value + (double)v.PYMENTs.Where(p => p.TRANS_DATE < S_date).Sum(psm => psm.ADVANCE_AMOUNT).Value;

				// Both ends are inclusive, so a record on E_date but later than E_date's time of
				// day is left out.
				ledger.Select_Date_Advance_Amount = (double)v.BANK_RECORDS.Where(bk => bk.IS_ACTIVE == true && bk.STATUS == 1 && bk.ISSUE_DATE >= S_date && bk.ISSUE_DATE <= E_date).Sum(sm => sm.AMOUNT).Value + (double)v.PYMENTs.Where(p => p.TRANS_DATE >= S_date && p.TRANS_DATE <= E_date).Sum(psm => psm.ADVANCE_AMOUNT).Value;

				// Subtracts the value of verified deliveries (weight times rate) before S_date,
				// turning Advance_Amount into the opening balance.
				ledger.Advance_Amount = ledger.Advance_Amount - v.VENDOR_ROUTE_ENTRY.Where(re => re.IS_VERIFY == true && re.ROUTE_ENTREES.ENTRY_DATE < S_date).Sum(re => (re.V_WEIGHT * re.RATE)).Value ;
					
				ledger.Total_Amount = v.VENDOR_ROUTE_ENTRY.Where(re => re.IS_VERIFY == true && re.ROUTE_ENTREES.ENTRY_DATE >= S_date && re.ROUTE_ENTREES.ENTRY_DATE <= E_date).Sum(re => (re.V_WEIGHT * re.RATE)).Value;
				
				ledger.Total_Weight =v.VENDOR_ROUTE_ENTRY.Where(re => re.IS_VERIFY == true && re.ROUTE_ENTREES.ENTRY_DATE >= S_date && re.ROUTE_ENTREES.ENTRY_DATE <= E_date).Sum(re => (re.V_WEIGHT)).Value  ;

				ledger.CONTRACT_TYPE = v.CONTRACT_TYPE.Value;
				ledger.ADDRESS = v.ADDRESS;
				ledger.V_NAME = v.VBNAME;
				ledger.V_BRANCH_ID = v.VENDOR_BRANCH_ID;
				ledger.RouteName = v.ROUTE.NAME;
				ledger.VENDOR_ID = v.VENDOR_ID.Value;
				// For example, bank 500 plus payments 200 before the start, minus 10 × 30 of
				// earlier deliveries, gives an opening of 400; adding 100 of period advances and
				// subtracting 250 of period deliveries gives 250.
				ledger.Remaining_Amount = ledger.Advance_Amount + ledger.Select_Date_Advance_Amount - ledger.Total_Amount;
				ledgers.Add(ledger);
			}
				return ledgers;
		}

			public DATAMODEL.CUSTOM_MODEL.VLedgerCM GetVendorLedgerByID(int V_BranchID, DateTime S_date, DateTime E_date)
			{
				DATAMODEL.CUSTOM_MODEL.VLedgerCM oLedger_CostumModel = new DATAMODEL.CUSTOM_MODEL.VLedgerCM();
				context = new db_dalviDorEntities();
				// Unknown or inactive branch IDs give null here, unlike the route query, which
				// ignores IS_ACTIVE.
				VENDOR_BRANCH v = context.VENDOR_BRANCH.Where(vb => vb.VENDOR_BRANCH_ID == V_BranchID && vb.IS_ACTIVE == true).FirstOrDefault();
				if (v != null)
				{
					

					oLedger_CostumModel.Advance_Amount = (double)v.BANK_RECORDS.Where(bk => bk.IS_ACTIVE == true && bk.STATUS == 1 && bk.ISSUE_DATE < S_date).Sum(sm => sm.AMOUNT).Value + (double)v.PYMENTs.Where(p => p.TRANS_DATE < S_date).Sum(psm => psm.ADVANCE_AMOUNT).Value;

					oLedger_CostumModel.Select_Date_Advance_Amount = (double)v.BANK_RECORDS.Where(bk => bk.IS_ACTIVE == true && bk.STATUS == 1 && bk.ISSUE_DATE >= S_date && bk.ISSUE_DATE <= E_date).Sum(sm => sm.AMOUNT).Value + (double)v.PYMENTs.Where(p => p.TRANS_DATE >= S_date && p.TRANS_DATE <= E_date).Sum(psm => psm.ADVANCE_AMOUNT).Value;

					oLedger_CostumModel.Advance_Amount = oLedger_CostumModel.Advance_Amount - v.VENDOR_ROUTE_ENTRY.Where(re => re.IS_VERIFY == true && re.ROUTE_ENTREES.ENTRY_DATE < S_date).Sum(re => (re.V_WEIGHT * re.RATE)).Value;
					
					oLedger_CostumModel.Total_Amount = v.VENDOR_ROUTE_ENTRY.Where(re => re.IS_VERIFY == true && re.ROUTE_ENTREES.ENTRY_DATE >= S_date && re.ROUTE_ENTREES.ENTRY_DATE <=  E_date).Sum(re => (re.V_WEIGHT * re.RATE)).Value;
					
					oLedger_CostumModel.Total_Weight = v.VENDOR_ROUTE_ENTRY.Where(re => re.IS_VERIFY == true && re.ROUTE_ENTREES.ENTRY_DATE >= S_date && re.ROUTE_ENTREES.ENTRY_DATE <= E_date).Sum(re => (re.V_WEIGHT)).Value;

					oLedger_CostumModel.CONTRACT_TYPE = v.CONTRACT_TYPE.Value;
					oLedger_CostumModel.ADDRESS = v.ADDRESS;
					oLedger_CostumModel.V_NAME = v.VBNAME;
					oLedger_CostumModel.V_BRANCH_ID = v.VENDOR_BRANCH_ID;
					oLedger_CostumModel.RouteName = v.ROUTE.NAME;
					oLedger_CostumModel.VENDOR_ID = v.VENDOR_ID.Value;
					oLedger_CostumModel.Remaining_Amount = oLedger_CostumModel.Advance_Amount + oLedger_CostumModel.Select_Date_Advance_Amount - oLedger_CostumModel.Total_Amount;
				}
				// When no branch matched, the caller gets a model with default values, not null.
				return oLedger_CostumModel;
			}

			#endregion 



		}
	}
