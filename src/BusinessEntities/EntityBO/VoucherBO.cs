/*
 * Reads, updates and deletes payment rows through an Entity Framework context. Each method creates
 * a new context and stores it in the shared field, so entities tracked by one call don't carry
 * into the next. Update and delete return false when no row has the given id.
 */
using System.Collections.Generic;
using System.Linq;
using DATAMODEL;
namespace BusinessEntities.EntityBO
{
    public class VoucherBO
    {
        db_dalviDorEntities context;
        public List<PYMENT> getallcashVouchrs()
        {
            context = new db_dalviDorEntities();
            // Rows whose IS_ACTIVE is false are left out of the result.
            return context.PYMENTs.Where(v => v.IS_ACTIVE==true).ToList();
        }
        public bool UpdatecashVouchrs(int paymentId,double Amount)
        {
            context = new db_dalviDorEntities();
            var csh = context.PYMENTs.Find(paymentId);
            if (csh != null)
            {
                // This replaces the stored advance amount rather than adding to it.
                csh.ADVANCE_AMOUNT = (decimal)Amount;
                context.Entry(csh).State = System.Data.Entity.EntityState.Modified;
                context.SaveChanges();
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool DeletecashVouchrs(int paymentId)
        {
            context = new db_dalviDorEntities();
            var csh = context.PYMENTs.Find(paymentId);
            if (csh != null)
            {
                // This removes the row itself instead of clearing IS_ACTIVE.
                context.Entry(csh).State = System.Data.Entity.EntityState.Deleted;
                context.SaveChanges();
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
