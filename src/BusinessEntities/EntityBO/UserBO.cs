/*
 * Reads, creates, updates and deletes USER rows through the Entity Framework context
 * db_dalviDorEntities. Each method opens a fresh context and saves its own change, so calls need
 * no particular order and share no tracked entities. The write methods report failure as false
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DATAMODEL;
namespace BusinessEntities.EntityBO
{
    public class UserBO
    {
        /// <summary>
        /// Every method reassigns this before use, so it only holds the context of the most recent
        /// call.
        /// </summary>
        db_dalviDorEntities context;
    
        public List<DATAMODEL.USER> allUsers()
        {
            context = new db_dalviDorEntities();
            return context.USERs.ToList();
        }
        public bool CreateUsers(DATAMODEL.USER user)
        {
            try
            {
                context = new db_dalviDorEntities();
                // The creation time comes from the local clock here and overwrites whatever the
                // caller put in CREATED_AT.
                user.CREATED_AT = DateTime.Now;
                context.USERs.Add(user);
                context.SaveChanges();
                return true;
            }
            catch (Exception)
            {
               return false;

            }
        }
        public bool UpdateUsers(DATAMODEL.USER user)
        {
            try
            {
                context = new db_dalviDorEntities();
                // If no user has this ID, Find gives null, the next assignment throws, and the
                // catch turns that into false.
                var u = context.USERs.Find(user.USER_ID);
                u.F_NAME = user.F_NAME;
                u.L_NAME = user.L_NAME;
                // Name is the two parts joined with no separator, e.g. F_NAME "A" and L_NAME "B"
                // give "AB".
                u.Name = user.F_NAME + user.L_NAME;
                u.EMAIL = user.EMAIL;
                u.PWD = user.PWD;
                u.STATUS = user.STATUS;
                u.TYPE = user.TYPE;
                u.CNIC = user.CNIC;
                u.CONTACT_NO = user.CONTACT_NO;
                u.DELETE_OPTION = user.DELETE_OPTION;
                u.EDIT_OPTION = user.EDIT_OPTION;
                u.SUPERVISION = user.SUPERVISION;
                u.ADD_OPTION = user.ADD_OPTION;
                u.ADD_VOUCHER = user.ADD_VOUCHER;
                context.Entry(u).State = System.Data.Entity.EntityState.Modified;
                context.SaveChanges();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool DeleteUsers(USER user)
        {
            try
            {
                context = new db_dalviDorEntities();
               // A missing user returns false without an exception; true means the row was
               // removed.
               USER u = context.USERs.Find(user.USER_ID);
               if (u != null)
               {
                   context.Entry(u).State = System.Data.Entity.EntityState.Deleted;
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


    }
}
