/*
 * Tracks stationery serial ranges through Entity Framework: each stationery type has one main
 * stock range, blocks of serials are issued from it to routes as issue stock, and each issued
 * block is consumed by slips used in VENDOR_ROUTE_ENTRY or listed in CANCEL_SLIP. Most instance
 * methods create a new db_dalviDorEntities and store it in the shared context field, so a helper
 * called mid-method replaces that field for the caller. Remaining serials of an issued block are
 * its size minus used and cancelled slips, and the block's STATUS becomes 0 when that reaches
 * zero. AddIssueStockByStockID advances the main stock's CURRENT_START_SR past each block it
 * issues.
 */
using DATAMODEL;
using DATAMODEL.CUSTOM_MODEL;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BusinessEntities.EntityBO
{
    public class StationaryBO
    {
        /// <summary>
        /// Shared by most methods and overwritten at their start, so an entity loaded before a
        /// nested call stays tracked by the earlier context while later queries use the new one.
        /// </summary>
        DATAMODEL.db_dalviDorEntities context;
        /// <summary>
        /// Static shortcuts like this one build a throwaway instance per call, so they share no
        /// context with other callers.
        /// </summary>
        public static int GetTotalMainSt()
        {
            StationaryBO stationaryBo = new StationaryBO();
            return stationaryBo.GetTotalStationary();
        }
        public int GetTotalStationary()
        {
            context = new db_dalviDorEntities();
            int result = context.ST_MAIN_STOCK.Count();
            return result;
        }

        public static int GetTotalIssueSt()
        {
            StationaryBO stationaryBo = new StationaryBO();
            return stationaryBo.CountIssueStationar();
        }


        public int CountIssueStationar()
        {
            context = new db_dalviDorEntities();
            int result = context.ST_ISSUE_STOCK.Count();
            return result;
        }

        /// <summary>
        /// ST_ID is the main stock row's key, not a type id; returns false when no row has it.
        /// </summary>
        public bool AddnewMainStock(int ST_ID, int End_SR)
        {
            context = new db_dalviDorEntities();
            // Records the range as it was before the change (current start to old end) before the
            // main row is widened, and both writes go out in the single SaveChanges below.
            BP_MAIN_STOCK bp_form = new BP_MAIN_STOCK();
            ST_MAIN_STOCK stks = context.ST_MAIN_STOCK.Find(ST_ID);
            if (stks != null)
            {
                bp_form.BP_DATE = DateTime.Now;
                bp_form.START_SR = stks.CURRENT_START_SR;
                bp_form.END_SR = stks.END_M_SERIAL;
                bp_form.M_ST_ID = stks.ST_MAIN_STOCK_ID;
                context.BP_MAIN_STOCK.Add(bp_form);

                // Counts serials from the current start up to the new end inclusive, e.g. current
                // start 601 and End_SR 2000 give 1400.
                stks.CURRENT_STOCK = End_SR - stks.CURRENT_START_SR + 1;
                stks.END_M_SERIAL = End_SR;
                context.Entry(stks).State = System.Data.Entity.EntityState.Modified;
                context.SaveChanges();
                return true;
            }
            return false;

        }



        public List<StationaryCM> getMainStock()
        {
            context = new db_dalviDorEntities();
            List<StationaryCM> main_stock_type_lst = new List<StationaryCM>();
            // Inner join, so types with no main stock row are left out of the result.
            var stock_lst = context.STATIONARY_TYPES.Join(context.ST_MAIN_STOCK,
                st_type => st_type.ID,
                st_main => st_main.ST_TYPE_ID, (st_type, st_main) =>
                    new
                    {
                        ID = st_type.ID,
                        STATIONARY_NAME = st_type.STATIONARY_NAME,
                        ST_MAIN_STOCK_ID = st_main.ST_MAIN_STOCK_ID,
                        START_M_SERIAL = st_main.START_M_SERIAL,
                        END_M_SERIAL = st_main.END_M_SERIAL,
                        ST_TYPE_ID = st_main.ST_TYPE_ID,
                        DATE = st_main.DATE,
                        CURRENT_STOCK = st_main.CURRENT_STOCK,
                        CURRENT_START_SR = st_main.CURRENT_START_SR
                    }

                ).ToList();
            foreach (var stock in stock_lst)
            {
                StationaryCM stockCM = new StationaryCM();
                stockCM.ST_TYPE_ID = stock.ID;
                stockCM.STATIONARY_NAME = stock.STATIONARY_NAME;
                // Value throws InvalidOperationException if the column is null in any joined row.
                stockCM.START_M_SERIAL = stock.START_M_SERIAL.Value;
                stockCM.END_M_SERIAL = stock.END_M_SERIAL.Value;
                stockCM.CURRENT_STOCK = stock.CURRENT_STOCK.Value;
                stockCM.ST_MAIN_STOCK_ID = stock.ST_MAIN_STOCK_ID;
                stockCM.CURRENT_START_SR = stock.CURRENT_START_SR.Value;
                stockCM.DATE = stock.DATE.Value;
                main_stock_type_lst.Add(stockCM);
            }
            return main_stock_type_lst;

        }


        public void getIssueStock()
        {
            context = new db_dalviDorEntities();
        }

        public void Issuee_Books(int start_serial, int End_serial)
        {
            context = new db_dalviDorEntities();
        }

        public List<STATIONARY_TYPES> getStationaryStock()
        {
            context = new db_dalviDorEntities();
            return context.STATIONARY_TYPES.ToList();
        }
        public static List<STATIONARY_TYPES> getAllStock()
        {
            StationaryBO stationaryBo = new StationaryBO();
            return stationaryBo.getStationaryStock();
        }
        /// <summary>
        /// Here st_ID is a stationery type id; a type has at most one main stock row, which is
        /// created once and later overwritten rather than duplicated.
        /// </summary>
        public bool AddnewStock(int st_Serial, int End_Serial, int st_ID)
        {
            try
            {
                context = new db_dalviDorEntities();
                ST_MAIN_STOCK stk = new ST_MAIN_STOCK();

                ST_MAIN_STOCK Search_This_Stock = context.ST_MAIN_STOCK.Where(m_stock => m_stock.ST_TYPE_ID == st_ID).FirstOrDefault();
                if (Search_This_Stock == null)
                {

                    // Inclusive count, e.g. serials 1 to 500 give 500.
                    stk.CURRENT_STOCK = End_Serial - st_Serial + 1;
                    stk.DATE = DateTime.Now;
                    stk.END_M_SERIAL = End_Serial;
                    stk.START_M_SERIAL = st_Serial;
                    stk.CURRENT_START_SR = st_Serial;
                    stk.ST_TYPE_ID = st_ID;
                    context.ST_MAIN_STOCK.Add(stk);
                    context.SaveChanges();
                    return true;
                }
                else if (Search_This_Stock.CURRENT_STOCK == 0 && Search_This_Stock.END_M_SERIAL < st_Serial)
                {
                    stk = Search_This_Stock;
                    stk.CURRENT_STOCK = End_Serial - st_Serial + 1;
                    stk.DATE = DateTime.Now;
                    stk.END_M_SERIAL = End_Serial;
                    stk.START_M_SERIAL = st_Serial;
                    stk.CURRENT_START_SR = st_Serial;
                    stk.ST_TYPE_ID = st_ID;
                    context.Entry(stk).State = System.Data.Entity.EntityState.Modified;
                    context.SaveChanges();
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;

            }
        }


        /// <summary>
        /// Looks up by type id and returns START_M_SERIAL, not CURRENT_START_SR; throws
        /// NullReferenceException when the type has no main stock row.
        /// </summary>
        public Int64 getCurrentStartSerialByStockID(int id)
        {
            context = new db_dalviDorEntities();
            ST_MAIN_STOCK Search_This_Stock = context.ST_MAIN_STOCK.Where(m => m.ST_TYPE_ID == id).FirstOrDefault();
            return Search_This_Stock.START_M_SERIAL.Value;
        }
        public Int64 getCurrentEndSerialByStockID(int id)
        {
            context = new db_dalviDorEntities();
            ST_MAIN_STOCK Search_This_Stock = context.ST_MAIN_STOCK.Where(m => m.ST_TYPE_ID == id).FirstOrDefault();
            return Search_This_Stock.END_M_SERIAL.Value;
        }

        public ST_MAIN_STOCK GetmainStockByID(int St_mID)
        {
            context = new db_dalviDorEntities();
            ST_MAIN_STOCK single_m_stock = context.ST_MAIN_STOCK.Where(m => m.ST_MAIN_STOCK_ID == St_mID).FirstOrDefault();
            return single_m_stock;
        }


        /// <summary>
        /// Returns null rather than an empty list when the query throws.
        /// </summary>
        public List<CANCEL_SLIP> GetAllCancelSlipByIssueStkID(int ISSueStkID)
        {
            try
            {
                context = new db_dalviDorEntities();
                return context.CANCEL_SLIP.Where(m => m.ISSUE_ST_ID == ISSueStkID).ToList();

            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// SLIP_NO of -1 marks an entry that used no slip, so it is not counted as a used serial.
        /// </summary>
        public List<Int64> GetAllUsedSlipdsByISSueID(int ISSuseID)
        {
            context = new db_dalviDorEntities();
            List<Int64> lst_sl = new List<Int64>();
            List<int?> res = context.VENDOR_ROUTE_ENTRY.Where(vrt => vrt.ISSUE_ST_ID == ISSuseID && vrt.SLIP_NO != -1).Select(vrt => vrt.SLIP_NO).ToList();
            foreach (var slp in res)
            {
                lst_sl.Add(slp.Value);
            }
            return lst_sl;
        }
        public ST_ISSUE_STOCK getStationaryByID(int St_ID)
        {
            context = new db_dalviDorEntities();
            ST_ISSUE_STOCK issueStock = context.ST_ISSUE_STOCK.Where(st => st.ST_ISSUE_STK_ID == St_ID).FirstOrDefault();
            return issueStock;
        }

        /// <summary>
        /// Returns active ranges for the route, at most two, matching the two-active limit in
        /// AddIssueStockByStockID; with no ordering, which two come back is left to the database
        /// when more exist.
        /// </summary>
        public List<ST_ISSUE_STOCK> GetAllIssueStationary(int RouteID)
        {
            try
            {
                context = new db_dalviDorEntities();
                List<ST_ISSUE_STOCK> st_lst = context.ST_ISSUE_STOCK.Where(m => m.ROUTE_ID == RouteID && m.STATUS == 1).Take(2).ToList();
                return st_lst;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Joins through the issue row's main stock to reach the type, newest issue first, so an
        /// issue is listed once per type it matches.
        /// </summary>
        public List<StationaryIssueCM> getISSueStock()
        {
            context = new db_dalviDorEntities();
            List<StationaryIssueCM> st_lst = new List<StationaryIssueCM>();
            var issuedStocks = context.STATIONARY_TYPES.Join(context.ST_ISSUE_STOCK,
                st_type => st_type.ID,
                st_issue => st_issue.ST_MAIN_STOCK.ST_TYPE_ID, (st_type, st_issue) =>
                     new
                     {
                         ID = st_type.ID,
                         STATIONARY_NAME = st_type.STATIONARY_NAME,
                         ST_ISSUE_STK_ID = st_issue.ST_ISSUE_STK_ID,
                         START_ISSUE_SERIAL = st_issue.START_ISSUE_SERIAL,
                         END_ISSUE_SERIAL = st_issue.END_ISSUE_SERIAL,
                         DATE = st_issue.DATE,
                         ROUTE_ID = st_issue.ROUTE_ID,
                         STATUS = st_issue.STATUS
                     }


                    ).OrderByDescending(z => z.DATE).ToList();




            foreach (var stock in issuedStocks)
            {

                // Inclusive size of the issued block, e.g. 1 to 100 gives 100.
                Int64 total_serial = stock.END_ISSUE_SERIAL.Value - stock.START_ISSUE_SERIAL.Value + 1;
                StationaryIssueCM stock_issue_objm = new StationaryIssueCM();
                // Throws NullReferenceException on the next lines if the issue refers to a route
                // that does not exist; this query runs on whatever context the previous
                // iteration's helper call left in the field.
                ROUTE rt = context.ROUTES.Where(rt1 => rt1.ROUTE_ID == stock.ROUTE_ID).FirstOrDefault();
                stock_issue_objm.ST_TYPE_ID = stock.ID;
                stock_issue_objm.RUOTE_ID = rt.ROUTE_ID;
                stock_issue_objm.ROUTE_NAME = rt.NAME;
                stock_issue_objm.STATIONARY_NAME = stock.STATIONARY_NAME;
                stock_issue_objm.START_ISSUE_SERIAL = stock.START_ISSUE_SERIAL.Value;
                stock_issue_objm.END_ISSUE_SERIAL = stock.END_ISSUE_SERIAL.Value;
                stock_issue_objm.STATUS = stock.STATUS.Value;
                stock_issue_objm.ST_ISSUE_STOCK_ID = stock.ST_ISSUE_STK_ID;
                // Remaining serials, e.g. a block of 100 with 10 used and 2 cancelled gives 88.
                stock_issue_objm.Current_Sr = total_serial - this.getcurrentIssueSrByID(stock.ST_ISSUE_STK_ID);
                stock_issue_objm.DATE = stock.DATE.Value;
                st_lst.Add(stock_issue_objm);
            }
            return st_lst;
        }

        /// <summary>
        /// Returns how many serials of the block are consumed (used plus cancelled), not a serial
        /// number.
        /// </summary>
        public long getcurrentIssueSrByID(int id)
        {
            context = new db_dalviDorEntities();
            int usedSlips = context.VENDOR_ROUTE_ENTRY.Where(vr => vr.ISSUE_ST_ID == id && vr.SLIP_NO != -1).Select(vr => vr.SLIP_NO).Count();
            int cancelledSlips = context.CANCEL_SLIP.Where(cn => cn.ISSUE_ST_ID == id).Select(cn => cn.CANCEL_NO).Count();
            return usedSlips + cancelledSlips;
        }


        /// <summary>
        /// issue_start_sr is the last serial of the new block: the block runs from the main stock's
        /// current start up to it. Returns false when the route still holds enough serials or
        /// already has two active blocks.
        /// </summary>
        public bool AddIssueStockByStockID(int st_type_ID, Int64 issue_start_sr, int Route_ID)
        {
            context = new db_dalviDorEntities();
            List<ST_ISSUE_STOCK> st_lst;
            long Rem_Serails = 0;
            int count_active_stock = 0;
            // ToList returns a list, empty when nothing matches, so with no active blocks
            // Rem_Serails and count_active_stock stay 0 and a new block is issued.
            if (context.ST_ISSUE_STOCK.Where(st_sr => st_sr.STATUS == 1 && st_sr.ROUTE_ID == Route_ID).OrderByDescending(st => st.ST_ISSUE_STK_ID).ToList() != null)
            {
                st_lst = context.ST_ISSUE_STOCK.Where(st_sr => st_sr.STATUS == 1 && st_sr.ROUTE_ID == Route_ID).OrderByDescending(st => st.ST_ISSUE_STK_ID).ToList();
                long used_slips = 0;
                long cncld_slps = 0;
                long rest = 0;
                foreach (var active_stock in st_lst)
                {
                    cncld_slps = GetAllCnceledSlipsByISSueSTID(active_stock.ST_ISSUE_STK_ID).Count() + cncld_slps;
                    used_slips = GetAllUsedSlipdsByISSueID(active_stock.ST_ISSUE_STK_ID).Count() + used_slips;
                    // Adds each block's inclusive size, e.g. 1001 to 1100 adds 100.
                    rest = (active_stock.END_ISSUE_SERIAL - (active_stock.START_ISSUE_SERIAL - 1)).Value + rest;
                    count_active_stock++;
                }
                // e.g. one active block of 100 with 30 used and 5 cancelled leaves 65, below 80,
                // so a second block is allowed.
                Rem_Serails = rest - (cncld_slps + used_slips);
            }
            if (Rem_Serails < 80 && count_active_stock < 2)
            {



                // Throws NullReferenceException if the type has no main stock row.
                ST_MAIN_STOCK s_m_stock = context.ST_MAIN_STOCK.Where(m_stk => m_stk.ST_TYPE_ID == st_type_ID).FirstOrDefault();
                Int64 strt_sr = s_m_stock.CURRENT_START_SR.Value;
                // e.g. current start 501, end 1000 and issue_start_sr 600 issue 501 to 600 and
                // leave the main stock starting at 601 with 400 serials.
                s_m_stock.CURRENT_START_SR = issue_start_sr + 1;
                s_m_stock.CURRENT_STOCK = s_m_stock.END_M_SERIAL - issue_start_sr;
                context.ST_MAIN_STOCK.Attach(s_m_stock);
                context.Entry(s_m_stock).State = System.Data.Entity.EntityState.Modified;
                // The main stock update is saved on its own, before the issue row is added and
                // saved in a second call.
                context.SaveChanges();
                ST_ISSUE_STOCK issue_stock = new ST_ISSUE_STOCK();
                issue_stock.DATE = DateTime.Now;
                issue_stock.ST_M_STK_ID = s_m_stock.ST_MAIN_STOCK_ID;
                issue_stock.START_ISSUE_SERIAL = strt_sr;
                issue_stock.STATUS = 1;
                issue_stock.CRNT_ISUE_STRT_SR = strt_sr;
                issue_stock.ROUTE_ID = Route_ID;
                issue_stock.END_ISSUE_SERIAL = issue_start_sr;
                context.ST_ISSUE_STOCK.Add(issue_stock);
                context.SaveChanges();

                return true;
            }
            return false;

        }
        public ST_ISSUE_STOCK getIssueStockByID(int id)
        {
            context = new db_dalviDorEntities();
            return context.ST_ISSUE_STOCK.Where(iss => iss.ST_ISSUE_STK_ID == id).FirstOrDefault();
        }

        /// <summary>
        /// Matches the timestamp exactly, so only an issue stored with that precise DateTime is
        /// found.
        /// </summary>
        public ST_ISSUE_STOCK getIssueStockByDate(DateTime date_e)
        {
            context = new db_dalviDorEntities();
            return context.ST_ISSUE_STOCK.Where(iss => iss.DATE == date_e).FirstOrDefault();
        }

        /// <summary>
        /// Throws NullReferenceException when no issue has this id; e.g. 201 to 300 with 60 used
        /// and 15 cancelled gives 25.
        /// </summary>
        public Int64 getRemainingSerialsByIssueID(int ISSueID)
        {
            context = new db_dalviDorEntities();
            int SlipsUsed = context.VENDOR_ROUTE_ENTRY.Where(vre => vre.ISSUE_ST_ID == ISSueID && vre.SLIP_NO != -1).Count();
            int Slipcld = context.CANCEL_SLIP.Where(cncl => cncl.ISSUE_ST_ID == ISSueID).Count();
            ST_ISSUE_STOCK st = context.ST_ISSUE_STOCK.Where(st1 => st1.ST_ISSUE_STK_ID == ISSueID).FirstOrDefault();
            Int64 total_sr = st.END_ISSUE_SERIAL.Value - st.START_ISSUE_SERIAL.Value;
            Int64 cal_serial = (total_sr + 1) - (SlipsUsed + Slipcld);
            return cal_serial;
        }

        /// <summary>
        /// Only closes a block whose remaining count is exactly zero; unlike CheckRemainingSlips it
        /// never sets STATUS back to 1.
        /// </summary>
        public bool SerialStockStatusChangedByID(int IssueID)
        {
            Int64 remaining_serials = getRemainingSerialsByIssueID(IssueID);
            if (remaining_serials == 0)
            {
                context = new db_dalviDorEntities();
                ST_ISSUE_STOCK st = context.ST_ISSUE_STOCK.Where(st1 => st1.ST_ISSUE_STK_ID == IssueID).FirstOrDefault();
                st.STATUS = 0;
                context.Entry(st).State = System.Data.Entity.EntityState.Modified;
                context.SaveChanges();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the block's whole cancel list with the given serials rather than appending,
        /// then recomputes the block's status; returns true unless an exception is thrown.
        /// </summary>
        public bool CancelSlips(string[] slips, int IssueSt_ID)
        {
            context = new db_dalviDorEntities();
            long[] serials = Array.ConvertAll(slips, Int64.Parse); // every entry must be a serial before the old list is removed
            List<CANCEL_SLIP> slip_obj = context.CANCEL_SLIP.Where(cs => cs.ISSUE_ST_ID == IssueSt_ID).ToList();
            // The old rows are deleted and saved before the new ones are added, so the two steps
            // are separate writes.
            context.CANCEL_SLIP.RemoveRange(slip_obj);
            context.SaveChanges();

            var lst_slp = new List<CANCEL_SLIP>();
            // Duplicate serials in the input become duplicate rows and are each counted as
            // consumed.
            foreach (long serial in serials)
            {
                var cancel_op = new CANCEL_SLIP
                {
                    ISSUE_ST_ID = IssueSt_ID,
                    DATE = DateTime.Now,
                    CANCEL_NO = serial,
                    CANCLED_BY_ID = 1

                };
                lst_slp.Add(cancel_op);
            }

            context.CANCEL_SLIP.AddRange(lst_slp);
            context.SaveChanges();
            // Passes the context that loaded nothing yet for this issue, so the status write below
            // happens on it even though helper calls inside replace the field.
            CheckRemainingSlips(IssueSt_ID, context);
            return true;
        }

        /// <summary>
        /// The parameter shadows the field, so Issue_object stays tracked by the passed context
        /// while the count helpers create their own.
        /// </summary>
        public void CheckRemainingSlips(int IssueSt_ID, db_dalviDorEntities context)
        {
            ST_ISSUE_STOCK Issue_object = context.ST_ISSUE_STOCK.Find(IssueSt_ID);
            long cancelledAndUsed = GetAllCnceledSlipsByISSueSTID(IssueSt_ID).Count() + GetAllUsedSlipdsByISSueID(IssueSt_ID).Count();

            // e.g. 201 to 300 with 95 used and 5 cancelled leaves 0, closing the block; removing
            // those cancellations later gives 5 and reopens it.
            Int64 remaining = Issue_object.END_ISSUE_SERIAL.Value - (Issue_object.START_ISSUE_SERIAL - 1).Value - cancelledAndUsed;
            if (remaining == 0)
            {
                Issue_object.STATUS = 0;
            }
            else
            {
                Issue_object.STATUS = 1;
            }
            context.Entry(Issue_object).State = System.Data.Entity.EntityState.Modified;
            context.SaveChanges();

        }

        /// <summary>
        /// Loads the full rows; callers here only count them.
        /// </summary>
        public List<CANCEL_SLIP> GetAllCnceledSlipsByISSueSTID(int issueid)
        {
            context = new db_dalviDorEntities();
            var cancelledSlips = context.CANCEL_SLIP.Where(ca => ca.ISSUE_ST_ID == issueid).ToList();
            return cancelledSlips;
        }

    }
}
