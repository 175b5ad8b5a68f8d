/*
 * Edits weights and rates on route and vendor entries and marks them verified, using an Entity
 * Framework context. Each public method creates a new db_dalviDorEntities context in the shared
 * field, queries it, changes the tracked entities and calls SaveChanges. Only the two rate-change
 * methods catch exceptions and return false. The others let exceptions reach the caller and
 * otherwise return true or the edited entity. The list methods split records by their IS_VERIFY
 * flag.
 */
namespace BusinessEntities.EntityBO
{
    using DATAMODEL;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class EditListBO
    {
        /// <summary>
        /// Each method call replaces this field, so entities loaded by one call are not tracked by
        /// the next call's context.
        /// </summary>
        private db_dalviDorEntities context;

        public bool ChangeRouteRate(DateTime start_date, DateTime End_date, int RouteID, double Rate)
        {
            try
            {
                this.context = new db_dalviDorEntities();
                // The date filter uses the parent route entry's ENTRY_DATE, and both bounds are
                // inclusive.
                List<VENDOR_ROUTE_ENTRY> vendorEntries = this.context.VENDOR_ROUTE_ENTRY.Where(vre => vre.ROUTE_ENTREES.ROUTE_ID == RouteID && vre.ROUTE_ENTREES.ENTRY_DATE >= start_date && vre.ROUTE_ENTREES.ENTRY_DATE <= End_date).ToList();
                vendorEntries.ForEach(a => a.RATE = Rate);
                // The entry rates are saved before the branches change. If the branch step fails,
                // these rates stay saved even though the method returns false.
                this.context.SaveChanges();
                // Every branch on the route is updated, whatever the date range.
                List<VENDOR_BRANCH> branches = this.context.VENDOR_BRANCH.Where(vb => vb.ROUTE_ID == RouteID).ToList();
                // RATE_FEMAN is always 40 times the rate: a Rate of 2.5 gives 100.
                branches.ForEach(vb => vb.RATE_FEMAN = 40.0 * Rate);
                this.context.SaveChanges();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool ChangeVendorRate(DateTime start_date, DateTime End_date, int VBID, double Rate)
        {
            try
            {
                this.context = new db_dalviDorEntities();
                List<VENDOR_ROUTE_ENTRY> vendorEntries = this.context.VENDOR_ROUTE_ENTRY.Where(vre => vre.V_BRANCH_ID == VBID && vre.ROUTE_ENTREES.ENTRY_DATE >= start_date && vre.ROUTE_ENTREES.ENTRY_DATE <= End_date).ToList();
                vendorEntries.ForEach(a => a.RATE = Rate);
                this.context.SaveChanges();
                // If no branch has this ID, venBranch is null. The next line then throws, and the
                // catch returns false after the entry rates are already saved.
                VENDOR_BRANCH venBranch = this.context.VENDOR_BRANCH.Where(vb => vb.VENDOR_BRANCH_ID == VBID).FirstOrDefault();
                venBranch.RATE_FEMAN = 40.0 * Rate;
                this.context.Entry(venBranch).State = System.Data.Entity.EntityState.Modified;
                this.context.SaveChanges();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public List<ROUTE_ENTREES> getAllRouteEntries()
        {
            this.context = new db_dalviDorEntities();
            // Gives only unverified route entries, newest ENTRY_DATE first.
            return (from rte in this.context.ROUTE_ENTREES.OrderByDescending(rte => rte.ENTRY_DATE)
                where rte.IS_VERIFY == false
                select rte).ToList();
        }

        public List<ROUTE_ENTREES> getAllVerifiedRouteEntries()
        {
            this.context = new db_dalviDorEntities();
            return (from rte in this.context.ROUTE_ENTREES.OrderByDescending(rte => rte.ENTRY_DATE)
                where rte.IS_VERIFY == true
                select rte).ToList();
        }

        public List<VENDOR_ROUTE_ENTRY> getAllVerifiedVendorRouteEntries(int RouteEntryID)
        {
            this.context = new db_dalviDorEntities();
            return (from rte in this.context.VENDOR_ROUTE_ENTRY
                where (rte.IS_VERIFY == true) && (rte.R_ENTRY_ID == RouteEntryID)
                select rte).ToList();
        }

        public List<VENDOR_ROUTE_ENTRY> getAllVendorRouteEntries(int RouteEntryID)
        {
            this.context = new db_dalviDorEntities();
            return (from rte in this.context.VENDOR_ROUTE_ENTRY
                where (rte.IS_VERIFY == false) && (rte.R_ENTRY_ID == RouteEntryID)
                select rte).ToList();
        }

        public bool EditRouteEntry(double m_W, int id)
        {
            this.context = new db_dalviDorEntities();
            // If no entry matches id, route is null. The next line then throws, and nothing
            // catches it here.
            ROUTE_ENTREES route = this.context.ROUTE_ENTREES.Where(rte => rte.ID == id).FirstOrDefault();
            route.Machine_W = m_W;
            this.context.Entry(route).State = System.Data.Entity.EntityState.Modified;
            this.context.SaveChanges();
            return true;
        }

        public ROUTE_ENTREES EditVendorEntry(double T_W, double m_w, int id)
        {
            this.context = new db_dalviDorEntities();
            // The updated entity goes back to the caller with its new TOTAL_W and Machine_W.
            ROUTE_ENTREES rte = this.context.ROUTE_ENTREES.Where(route => route.ID == id).FirstOrDefault();
            rte.TOTAL_W = T_W;
            rte.Machine_W = m_w;
            this.context.Entry(rte).State = System.Data.Entity.EntityState.Modified;
            this.context.SaveChanges();
            return rte;
        }

        public bool EditAllVendorRouteEntry(int id, double V_w)
        {
            this.context = new db_dalviDorEntities();
            // The match is on R_ENTRY_V_BRANCH_ID, not on the route entry ID, and only the first
            // match is updated.
            VENDOR_ROUTE_ENTRY rte = this.context.VENDOR_ROUTE_ENTRY.Where(route => route.R_ENTRY_V_BRANCH_ID == id).FirstOrDefault();
            rte.V_WEIGHT = V_w;
            this.context.Entry(rte).State = System.Data.Entity.EntityState.Modified;
            this.context.SaveChanges();
            return true;
        }

        public bool OKVendorEntriesBYRouteEntryID(int REID)
        {
            this.context = new db_dalviDorEntities();
            // This query is deferred. It only runs at the ToList below, after the route itself has
            // been saved.
            IQueryable<VENDOR_ROUTE_ENTRY> vendorEntries = this.context.VENDOR_ROUTE_ENTRY.Where(vre => vre.R_ENTRY_ID == REID);
            ROUTE_ENTREES route = this.context.ROUTE_ENTREES.Where(rte => rte.ID == REID).FirstOrDefault();
            route.IS_VERIFY = true;
            this.context.Entry(route).State = System.Data.Entity.EntityState.Modified;
            this.context.SaveChanges();
            // The vendor entries are verified in a second save. If it fails, the route stays
            // marked verified while its vendor entries do not.
            vendorEntries.ToList().ForEach(a => a.IS_VERIFY = true);
            this.context.SaveChanges();
            return true;
        }
    }
}
