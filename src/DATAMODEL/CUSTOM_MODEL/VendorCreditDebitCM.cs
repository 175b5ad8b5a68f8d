/*
 * Non-entity debit and credit totals for one vendor branch, held as doubles.
 */
namespace DATAMODEL.CUSTOM_MODEL
{
    public class VendorCreditDebitCM
    {
        public int VENDOR_ID { get; set; }
        public int V_BRANCH_ID { get; set; }
        public double TotalDebit { get; set; }
        public double Totalcredit { get; set; }
    }
}
