/*
 * Creates, deletes, bulk-adds and looks up route entries and vendor route entries through an
 * Entity Framework context. Each method puts a new context in the shared field before using it, so
 * the methods can be called in any order.
 */
using DATAMODEL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessEntities.EntityBO
{
    public class RouteEntriesBO
    {
        db_dalviDorEntities context;
        public ROUTE_ENTREES AddRouteEntry(ROUTE_ENTREES rtE)
        {
            context = new db_dalviDorEntities();
            // Add returns the instance the context now tracks, and that instance is returned after
            // saving.
            rtE = context.ROUTE_ENTREES.Add(rtE);
            context.SaveChanges();
            return rtE;
        }
        public bool DeleteRouteEntry(int id= 0)
        {
            try
            {
                // Zero is the default and means no id was given, so nothing is deleted. An id that
                // Find can't match passes null to Remove, which throws and also ends in false.
                if (id!=0)
                {
                    context = new db_dalviDorEntities();
                    context.ROUTE_ENTREES.Remove(context.ROUTE_ENTREES.Find(id));
                    context.SaveChanges();
                    return true;
                }
                return false;
                
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        public bool AddVENDOR_ROUTE_ENTRY(List<VENDOR_ROUTE_ENTRY> V_rtE)
        {
            bool flag;
            try
            {
                context = new db_dalviDorEntities();

                foreach (VENDOR_ROUTE_ENTRY vR in V_rtE)
                {
                  context.VENDOR_ROUTE_ENTRY.Add(vR);
                    // Saving inside the loop commits each entry on its own, so entries saved
                    // before a failure stay saved even though false is returned.
                    context.SaveChanges();
                }
                flag = true;
            }
            catch (Exception)
            {
                flag = false;
            }
            return flag;
        }
        public ROUTE_ENTREES GetRouteEntryByID(int RouteEntryID)
        {
            context = new db_dalviDorEntities();
           // Gives null when no entry has this ID.
           var rt = context.ROUTE_ENTREES.Where(rt1 => rt1.ID == RouteEntryID).FirstOrDefault();
            return rt;
        }

    }
}
