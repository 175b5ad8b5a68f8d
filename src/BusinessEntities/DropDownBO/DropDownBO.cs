/*
 * Supplies full lists of lookup rows for drop-down lists: banks, vehicles, goods, drivers, vendor
 * branches, routes, cash head names, and issue-stock records whose status is 1. Each instance
 * method opens a new data context, stores it in the shared field, and reads one table into a list.
 * Each static wrapper builds a fresh instance and calls its matching instance method, so callers
 * need no setup or call order.
 */
using System.Collections.Generic;
using System.Linq;
using DATAMODEL;


namespace BusinessEntities.DropDownBO
{
    public class DropDownBO
    {
        /// <summary>
        /// Each get method overwrites this with a new context, and no method reads a context left
        /// by an earlier call.
        /// </summary>
        db_dalviDorEntities context;
        #region Bank

        public List<BANKS_NAME> getAllBanks()
        {
            context = new db_dalviDorEntities();
            // ToList runs the query now, so the caller gets every bank row as it stands at this
            // moment; an empty table gives an empty list.
            var banks = context.BANKS_NAME.ToList();
            return banks;
        }
        public static List<BANKS_NAME> AllBanks()
        {
            // Because every static call uses a new instance, static callers never share the
            // context field.
            DropDownBO DropDownBO = new DropDownBO();
            return DropDownBO.getAllBanks();
        }
        #endregion

        #region VEHICLE
        public List<VEHICLE> getALLVehicles()
        {
            context = new db_dalviDorEntities();
            var vehicles = context.VEHICLEs.ToList();
            return vehicles;
        }
        public static List<VEHICLE> ALLVehicles()
        {
            DropDownBO DropDownBO = new DropDownBO();
            return DropDownBO.getALLVehicles();
        }
        #endregion

        #region Dates
        public List<ST_ISSUE_STOCK> getALLDates()
        {
            context = new db_dalviDorEntities();
            // Only rows whose STATUS equals 1 are kept; rows with STATUS 0 or 2 are dropped, and
            // if none match the list is empty.
            var activeStocks = context.ST_ISSUE_STOCK.Where(st => st.STATUS==1).ToList();
            return activeStocks;
        }
        /// <summary>
        /// Despite the name, this returns the filtered issue-stock rows from getALLDates unchanged.
        /// </summary>
        public static List<ST_ISSUE_STOCK> AllRouteDates()
        {
            DropDownBO DropDownBO = new DropDownBO();
            return DropDownBO.getALLDates();
        }
        #endregion

        #region Goods
        public List<GOOD> getALLGoods()
        {
            context = new db_dalviDorEntities();
            var goods = context.GOODS.ToList();
            return goods;
        }
        public static List<GOOD> AllGoods()
        {
            DropDownBO DropDownBO = new DropDownBO();
            return DropDownBO.getALLGoods();
        }
        #endregion

        #region Driver Name
        public List<DRIVER> getALLDrivers()
        {
            context = new db_dalviDorEntities();
            var drivers = context.DRIVERs.ToList();
            return drivers;
        }
        public static List<DRIVER> AllDrivers()
        {
            DropDownBO DropDownBO = new DropDownBO();
            return DropDownBO.getALLDrivers();
        }
        #endregion

        #region Vendor branches
        public List<VENDOR_BRANCH> getALLVendor_Branches()
        {
            context = new db_dalviDorEntities();
            var branches = context.VENDOR_BRANCH.ToList();
            return branches;
        }
        public static List<VENDOR_BRANCH> AllVendor_Branches()
        {
            DropDownBO DropDownBO = new DropDownBO();
            return DropDownBO.getALLVendor_Branches();
        }
        #endregion

        #region Routes
        public List<ROUTE> getALLRoutes()
        {
            context = new db_dalviDorEntities();
            var routes = context.ROUTES.ToList();
            return routes;
        }
        public static List<ROUTE> AllRoutes()
        {
            DropDownBO DropDownBO = new DropDownBO();
            return DropDownBO.getALLRoutes();
        }
        #endregion

        #region Cash head names
        public List<HEAD_NAME> getALLCashHead()
        {
            context = new db_dalviDorEntities();
            var result = context.HEAD_NAME.ToList();
            return result;
        }
        /// <summary>
        /// Wraps getALLCashHead; the two names differ, so rename them together.
        /// </summary>
        public static List<HEAD_NAME> ALLCashHeadNames()
        {
            DropDownBO DropDownBO = new DropDownBO();
            return DropDownBO.getALLCashHead();
        }
        #endregion
    }
}
