/*
 * Reads and writes bank cheque records, bank-to-bank transfers and vendor payments through the
 * Entity Framework context, and derives vendor balances from them. Every method that touches the
 * database first replaces the shared context field with a new context, so entities returned by one
 * call are not tracked by the next. The balance methods sum a vendor branch's payment or cheque
 * amounts and subtract the value of its verified route entries, weight times rate. A cheque counts
 * as live only with STATUS 1, and cancelling one sets STATUS to 0 instead of deleting the row.
 */
using DATAMODEL;
using DATAMODEL.CUSTOM_MODEL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessEntities.EntityBO
{
    public class BankBO
    {
        /// <summary>
        /// Reassigned at the start of each database call, so it only holds the context of the
        /// latest call.
        /// </summary>
        db_dalviDorEntities context;

        public int GetTotalPostDatedCheques()
        {
            context = new db_dalviDorEntities();
            // Counts active cheques whose cash date is still ahead of the local clock.
            int Totalptdcheque = context.BANK_RECORDS.Where(BR => BR.CASH_DATE > DateTime.Now && BR.IS_ACTIVE == true).Count();
            return Totalptdcheque;
        }

        /// <summary>
        /// Builds a throwaway instance so callers can get the count without creating a BankBO.
        /// </summary>
        public static int GetPostDatedCheques()
        {
            BankBO bankBo = new BankBO();
            return bankBo.GetTotalPostDatedCheques();
        }
        public List<BANK_TO_BANK_TRANSCT> GetAllBankToBankTransact(int bankid)
        {
            context = new db_dalviDorEntities();
            // Includes transfers in both directions for the bank.
            List<BANK_TO_BANK_TRANSCT> transfers = context.BANK_TO_BANK_TRANSCT.Where(bnk => bnk.BANKID_FROM == bankid || bnk.BANKID_TO==bankid).ToList();
            return transfers;
        }

        public List<BANK_RECORDS> GetAllBankRecords()
        {
            context = new db_dalviDorEntities();
            // Only STATUS 1 records are returned, in ascending cash date order, so cancelled
            // cheques are left out.
            List<BANK_RECORDS> bankRecords = context.BANK_RECORDS.OrderBy(bnk=>bnk.CASH_DATE).Where(bnkk => bnkk.STATUS == 1).ToList();
            return bankRecords;
        }

        public bool CancelChequeByID(int Bank_ID)
        {
            context = new db_dalviDorEntities();
            BANK_RECORDS bnk = context.BANK_RECORDS.Find(Bank_ID);
            if (bnk != null)
            {
                // The cancel is soft: the row stays, but GetBankRecordByID and GetAllBankRecords
                // stop returning it. An unknown key returns false.
                bnk.STATUS = 0;
                context.Entry(bnk).State = System.Data.Entity.EntityState.Modified;
                context.SaveChanges();
                return true;
            }
            return false;
        }

        public BANK_RECORDS GetBankRecordByID(int BankID)
        {
            context = new db_dalviDorEntities();
            // Returns null for an unknown id and also for a cancelled cheque.
            BANK_RECORDS Bnk = context.BANK_RECORDS.Where(bnkk => bnkk.BANK_ID == BankID && bnkk.STATUS == 1).FirstOrDefault();
            return Bnk;
        }
        public BANK_RECORDS GetBankRecordByVBID(int VBID)
        {
            context = new db_dalviDorEntities();
            // Unlike the id lookup, this has no STATUS filter, so it can return a cancelled
            // cheque. When several rows match, only the first is returned.
            BANK_RECORDS Bnk = context.BANK_RECORDS.Where(bnkk => bnkk.V_BRANCH_ID == VBID).FirstOrDefault();
            return Bnk;
        }


        /// <summary>
        /// Any failure while saving is swallowed and reported as false.
        /// </summary>
        public bool AddnewCheque(BANK_RECORDS bnkRcd)
        {
            try
            {
                context = new db_dalviDorEntities();
                context.BANK_RECORDS.Add(bnkRcd);
                context.SaveChanges();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool ReplaceCheque(BANK_RECORDS bnkRcd)
        {
            try
            {
                context = new db_dalviDorEntities();
                // Loads the stored row and copies each editable field onto it. If no row has that
                // BANK_ID, the null access falls into the catch and the method returns false.
                BANK_RECORDS bnkR = context.BANK_RECORDS.Find(bnkRcd.BANK_ID);
                bnkR.BANK_NAME_ID = bnkRcd.BANK_NAME_ID;
                bnkR.CHEQUE_NO = bnkRcd.CHEQUE_NO;
                bnkR.AMOUNT = bnkRcd.AMOUNT;
                bnkR.CONTRACT_NO = bnkRcd.CONTRACT_NO;
                bnkR.CASH_DATE = bnkRcd.CASH_DATE;
                bnkR.ISSUE_DATE = bnkRcd.ISSUE_DATE;
                bnkR.STATUS = bnkRcd.STATUS;
                bnkR.IS_ACTIVE = bnkRcd.IS_ACTIVE;
                bnkR.V_BRANCH_ID = bnkRcd.V_BRANCH_ID;
                bnkR.VANDOR_ID = bnkRcd.VANDOR_ID;

                context.Entry(bnkR).State = System.Data.Entity.EntityState.Modified;
                context.SaveChanges();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }



        public PYMENT GetPymentDetailByPmtID(int Pid)
        {
            context = new db_dalviDorEntities();
            // Find returns null when no payment has that key.
            PYMENT pmt = context.PYMENTs.Find(Pid);
            return pmt;
        }

        public double GetPymentByVBID(int VBID)
        {
            context = new db_dalviDorEntities();
            // A Sum over an empty set gives null, and GetValueOrDefault turns that into 0.
            var payments = context.PYMENTs.Where(bnkk => bnkk.V_BRANCH_ID == VBID && bnkk.IS_ACTIVE == true).Sum(p => p.ADVANCE_AMOUNT);
            double payamount = (double)payments.GetValueOrDefault();
            double reciveAmount = 0;
            try
            {
                // The empty catch leaves reciveAmount at 0 when the sum fails, for example when
                // .Value is read on a null sum because the branch has no verified entries.
                // Example: advances of 5000 and a verified entry of 200 at rate 20 (4000) give
                // 1000.
                reciveAmount = context.VENDOR_ROUTE_ENTRY.Where(vre => vre.V_BRANCH_ID == VBID && vre.IS_VERIFY == true).Sum(tw => tw.V_WEIGHT * tw.RATE).Value;
            }
            catch (Exception)
            {
            }
            
            double total = payamount - reciveAmount;
            return total;
        }

        public double getcheeckAmontBYVBID(int VBID)
        {
            context = new db_dalviDorEntities();

            // Follows the same pattern as GetPymentByVBID, but sums live active cheques instead of
            // advances.
            var amounts = context.BANK_RECORDS.Where(bnkk => bnkk.V_BRANCH_ID == VBID && bnkk.STATUS == 1 && bnkk.IS_ACTIVE == true).Sum(p => p.AMOUNT);
            double checamount = (double)amounts.GetValueOrDefault();
            double reciveAmount = 0;
            try
            {
                reciveAmount = context.VENDOR_ROUTE_ENTRY.Where(vre =>vre.V_BRANCH_ID==VBID && vre.IS_VERIFY == true).Sum(tw => tw.V_WEIGHT * tw.RATE).Value;
            }
            catch (Exception)
            {
            }

            double total = checamount - reciveAmount;
            return total;
        }

        public double getcheeckandAmontBYVBID(int VBID)
        {
            context = new db_dalviDorEntities();
            var amounts = context.BANK_RECORDS.Where(bnkk => bnkk.V_BRANCH_ID == VBID && bnkk.STATUS == 1 && bnkk.IS_ACTIVE == true).Sum(p => p.AMOUNT);
            double checamount = (double)amounts.GetValueOrDefault();

            var payments = context.PYMENTs.Where(bnkk => bnkk.V_BRANCH_ID == VBID && bnkk.IS_ACTIVE == true).Sum(p => p.ADVANCE_AMOUNT);
            double payamount = (double)payments.GetValueOrDefault();

            // GetValueOrDefault makes a branch with no verified entries count as 0 without needing
            // a try block.
            double reciveAmount = context.VENDOR_ROUTE_ENTRY.Where(vre => vre.V_BRANCH_ID == VBID && vre.IS_VERIFY == true).Sum(tw => tw.V_WEIGHT * tw.RATE).GetValueOrDefault();

            // Example: cheques of 3000 plus advances of 2000, minus a verified value of 4000,
            // gives 1000.
            double total = checamount + payamount - reciveAmount;
            return total;
        }

        public bool SubCashFromVendor(int VBID, double Amount)
        {
            context = new db_dalviDorEntities();
            VENDOR_BRANCH vb = context.VENDOR_BRANCH.Find(VBID);
            PYMENT pyment = new PYMENT();
            pyment.IS_ACTIVE = true;
            // Stored as a negative advance so the payment sums above drop by Amount; an Amount of
            // 500 is stored as -500. If VBID is unknown, Find returns null and vb.VENDOR_ID
            // throws, because this method has no catch.
            pyment.ADVANCE_AMOUNT = -(decimal)Amount;
            pyment.V_BRANCH_ID = VBID;
            pyment.VENDOR_ID = vb.VENDOR_ID;
            pyment.TRANS_DATE = DateTime.Now;
            context.PYMENTs.Add(pyment);
            context.SaveChanges();
            return true;
        }

        public bool SubChequeFromVendor(int VBID,double Amount)
        {
            return false;
        }


        /// <summary>
        /// Get Credit and Debits BY_VENDOR_BRANCH_ID
        /// </summary>
        /// <param name="VBID"></param>
        /// <returns>VendorCreditDebitCM</returns>
        public VendorCreditDebitCM GetTotlCrditAndDbitbyVendorBrchID(int VBID)
        {
            VendorCreditDebitCM vendorCrdbt = new VendorCreditDebitCM();
            context = new db_dalviDorEntities();
            var entity = context.VENDOR_BRANCH.Find(VBID);
            if (entity!=null)
            {
                // Contract type 1 counts only active advance payments as debit and type 2 only
                // live cheques; any other value, including null, adds both. These sums run in
                // memory over the branch's navigation collections after ToList.
                if (entity.CONTRACT_TYPE==1 && entity.CONTRACT_TYPE!=null)
                {
                    vendorCrdbt.TotalDebit = (double)entity.PYMENTs.Where(p => p.IS_ACTIVE == true).ToList().Sum(pmt => pmt.ADVANCE_AMOUNT).Value;
                }
                else if (entity.CONTRACT_TYPE == 2 && entity.CONTRACT_TYPE != null)                
                {                    
                    vendorCrdbt.TotalDebit = (double)entity.BANK_RECORDS.Where(p => p.IS_ACTIVE == true && p.STATUS==1).ToList().Sum(pmt => pmt.AMOUNT).Value;
                }
                else
                {
                    vendorCrdbt.TotalDebit = (double)entity.PYMENTs.Where(p => p.IS_ACTIVE == true).ToList().Sum(pmt => pmt.ADVANCE_AMOUNT).Value + (double)entity.BANK_RECORDS.Where(p => p.IS_ACTIVE == true && p.STATUS==1).ToList().Sum(pmt => pmt.AMOUNT).Value;
                }                
                // Credit sums every route entry of the branch whatever its IS_VERIFY flag, unlike
                // the balance methods above.
                vendorCrdbt.Totalcredit = entity.VENDOR_ROUTE_ENTRY.ToList().Sum(vre => vre.V_WEIGHT * vre.RATE).Value;
                vendorCrdbt.V_BRANCH_ID = entity.VENDOR_BRANCH_ID;
                vendorCrdbt.VENDOR_ID = entity.VENDOR_ID.Value;
            }
            // For an unknown VBID the object comes back with default values.
            return vendorCrdbt;
        } 





        public bool BankTransaction(BANK_TO_BANK_TRANSCT bnk)
        {
            context = new db_dalviDorEntities();
            // The source bank's balance is everything it has received minus everything it has sent
            // across all recorded transfers.
            var sentTransfers = context.BANK_TO_BANK_TRANSCT.Where(b => b.BANKID_FROM == bnk.BANKID_FROM).ToList();
            var receivedTransfers = context.BANK_TO_BANK_TRANSCT.Where(m => m.BANKID_TO ==bnk.BANKID_FROM).ToList();
            if (bnk.BANKID_TO!=bnk.BANKID_FROM && bnk.AMOUNT>0)
            {
                decimal? Sourcecredit = receivedTransfers.Sum(am => am.AMOUNT);
                decimal? Sourcedebit = sentTransfers.Sum(bnk_a => bnk_a.AMOUNT);
                decimal? Sourcetotal = Sourcecredit - Sourcedebit;

                // The balance must strictly exceed the amount. Example: received 10000 and sent
                // 4000 leaves 6000, which allows 5999.99 but rejects 6000. Transfers to the same
                // bank, or of zero or negative amounts, are refused.
                if (Sourcetotal>bnk.AMOUNT)
                {
                    context.BANK_TO_BANK_TRANSCT.Add(bnk);
                    context.SaveChanges();
                    return true;
                }
                
            }
            return false;
        }

        public bool DeleteBankTransaction(int id)
        {
            context = new db_dalviDorEntities();
            BANK_TO_BANK_TRANSCT bnk = context.BANK_TO_BANK_TRANSCT.Find(id);
            try
            {
                if (bnk!=null)
                {
                    // This is a hard delete, unlike cheque cancel. It returns false for an unknown
                    // id or when the save throws.
                    context.Entry(bnk).State = System.Data.Entity.EntityState.Deleted;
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
