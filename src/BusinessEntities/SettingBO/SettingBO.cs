/*
 * Lists and inserts drivers, vehicles, bank names and bank-to-bank transactions through Entity
 * Framework. Every method puts a new context in the field before use, so calls share no tracked
 * state. Inserts save at once, and a SaveChanges failure throws, so a returned true means the row
 * was written.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using DATAMODEL;

namespace BusinessEntities.SettingBO
{
    public class SettingBO
    {
        private db_dalviDorEntities context;

        public IList<DRIVER> getAllDrivers()
        {
            context = new db_dalviDorEntities();
            // ToList runs the query here and returns a filled list rather than a deferred query.
            return context.DRIVERs.ToList();
        }
        public BANKS_NAME AddnewBankName(BANKS_NAME bn)
        {
            context = new db_dalviDorEntities();
             BANKS_NAME returnedObj= context.BANKS_NAME.Add(bn);
            context.SaveChanges();
            return returnedObj;
        }

        public bool AddnewBankTransact(BANK_TO_BANK_TRANSCT btb)
        {
            context = new db_dalviDorEntities();
            context.BANK_TO_BANK_TRANSCT.Add(btb);
            context.SaveChanges();
            return true;
        }
        public IList<BANKS_NAME> getAllBanks()
        {
            context = new db_dalviDorEntities();
            return context.BANKS_NAME.ToList();
        }

        public IList<VEHICLE> getAllVehicles()
        {
            context = new db_dalviDorEntities();
            return context.VEHICLEs.ToList();
        }
        /// <summary>
        /// Overload resolution by argument type sends a VEHICLE here and a DRIVER to the other
        /// AddnewDriver.
        /// </summary>
        public bool AddnewDriver(VEHICLE vh)
        {
            context = new db_dalviDorEntities();
            context.VEHICLEs.Add(vh);
            context.SaveChanges();
            return true;
        }
            
        public bool AddnewDriver(DRIVER dr)
        {
            context = new db_dalviDorEntities();
            context.DRIVERs.Add(dr);
            context.SaveChanges();
            return true;
        }
    }
}
