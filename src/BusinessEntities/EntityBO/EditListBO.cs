namespace BusinessEntities.EntityBO
{
    using DATAMODEL;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class EditListBO
    {
        private db_dalviDorEntities context;

        public bool ChangeRouteRate(DateTime start_date, DateTime End_date, int RouteID, double Rate)
        {
            try
            {
                this.context = new db_dalviDorEntities();
                List<ROUTE_ENTREES> list = this.context.ROUTE_ENTREES.Where<ROUTE_ENTREES>(re => re.ROUTE_ID == RouteID).ToList<ROUTE_ENTREES>();
                List<VENDOR_ROUTE_ENTRY> list2 = this.context.VENDOR_ROUTE_ENTRY.Where<VENDOR_ROUTE_ENTRY>(vre => ((vre.ROUTE_ENTREES.ROUTE_ID == RouteID) && (vre.ROUTE_ENTREES.ENTRY_DATE >= start_date)) && (vre.ROUTE_ENTREES.ENTRY_DATE <= End_date)).ToList<VENDOR_ROUTE_ENTRY>();
                list2.ForEach(delegate (VENDOR_ROUTE_ENTRY a) {
                    a.RATE = new double?(Rate);
                });
                this.context.SaveChanges();
                List<VENDOR_BRANCH> list3 = this.context.VENDOR_BRANCH.Where<VENDOR_BRANCH>(vb => vb.ROUTE_ID == RouteID).ToList<VENDOR_BRANCH>();
                list3.ForEach(delegate (VENDOR_BRANCH vb) {
                    vb.RATE_FEMAN = new double?(40.0 * Rate);
                });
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
                List<VENDOR_ROUTE_ENTRY> list = this.context.VENDOR_ROUTE_ENTRY.Where<VENDOR_ROUTE_ENTRY>(vre => ((vre.V_BRANCH_ID == VBID) && (vre.ROUTE_ENTREES.ENTRY_DATE >= start_date)) && (vre.ROUTE_ENTREES.ENTRY_DATE <= End_date)).ToList<VENDOR_ROUTE_ENTRY>();
                list.ForEach(delegate (VENDOR_ROUTE_ENTRY a) {
                    a.RATE = new double?(Rate);
                });
                this.context.SaveChanges();
                VENDOR_BRANCH venBranch = this.context.VENDOR_BRANCH.Where<VENDOR_BRANCH>(vb => vb.VENDOR_BRANCH_ID == VBID).FirstOrDefault<VENDOR_BRANCH>();
                venBranch.RATE_FEMAN = new double?(40.0 * Rate);
                this.context.Entry<VENDOR_BRANCH>(venBranch).State = System.Data.Entity.EntityState.Modified;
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
            return (from rte in this.context.ROUTE_ENTREES.OrderByDescending<ROUTE_ENTREES, DateTime?>(rte => rte.ENTRY_DATE)
                where rte.IS_VERIFY == false
                select rte).ToList<ROUTE_ENTREES>();
        }

        public List<ROUTE_ENTREES> getAllVerifiedRouteEntries()
        {
            this.context = new db_dalviDorEntities();
            return (from rte in this.context.ROUTE_ENTREES.OrderByDescending<ROUTE_ENTREES, DateTime?>(rte => rte.ENTRY_DATE)
                where rte.IS_VERIFY == true
                select rte).ToList<ROUTE_ENTREES>();
        }

        public List<VENDOR_ROUTE_ENTRY> getAllVerifiedVendorRouteEntries(int RouteEntryID)
        {
            this.context = new db_dalviDorEntities();
            return (from rte in this.context.VENDOR_ROUTE_ENTRY
                where (rte.IS_VERIFY == true) && (rte.R_ENTRY_ID == RouteEntryID)
                select rte).ToList<VENDOR_ROUTE_ENTRY>();
        }

        public List<VENDOR_ROUTE_ENTRY> getAllVendorRouteEntries(int RouteEntryID)
        {
            this.context = new db_dalviDorEntities();
            return (from rte in this.context.VENDOR_ROUTE_ENTRY
                where (rte.IS_VERIFY == false) && (rte.R_ENTRY_ID == RouteEntryID)
                select rte).ToList<VENDOR_ROUTE_ENTRY>();
        }

        public bool EditRouteEntry(double m_W, int id)
        {
            this.context = new db_dalviDorEntities();
            ROUTE_ENTREES route = this.context.ROUTE_ENTREES.Where<ROUTE_ENTREES>(rte => rte.ID == id).FirstOrDefault<ROUTE_ENTREES>();
            route.Machine_W = new double?(m_W);
            this.context.Entry<ROUTE_ENTREES>(route).State = System.Data.Entity.EntityState.Modified;
            this.context.SaveChanges();
            return true;
        }

        public ROUTE_ENTREES EditVendorEntry(double T_W, double m_w, int id)
        {
            this.context = new db_dalviDorEntities();
            ROUTE_ENTREES rte = this.context.ROUTE_ENTREES.Where<ROUTE_ENTREES>(route => route.ID == id).FirstOrDefault<ROUTE_ENTREES>();
            rte.TOTAL_W = new double?(T_W);
            rte.Machine_W = new double?(m_w);
            this.context.Entry<ROUTE_ENTREES>(rte).State = System.Data.Entity.EntityState.Modified;
            this.context.SaveChanges();
            return rte;
        }

        public bool EditAllVendorRouteEntry(int id, double V_w)
        {
            this.context = new db_dalviDorEntities();
            VENDOR_ROUTE_ENTRY rte = this.context.VENDOR_ROUTE_ENTRY.Where<VENDOR_ROUTE_ENTRY>(route => route.R_ENTRY_V_BRANCH_ID == id).FirstOrDefault<VENDOR_ROUTE_ENTRY>();
            rte.V_WEIGHT = new double?(V_w);
            this.context.Entry<VENDOR_ROUTE_ENTRY>(rte).State = System.Data.Entity.EntityState.Modified;
            this.context.SaveChanges();
            return true;
        }

        public bool OKVendorEntriesBYRouteEntryID(int REID)
        {
            this.context = new db_dalviDorEntities();
            IQueryable<VENDOR_ROUTE_ENTRY> source = this.context.VENDOR_ROUTE_ENTRY.Where<VENDOR_ROUTE_ENTRY>(vre => vre.R_ENTRY_ID == REID);
            ROUTE_ENTREES route = this.context.ROUTE_ENTREES.Where<ROUTE_ENTREES>(vre => vre.ID == REID).FirstOrDefault<ROUTE_ENTREES>();
            route.IS_VERIFY = true;
            this.context.Entry<ROUTE_ENTREES>(route).State = System.Data.Entity.EntityState.Modified;
            this.context.SaveChanges();
            source.ToList<VENDOR_ROUTE_ENTRY>().ForEach(a => a.IS_VERIFY = true);
            this.context.SaveChanges();
            return true;
        }
    }
}
