/*
 * Maps an integer id to one display value (a route name, vehicle number or driver name) through
 * Entity Framework, each method first putting a new context in the shared field.
 */
using System;
using System.Linq;

using System.Data.Entity;

using DATAMODEL;

namespace BusinessEntities
{
   public class GeneralBO
    {
        private db_dalviDorEntities context;

        public String getRouteNameByID(int RID)
        {
            context = new db_dalviDorEntities();
            // FirstOrDefault with ?. yields null for an unmatched id instead of throwing.
            return context.ROUTES.Where(rt => rt.ROUTE_ID == RID).FirstOrDefault()?.NAME;
        }
       public String getVehicleByID(int VID)
       {
           context = new db_dalviDorEntities();
           return context.VEHICLEs.Where(vh => vh.VEHICLE_ID == VID).FirstOrDefault()?.VEHICLE_NO;
       }

       public String getDriverByID(int DID)
       {
           context = new db_dalviDorEntities();
           return context.DRIVERs.Where(dr => dr.DRIVER_ID == DID).FirstOrDefault()?.DR_NAME;
       }
    }
}
