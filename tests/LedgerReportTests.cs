/*
 * Checks the vendor and route ledgers and the report queries on seeded data. Ledger figures are
 * traced from advances, cheques and verified entries, split at the start of the date range.
 * Reports are checked for date range, verification, ordering and route selection, including -1 for
 * every route in the cheque reports.
 */
using System.Linq;
using BusinessEntities.EntityBO;
using Xunit;

namespace BusinessLayer.Tests
{
    public class LedgerReportTests : DbTest
    {
        [Fact]
        public void VendorLedgerSumsAdvancesAndVerifiedEntriesBeforeAndWithinTheRange()
        {
            int route = Route();
            int branch = Branch(route);
            Advance(branch, 1000, Day.AddDays(-10));
            Cheque(branch, 2000, Day.AddDays(20));
            Entry(route, branch, Day.AddDays(-10), 5);
            Entry(route, branch, Day, 10);
            Entry(route, branch, Day, 4, verify: false);
            var ledger = new Ledger().GetVendorLedgerByID(branch, Day.AddDays(-5), Day.AddDays(1));
            // Before the range: 1000 advance − 5 units × 100 = 500. In range: 2000 from the cheque
            // and 10 verified units × 100 = 1000, with the unverified 4 dropped. Remaining: 500 +
            // 2000 − 1000 = 1500.
            Assert.Equal((500.0, 2000.0, 1000.0, 10.0, 1500.0), (ledger.Advance_Amount, ledger.Select_Date_Advance_Amount, ledger.Total_Amount, ledger.Total_Weight, ledger.Remaining_Amount));
            // V_NAME holds the branch's VBNAME.
            Assert.Equal(("North", "Dairy", branch), (ledger.RouteName, ledger.V_NAME, ledger.V_BRANCH_ID));
        }

        [Fact]
        public void RouteLedgersHoldOneLedgerPerBranchAndAnInactiveBranchGetsAnEmptyLedger()
        {
            int route = Route();
            int active = Branch(route);
            int inactive = Branch(route, active: false);
            Advance(active, 300, Day);
            var ledgers = new Ledger().GetRouteLedgersByID(route, Day, Day);
            // The inactive branch still gets a ledger, with 0 remaining.
            Assert.Equal(new[] { (active, 300.0), (inactive, 0.0) }, ledgers.Select(l => (l.V_BRANCH_ID, l.Remaining_Amount)));
            var empty = new Ledger().GetVendorLedgerByID(inactive, Day, Day);
            // Asked for directly, an inactive branch yields a blank ledger with no name and ID 0.
            Assert.Equal((null, 0), (empty.V_NAME, empty.V_BRANCH_ID));
        }

        [Fact]
        public void ReportsListVerifiedEntriesInTheRangeByDateAndTheRoutesBranches()
        {
            int route = Route();
            int branch = Branch(route);
            int later = Entry(route, branch, Day, 1);
            int earlier = Entry(route, branch, Day.AddDays(-2), 1);
            Entry(route, branch, Day, 1, verify: false);
            Entry(route, branch, Day.AddDays(-20), 1);
            var reports = new ReportsBO();
            // Ascending by date; the unverified entry and the one 20 days back are left out.
            Assert.Equal(new int?[] { earlier, later }, reports.GetVendorReports(branch, Day.AddDays(-5), Day).Select(v => v.R_ENTRY_ID));
            // Order() sorts the IDs, so only membership is checked; later was created first and
            // has the lower ID.
            Assert.Equal(new[] { later, earlier }, reports.GetRouteReports(route, Day.AddDays(-5), Day).Select(e => e.ID).Order());
            Assert.Equal(branch, reports.GetLeavesReport(route).Single().VENDOR_BRANCH_ID);
            // An unknown route gives an empty list, not null.
            Assert.Empty(reports.GetLeavesReport(99));
        }

        [Fact]
        public void ChequeReportsSelectByStatusNumberAndCashDateForOneRouteOrAll()
        {
            int route = Route("North");
            // Two branches on different routes; the replaced numbers carry a bracket on one side
            // or the other, and both count as replaced.
            foreach (var (branch, replaced) in new[] { (Branch(route), "(7"), (Branch(Route("South")), "7)") })
            {
                Cheque(branch, 1, Day.AddDays(-1));
                Cheque(branch, 1, Day.AddDays(1));
                Cheque(branch, 1, Day.AddDays(-1), replaced);
                Cheque(branch, 1, Day.AddDays(1), status: 0);
            }
            var reports = new ReportsBO();
            // Per route: one status 0 cheque is cancelled, one bracketed number is replaced, the
            // two past-dated status 1 cheques are paid, and the future status 1 cheque is due.
            Assert.Equal((1, 1, 2, 1), (reports.getCancelcheques(route).Count, reports.getReplacedcheques(route).Count, reports.getPaidcheques(route).Count, reports.getDuecheques(route).Count));
            // -1 selects every route, so each count doubles.
            Assert.Equal((2, 2, 4, 2), (reports.getCancelcheques(-1).Count, reports.getReplacedcheques(-1).Count, reports.getPaidcheques(-1).Count, reports.getDuecheques(-1).Count));
        }
    }
}
