/*
 * Tests the bank business object against a freshly created database. Cheques are seeded per vendor
 * branch through the DbTest helpers, then listed, counted, replaced, cancelled and totalled.
 * Bank-to-bank transfers are checked against a balance seeded through SettingBO. Branch balances
 * are asserted as worked sums of advances and cheques, less verified entry weight times the rate
 * of 100 that Entry uses.
 */
using System.Linq;
using BusinessEntities.EntityBO;
using BusinessEntities.SettingBO;
using DATAMODEL;
using Xunit;

namespace BusinessLayer.Tests
{
    public class BankTests : DbTest
    {
        [Fact]
        public void ChequesAreListedByCashDateReplacedAndCancelled()
        {
            int branch = Branch(Route());
            var bank = new BankBO();
            var late = Cheque(branch, 300, Day.AddDays(20));
            var early = Cheque(branch, 200, Day.AddDays(-5));
            // Listing is ordered by cash date, so the cheque five days back comes first even
            // though it was added second.
            Assert.Equal(new[] { early.BANK_ID, late.BANK_ID }, bank.GetAllBankRecords().Select(b => b.BANK_ID));
            // Only the cheque cashing after today counts as post-dated, and the instance and
            // static counters agree.
            Assert.Equal(1, bank.GetTotalPostDatedCheques());
            Assert.Equal(1, BankBO.GetPostDatedCheques());
            Assert.Equal(branch, bank.GetBankRecordByVBID(branch).V_BRANCH_ID);
            late.CHEQUE_NO = "(101)";
            Assert.True(bank.ReplaceCheque(late));
            Assert.Equal("(101)", bank.GetBankRecordByID(late.BANK_ID).CHEQUE_NO);
            Assert.True(bank.CancelChequeByID(late.BANK_ID));
            // A cancelled cheque is no longer found by ID and drops out of the listing.
            Assert.Null(bank.GetBankRecordByID(late.BANK_ID));
            Assert.Equal(early.BANK_ID, bank.GetAllBankRecords().Single().BANK_ID);
        }

        [Fact]
        public void ChequeChangesRefuseUnknownIdsAndPostDatedCountsOnlyActiveCheques()
        {
            int branch = Branch(Route());
            var bank = new BankBO();
            Cheque(branch, 300, Day.AddDays(20));
            new VendorBO().DctiveBankRecordByVBID(branch);
            // Deactivating the branch's cheques removes its only post-dated cheque from the count.
            Assert.Equal(0, bank.GetTotalPostDatedCheques());
            Assert.False(bank.CancelChequeByID(99));
            Assert.False(bank.ReplaceCheque(new BANK_RECORDS { BANK_ID = 99 }));
        }

        [Fact]
        public void BankTransfersAreMadeListedAndDeleted()
        {
            // Seeds bank 1 with an incoming 1000 from bank 9 through SettingBO.
            new SettingBO().AddnewBankTransact(new BANK_TO_BANK_TRANSCT { BANKID_FROM = 9, BANKID_TO = 1, AMOUNT = 1000 });
            var bank = new BankBO();
            var transfer = new BANK_TO_BANK_TRANSCT { BANKID_FROM = 1, BANKID_TO = 2, AMOUNT = 300 };
            // The delete below uses transfer.ID, so BankTransaction must fill in the generated ID
            // on the object passed in.
            Assert.True(bank.BankTransaction(transfer));
            // Bank 1 is on both sides here, so it lists the incoming 1000 and the outgoing 300;
            // bank 2 lists only the 300.
            Assert.Equal(2, bank.GetAllBankToBankTransact(1).Count);
            Assert.Equal(300, bank.GetAllBankToBankTransact(2).Single().AMOUNT);
            Assert.True(bank.DeleteBankTransaction(transfer.ID));
            // A second delete of the same ID fails because the row is gone.
            Assert.False(bank.DeleteBankTransaction(transfer.ID));
        }

        [Fact]
        public void BankTransferRefusesTheSameBankANonPositiveAmountAndAnAmountNotBelowTheBalance()
        {
            new SettingBO().AddnewBankTransact(new BANK_TO_BANK_TRANSCT { BANKID_FROM = 9, BANKID_TO = 1, AMOUNT = 1000 });
            var bank = new BankBO();
            Assert.False(bank.BankTransaction(new BANK_TO_BANK_TRANSCT { BANKID_FROM = 1, BANKID_TO = 1, AMOUNT = 100 }));
            Assert.False(bank.BankTransaction(new BANK_TO_BANK_TRANSCT { BANKID_FROM = 1, BANKID_TO = 2, AMOUNT = 0 }));
            // Bank 1 holds 1000, so sending all 1000 is refused and 999 is allowed: the amount
            // must stay strictly below the balance.
            Assert.False(bank.BankTransaction(new BANK_TO_BANK_TRANSCT { BANKID_FROM = 1, BANKID_TO = 2, AMOUNT = 1000 }));
            Assert.True(bank.BankTransaction(new BANK_TO_BANK_TRANSCT { BANKID_FROM = 1, BANKID_TO = 2, AMOUNT = 999 }));
        }

        [Fact]
        public void BranchBalancesAreAdvancesLessVerifiedWeightTimesRate()
        {
            int route = Route();
            int branch = Branch(route);
            var bank = new BankBO();
            // A new branch with no advances, cheques or entries totals zero on all three balances.
            Assert.Equal(0, bank.GetPymentByVBID(branch) + bank.getcheeckAmontBYVBID(branch) + bank.getcheeckandAmontBYVBID(branch));
            int advance = Advance(branch, 5000, Day).ID;
            Cheque(branch, 20000, Day.AddDays(10));
            Entry(route, branch, Day, 10);
            Entry(route, branch, Day, 3, verify: false);
            // Only the verified 10 units count: 10 × 100 = 1000, so the 5000 advance less 1000
            // gives 4000; the unverified 3 units are ignored.
            Assert.Equal(4000, bank.GetPymentByVBID(branch));
            // The cheque balance nets the same 1000: 20000 − 1000 = 19000.
            Assert.Equal(19000, bank.getcheeckAmontBYVBID(branch));
            // The combined balance adds both sides: 5000 + 20000 − 1000 = 24000.
            Assert.Equal(24000, bank.getcheeckandAmontBYVBID(branch));
            Assert.Equal(5000, bank.GetPymentDetailByPmtID(advance).ADVANCE_AMOUNT);
            // Taking 500 in cash lowers the advance side: 4000 − 500 = 3500.
            Assert.True(bank.SubCashFromVendor(branch, 500));
            Assert.Equal(3500, bank.GetPymentByVBID(branch));
        }

        [Fact]
        public void DebitCountsCashForContractType1ChequesFor2AndBothOtherwise()
        {
            int route = Route();
            // Each tuple pairs a contract type with its expected debit: cash only, cheques only,
            // or both.
            foreach (var (type, debit) in new[] { (1, 5000.0), (2, 20000.0), (3, 25000.0) })
            {
                int branch = Branch(route, type);
                Advance(branch, 5000, Day);
                Cheque(branch, 20000, Day);
                // A status 0 cheque is left out of every debit, so type 2 gives 20000, not 20700.
                Cheque(branch, 700, Day, status: 0);
                Entry(route, branch, Day, 10);
                var totals = new BankBO().GetTotlCrditAndDbitbyVendorBrchID(branch);
                // Credit is 10 verified units at 100 = 1000 for every type; type 3's debit is 5000
                // + 20000.
                Assert.Equal((debit, 1000.0, branch), (totals.TotalDebit, totals.Totalcredit, totals.V_BRANCH_ID));
            }
        }
    }
}
