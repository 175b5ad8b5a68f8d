/*
 * Manages vendors, their branches, and the payment and bank records attached to a branch, working
 * directly on the db_dalviDorEntities Entity Framework context. Every instance method opens a new
 * context and, for writes, calls SaveChanges itself, so each call is its own unit of work and
 * nothing tracked carries over to the next call. The static helpers build a throwaway VendorBO to
 * reach instance methods. Lookups by ID return null for a missing row, while the update and rate
 * methods assume the row exists and let the exception reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DATAMODEL;
using DATAMODEL.CUSTOM_MODEL;
namespace BusinessEntities.EntityBO
{
    public class VendorBO
    {
        /// <summary>
        /// Replaced at the start of each method; no method relies on what an earlier call left
        /// here.
        /// </summary>
        db_dalviDorEntities context;
        public int ImportallVendors()
        {
            return 0;
        }

        public List<VENDOR_BRANCH> GetAllVendorsByRouteIdWithPayment(int routeid = 0,int pymentType=0)
        {
            context = new db_dalviDorEntities();
            List<DATAMODEL.VENDOR_BRANCH> allVendors = new List<VENDOR_BRANCH>();
            if (pymentType == 1)
            {
                allVendors = context.VENDOR_BRANCH.Where(vb => vb.ROUTE_ID == routeid).ToList();
            }
            else if (pymentType == 2)
            {
                allVendors = context.VENDOR_BRANCH.Where(vb => vb.ROUTE_ID == routeid).ToList();
            }
            else if (pymentType == 3)
            {
                allVendors = context.VENDOR_BRANCH.Where(vb => vb.ROUTE_ID == routeid).ToList();
           
            }
            else
            {
                allVendors = context.VENDOR_BRANCH.Where(vb => vb.ROUTE_ID == routeid).ToList();
          
            }
            return allVendors;
       
            
        }
        /// <summary>
        /// Only branches whose ROUTE_ID equals routeid are returned, so the default 0 matches
        /// branches with route 0, not all branches.
        /// </summary>
        public List<VENDOR_BRANCH> GetAllVendorsByRouteId(int routeid = 0)
        {
            context = new db_dalviDorEntities();
            List<DATAMODEL.VENDOR_BRANCH> allVendors = new List<VENDOR_BRANCH>();
            allVendors = context.VENDOR_BRANCH.Where(vb => vb.ROUTE_ID == routeid).ToList();
            return allVendors;
        }
        public int GetTotalVendors()
        {
            context = new db_dalviDorEntities();
            int allVendors = context.VENDOR_BRANCH.Count();
            return allVendors;
        }
        public static int GetVendors()
        {
            VendorBO vendorBo = new VendorBO();
            return vendorBo.GetTotalVendors();
        }
        public VENDOR getVendorImage(int id)
        {
            context = new db_dalviDorEntities();
            VENDOR v = context.VENDORs.Find(id);
            return v;
        }
        public int AddnewVendor(VENDOR v)
        {
            context = new db_dalviDorEntities();
            context.VENDORs.Add(v);
            context.SaveChanges();
            // Read after SaveChanges so a key generated by the database has already been written
            // back to v.
            return v.VENDOR_ID;
        }
        public int AddnewVendorBranch(VENDOR_BRANCH vb)
        {
            context = new db_dalviDorEntities();
            context.VENDOR_BRANCH.Add(vb);
            context.SaveChanges();
            return vb.VENDOR_BRANCH_ID;
        }
        public int AddnewBank(BANK_RECORDS b)
        {
            context = new db_dalviDorEntities();
            // New bank records always start active; DctiveBankRecordByVBID later clears this flag
            // per branch.
            b.IS_ACTIVE = true;
            context.BANK_RECORDS.Add(b);
            context.SaveChanges();
            return b.BANK_ID;
        }
        public PYMENT AddnewPyment(PYMENT p)
        {
            context = new db_dalviDorEntities();
            p.IS_ACTIVE = true;
          // Add returns the same entity it was given, so the result is p with any generated key
          // filled in after saving.
          var pmt=  context.PYMENTs.Add(p);
            context.SaveChanges();
            return pmt;
        }
        public List<VENDORCM> GetAllVendors()
        {
            context = new db_dalviDorEntities();
            List<VENDORCM> allVendors = new List<VENDORCM>();
            // Both joins are inner joins, so a branch with no matching vendor or no matching route
            // is left out of the result.
            var branchesWithRoutes = context.VENDOR_BRANCH.Join(context.VENDORs, branch => branch.VENDOR_ID, vendor => vendor.VENDOR_ID, (branch, vendor) => new { branch, vendor })
                .Join(context.ROUTES, h => h.branch.ROUTE_ID, route => route.ROUTE_ID, (h, route)=> new{h.branch.VENDOR_BRANCH_ID,h.branch.VENDOR_ID,h.branch.ROUTE_ID,h.branch.RATE_FEMAN,h.branch.PHONE_NO,h.branch.VBNAME,h.branch.ADDRESS,route.NAME,h.branch.IS_FIRST_BRANCH}).ToList();
                foreach (var item in branchesWithRoutes)
                {
                    VENDORCM v = new VENDORCM();
                    v.ADDRESS = item.ADDRESS;
                    v.V_BRANCH_ID = item.VENDOR_BRANCH_ID;
                    v.PHONE_NO = item.PHONE_NO;
                    v.ROUTE_NAME = item.NAME;
                    v.VENDOR_ID = item.VENDOR_ID.Value;
                    v.V_NAME = item.VBNAME;
                    // The cast drops the fractional part, e.g. a rate of 12.9 becomes 12. Like the
                    // .Value reads for VENDOR_ID and IS_FIRST_BRANCH, this throws when the column
                    // is null.
                    v.RATE =(int) item.RATE_FEMAN.Value;
                    v.IS_FIRST_BRANCH = item.IS_FIRST_BRANCH.Value;
                    allVendors.Add(v);
                }
            return allVendors;
            
        }
        public static int GetVendorContractNoBYVBID(int id)
        {
            VendorBO vendorBo = new VendorBO();
            // An unknown branch ID yields 0, but a found branch with a null CONTRACT_NO throws
            // instead.
            VENDOR_BRANCH vb = vendorBo.GetVendorBranchByID(id);
            if (vb != null)
            {
                return vb.CONTRACT_NO.Value;
            }
            return 0;
        }
        public VENDOR_BRANCH GetVendorBranchByID(int id)
        {
            context = new db_dalviDorEntities();
            VENDOR_BRANCH vbranch = context.VENDOR_BRANCH.Find(id);
            if (vbranch != null)
            {
                return vbranch;
            }
            else
            {
                return null;
            }
        }
        public VENDOR GetVendorByID(int id)
        {
            context = new db_dalviDorEntities();
            VENDOR v = context.VENDORs.Find(id);
            if (v != null)
            {
                return v;
            }
            else
            {
                return null;
            }
        }
        public VENDOR_BRANCH UpdateVendor_Branch(VENDOR_BRANCH vb,int C_Type)
        {
            context = new db_dalviDorEntities();
            VENDOR_BRANCH vbranch;
            // Type 3 copies the branch name but leaves START_DATE, END_DATE and PYMENT_TYPE
            // untouched. Any other type copies those three but keeps the stored name.
            if (C_Type == 3)
            {
                // An unknown ID makes the assignments below throw a NullReferenceException to the
                // caller.
                vbranch = context.VENDOR_BRANCH.Find(vb.VENDOR_BRANCH_ID);
                vbranch.PHONE_NO = vb.PHONE_NO;
                vbranch.VBNAME = vb.VBNAME;
                vbranch.ADDRESS = vb.ADDRESS;
                vbranch.GOODS_ID = vb.GOODS_ID;
                vbranch.CONTRACT_NO = vb.CONTRACT_NO;
                vbranch.MONTHLY_WASTE = vb.MONTHLY_WASTE;
                vbranch.RATE_FEMAN = vb.RATE_FEMAN;
                vbranch.ROUTE_ID = vb.ROUTE_ID;
                vbranch.CONTRACT_TYPE = vb.CONTRACT_TYPE;
                vbranch.CONTRACT_DATE = vb.CONTRACT_DATE;
            }
            else
            {
                vbranch = context.VENDOR_BRANCH.Find(vb.VENDOR_BRANCH_ID);
                    vbranch.PHONE_NO = vb.PHONE_NO;
                    vbranch.ADDRESS = vb.ADDRESS;
                    vbranch.GOODS_ID = vb.GOODS_ID;
                    vbranch.MONTHLY_WASTE = vb.MONTHLY_WASTE;
                    vbranch.RATE_FEMAN = vb.RATE_FEMAN;
                    vbranch.ROUTE_ID = vb.ROUTE_ID;
                    vbranch.START_DATE = vb.START_DATE;
                    vbranch.CONTRACT_NO = vb.CONTRACT_NO;
                    vbranch.END_DATE = vb.END_DATE;
                    vbranch.PYMENT_TYPE = vb.PYMENT_TYPE;
                    vbranch.CONTRACT_TYPE = vb.CONTRACT_TYPE;
                    vbranch.CONTRACT_DATE = vb.CONTRACT_DATE;
            }
            // Marking the entity Modified makes the UPDATE write every column, not only the ones
            // assigned above.
            context.Entry(vbranch).State = System.Data.Entity.EntityState.Modified;
            context.SaveChanges();
            return vbranch;
        }
        public bool UpdateVendor(VENDOR v)
        {
            context = new db_dalviDorEntities();
            VENDOR vnd = context.VENDORs.Find(v.VENDOR_ID);
            vnd.CNIC = v.CNIC;
            // The vendor is reactivated on every update, whatever IS_ACTIVE value was passed in.
            vnd.IS_ACTIVE = true;
            // A null IMAGE keeps the stored picture, so callers can update the CNIC without
            // resending the image.
            if (v.IMAGE != null)
            {
                vnd.IMAGE = v.IMAGE;
            }
            context.Entry(vnd).State = System.Data.Entity.EntityState.Modified;
            context.SaveChanges();
            return true;
        }
        public bool DeactivePaymentByVBID(int VB_ID)
        {
            context = new db_dalviDorEntities();
            // Matching rows are loaded and flipped in memory, then saved in one SaveChanges; true
            // is returned even when no active payment matched.
            context.PYMENTs.Where(pmt => pmt.V_BRANCH_ID == VB_ID && pmt.IS_ACTIVE == true).ToList().ForEach(pmt => pmt.IS_ACTIVE = false);
            context.SaveChanges();
            return true;
        }
        public bool DctiveBankRecordByVBID(int VB_ID)
        {
            context = new db_dalviDorEntities();
            context.BANK_RECORDS.Where(bnk => bnk.V_BRANCH_ID == VB_ID && bnk.IS_ACTIVE == true).ToList().ForEach(cheq => cheq.IS_ACTIVE = false);
            context.SaveChanges();
            return true;
        }

        public double GetVnedorRateByID(int VBID)
        {
            context = new db_dalviDorEntities();
           // The branch must exist and have a RATE_FEMAN value; otherwise the null from
           // FirstOrDefault or the empty nullable throws.
           double r = context.VENDOR_BRANCH.Where(v => v.VENDOR_BRANCH_ID == VBID).FirstOrDefault().RATE_FEMAN.Value;
           // The stored rate is divided by 40, e.g. 800 gives 20; double division keeps fractions,
           // so 50 gives 1.25.
           return r/40;
        }

    }
}
