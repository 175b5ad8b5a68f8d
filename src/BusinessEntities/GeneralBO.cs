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
            string rn;
            rn = context.ROUTES.Where(rt => rt.ROUTE_ID == RID).FirstOrDefault()?.NAME;

            return rn;
        }
       public String getVehicleByID(int VID)
       {
           context = new db_dalviDorEntities();
           string rn;
           rn = context.VEHICLEs.Where(rt => rt.VEHICLE_ID == VID).FirstOrDefault()?.VEHICLE_NO;

           return rn;
       }

       public String getDriverByID(int DID)
       {
           context = new db_dalviDorEntities();
           string rn;
           rn = context.DRIVERs.Where(rt => rt.DRIVER_ID == DID).FirstOrDefault()?.DR_NAME;

           return rn;
       }
    }
}
