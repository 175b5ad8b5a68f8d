/*
 * Reads report data for vendor branches, routes and bank records. Every method opens a new
 * db_dalviDorEntities context, stores it in the shared context field and returns a materialized
 * list. The vendor and route reports first look up one parent row, then keep only its verified
 * entries within an inclusive date range. The cheque reports query BANK_RECORDS directly. For
 * those, a RouteID of -1 covers every route, and results are ordered newest CASH_DATE first.
 */
using DATAMODEL.CUSTOM_MODEL;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BusinessEntities.EntityBO
{
    public class ReportsBO
    {
        DATAMODEL.db_dalviDorEntities context;
        /// <summary>
        /// Returns an empty list when no branch has V_BranchID. Both date bounds are inclusive and
        /// compare full date-time values, so an E_date of midnight keeps entries stamped exactly at
        /// that midnight but drops later ones that day.
        /// </summary>
        public List<DATAMODEL.VENDOR_ROUTE_ENTRY> GetVendorReports(int V_BranchID, DateTime S_date, DateTime E_date)
        {
            List<DATAMODEL.VENDOR_ROUTE_ENTRY> list = new List<DATAMODEL.VENDOR_ROUTE_ENTRY>();
            context = new DATAMODEL.db_dalviDorEntities();

            var vb = context.VENDOR_BRANCH.Where(v => v.VENDOR_BRANCH_ID == V_BranchID).FirstOrDefault();

            if (vb!=null)
            {
                list = vb.VENDOR_ROUTE_ENTRY.Where(v => v.IS_VERIFY == true && v.ROUTE_ENTREES.ENTRY_DATE >= S_date && v.ROUTE_ENTREES.ENTRY_DATE <= E_date).ToList();
            }
            // Sorting is applied after filtering, oldest ENTRY_DATE first, so callers get a
            // chronological list even when the branch lookup failed and the list is empty.
            return list.OrderBy(o => o.ROUTE_ENTREES.ENTRY_DATE).ToList();
        }

        /// <summary>
        /// Same lookup-then-filter pattern as GetVendorReports, applied to the route's own entries,
        /// but the result is returned without any sorting.
        /// </summary>
        public List<DATAMODEL.ROUTE_ENTREES> GetRouteReports(int RouteID, DateTime S_date, DateTime E_date)
        {
            List<DATAMODEL.ROUTE_ENTREES> list = new List<DATAMODEL.ROUTE_ENTREES>();
            context = new DATAMODEL.db_dalviDorEntities();

            var route = context.ROUTES.Where(rt => rt.ROUTE_ID == RouteID).FirstOrDefault();

            if (route != null)
            {
                list = route.ROUTE_ENTREES.Where(v => v.IS_VERIFY == true && v.ENTRY_DATE >= S_date && v.ENTRY_DATE <= E_date ).ToList();
            }
            return list;
        }

        /// <summary>
        /// Returns the vendor branches linked to the route, or an empty list when the route ID
        /// matches nothing, because the null-conditional skips ToList and the coalesce supplies the
        /// empty list.
        /// </summary>
        public List<DATAMODEL.VENDOR_BRANCH> GetLeavesReport(int ROUTEID)
        {
            context = new DATAMODEL.db_dalviDorEntities();
            var list = context.ROUTES.Where(r => r.ROUTE_ID == ROUTEID).FirstOrDefault()?.VENDOR_BRANCH.ToList() ?? new List<DATAMODEL.VENDOR_BRANCH>();
            return list;
        }

        public List< DATAMODEL.BANK_RECORDS> getCancelcheques(int RouteID)
        {
            context = new DATAMODEL.db_dalviDorEntities();
            // -1 is the all-routes value; any other ID filters through each record's branch to
            // that branch's route, so records whose branch is on another route are excluded.
            if (RouteID!=-1)
            {
                var list = context.BANK_RECORDS.Where(bnk => bnk.STATUS == 0 && bnk.VENDOR_BRANCH.ROUTE.ROUTE_ID==RouteID).OrderByDescending(bk=> bk.CASH_DATE).ToList();
                return list;
            }
            else
            {
                var list = context.BANK_RECORDS.Where(bnk => bnk.STATUS == 0).OrderByDescending(bk => bk.CASH_DATE).ToList();
                return list;
            }
           
        }

        public List<DATAMODEL.BANK_RECORDS> getReplacedcheques(int RouteID)
        {
            context = new DATAMODEL.db_dalviDorEntities();
            if (RouteID != -1)
            {
                // A record counts here when its CHEQUE_NO contains an opening or a closing
                // parenthesis; STATUS is not checked, so the same record can also show up in the
                // other cheque reports.
                var list = context.BANK_RECORDS.Where(bnk => (bnk.CHEQUE_NO.Contains("(")
                  || bnk.CHEQUE_NO.Contains(")")) && bnk.VENDOR_BRANCH.ROUTE.ROUTE_ID == RouteID).OrderByDescending(bk => bk.CASH_DATE).ToList();
                return list;
            }
            else
            {
                var list = context.BANK_RECORDS.Where(bnk => bnk.CHEQUE_NO.Contains("(") 
                    || bnk.CHEQUE_NO.Contains(")")).OrderByDescending(bk => bk.CASH_DATE).ToList();
                return list;
            }
           
        }

        /// <summary>
        /// The paid and due reports both require STATUS == 1 and split on the current time:
        /// CASH_DATE strictly before DateTime.Now here, strictly after it in getDuecheques, so a
        /// record whose CASH_DATE equals the query instant falls into neither list.
        /// </summary>
        public List<DATAMODEL.BANK_RECORDS> getPaidcheques(int RouteID)
        {
            context = new DATAMODEL.db_dalviDorEntities();

            if (RouteID != -1)
            {
                var list = context.BANK_RECORDS.Where(bnk => bnk.CASH_DATE < DateTime.Now && bnk.VENDOR_BRANCH.ROUTE.ROUTE_ID == RouteID 
                && bnk.STATUS == 1).OrderByDescending(bk => bk.CASH_DATE).ToList();
                return list;
            }
            else
            {
                var list = context.BANK_RECORDS.Where(bnk => bnk.CASH_DATE < DateTime.Now && bnk.STATUS == 1).OrderByDescending(bk => bk.CASH_DATE).ToList();
                return list;
            }
        }

        public List<DATAMODEL.BANK_RECORDS> getDuecheques(int RouteID)
        {
            context = new DATAMODEL.db_dalviDorEntities();
            if (RouteID != -1)
            {
                var list = context.BANK_RECORDS.Where(bnk => bnk.CASH_DATE > DateTime.Now && bnk.VENDOR_BRANCH.ROUTE.ROUTE_ID == RouteID && bnk.STATUS == 1).OrderByDescending(bk => bk.CASH_DATE).ToList();
                return list;
            }
            else
            {
                var list = context.BANK_RECORDS.Where(bnk => bnk.CASH_DATE > DateTime.Now && bnk.STATUS == 1).OrderByDescending(bk => bk.CASH_DATE).ToList();
                return list;
            }
        }


        
    }
}
