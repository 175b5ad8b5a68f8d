/*
 * Manages ROUTE rows: lookup by ID or name, creation with a duplicate-name check, counting,
 * listing and updating, plus lookups of slip entries and issued stock tied to a route. Each
 * instance method first creates a new db_dalviDorEntities context in the shared context field, so
 * no queried data carries over between calls. The static helpers just build a throwaway RouteBO
 * and delegate to it. GetRouteHeaderByID combines this class's route lookup with GeneralBO's
 * driver and vehicle lookups.
 */
using DATAMODEL;
using DATAMODEL.CUSTOM_MODEL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessEntities.EntityBO
{
    public class RouteBO
    {
        db_dalviDorEntities context;
        /// <summary>
        /// Returns null when no route has RID, because the null-conditional on FirstOrDefault
        /// short-circuits the NAME access.
        /// </summary>
        public string getRouteNameByID(int RID)
        {
            context = new db_dalviDorEntities();
            string rt_name = context.ROUTES.Where(rt => rt.ROUTE_ID == RID).FirstOrDefault()?.NAME;
            return rt_name;
        }
        public ROUTE getRouteByID(int RID)
        {
            context = new db_dalviDorEntities();
            ROUTE rt = context.ROUTES.Where(v => v.ROUTE_ID == RID).FirstOrDefault();
            return rt;
        }
        /// <summary>
        /// The route name comes from getRouteNameByID and the driver and vehicle values from
        /// GeneralBO. edate is copied through unchanged as a string, so its format is whatever the
        /// caller passed.
        /// </summary>
        public RouteHeaderCM GetRouteHeaderByID(int RouteID,int DriverID,int VehicleID,string edate)
        {
            RouteHeaderCM rh = new RouteHeaderCM();

            GeneralBO generalBOctx = new GeneralBO();
            rh.RouteName = getRouteNameByID(RouteID);
            rh.DriverName = generalBOctx.getDriverByID(DriverID);
            rh.VehicleNo = generalBOctx.getVehicleByID(VehicleID);
            rh.Entry_Date = edate;

            return rh;
        }
        /// <summary>
        /// Adds a route only when no stored ROUTE has exactly this NAME and the name is not the
        /// empty string, saving immediately. For example, adding a name that already exists returns
        /// false and writes nothing.
        /// </summary>
        public bool AddRoutes(string route)
        {
            ROUTE rt=null,rt2;

            context = new db_dalviDorEntities();

            rt = context.ROUTES.Where(rout => rout.NAME == route).FirstOrDefault();
            if (rt==null && route!="")
            {
                rt2 = new ROUTE();
                rt2.NAME = route;
                context.ROUTES.Add(rt2);
                context.SaveChanges();
                return true;
            }
            return false;

        }
        public List<ROUTE> GetAllRoutes()
        {
            context = new db_dalviDorEntities();
            List<ROUTE> lis = context.ROUTES.ToList();
            return lis;
        }
        public Int32 GetTotalRoutes()
        {
            context = new db_dalviDorEntities();
            int count = context.ROUTES.Count();
            return count;
        }
        public static Int32 GetRoutes()
        {
            RouteBO routeBo = new RouteBO();
            return routeBo.GetTotalRoutes();
        }
        public static List<ROUTE> GetAllRoutesList()
        {
            RouteBO routeBo = new RouteBO();
            return routeBo.GetAllRoutes();
        }

        /// <summary>
        /// Finds the tracked row by Route.ROUTE_ID and copies the passed object's property values
        /// onto it with SetValues. Properties left at their defaults on Route therefore overwrite
        /// the stored values. Returns false without saving when the key is not found.
        /// </summary>
        public bool EditRouteByID(ROUTE Route)
        {
            context = new db_dalviDorEntities();
            var route = context.ROUTES.Find(Route.ROUTE_ID);
            if (route != null)
            {
                context.Entry(route).CurrentValues.SetValues(Route);
                context.SaveChanges();
                return true;
            }
            else
            {
                return false;
            }
            
        }

        public ROUTE GetRoutByName(string Route)
        {
            
            context = new db_dalviDorEntities();
            var rot = context.ROUTES.Where(rot1 => rot1.NAME == Route).FirstOrDefault();
            if (rot != null)
            {
                return rot;
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// Distinguishes failure from an empty result: a query exception yields null, while an
        /// ISSUE_ST_ID with no entries yields an empty list.
        /// </summary>
        public List<VENDOR_ROUTE_ENTRY> getAllUsedSlipsByISSueStID(int ISSUE_st_id) {

            context = new db_dalviDorEntities();

            try {
                return context.VENDOR_ROUTE_ENTRY.Where(VRE => VRE.ISSUE_ST_ID == ISSUE_st_id).ToList();
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Matches only STATUS == 1 stock for the route whose DATE equals dateodRoute as a full
        /// date-time value, and returns the first such row. Null means either no match or a failed
        /// query.
        /// </summary>
        public ST_ISSUE_STOCK GetIssueStockByRouteID(int RouteID, DateTime dateodRoute)
        {
            try
            {
                context = new db_dalviDorEntities();
                return context.ST_ISSUE_STOCK.Where(st => st.ROUTE_ID == RouteID &&  st.DATE == dateodRoute && st.STATUS == 1).FirstOrDefault();
            }
            catch
            {
                return null;
            }
        }

    }
}
