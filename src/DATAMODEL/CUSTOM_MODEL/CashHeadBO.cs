/*
 * Adds and lists cash head names and cash heads, creating a fresh Entity Framework context for
 * each call. The add methods return true once SaveChanges has returned, and any exception reaches
 * the caller.
 */
using System.Collections.Generic;
using System.Linq;

namespace DATAMODEL.CUSTOM_MODEL
{
    public class CashHeadBO
    {
        db_dalviDorEntities context;
        public bool AddnewCashHeadName(HEAD_NAME HName)
        {
            context = new db_dalviDorEntities();
            context.HEAD_NAME.Add(HName);
            context.SaveChanges();
            return true;
        }


        public bool AddNewCashHead(CASH_HEAD CashHead)
        {
            context = new db_dalviDorEntities();
            context.CASH_HEAD.Add(CashHead);
            context.SaveChanges();
            return true;
        }


        public List<CASH_HEAD> getAllCashHead()
        {
            context = new db_dalviDorEntities();
            // Loads the whole table with no filter or ordering.
            List<CASH_HEAD> CashHeads = context.CASH_HEAD.ToList();
            return CashHeads;
        }

        public List<HEAD_NAME> getAllCashHeadName()
        {
            context = new db_dalviDorEntities();
            List<HEAD_NAME> headNames = context.HEAD_NAME.ToList();
            return headNames;
        }
    }
}
