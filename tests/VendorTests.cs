/*
 * Tests vendor and branch records, branch updates by contract type, activation of advances and
 * cheques, and cash vouchers. AddnewVendor and AddnewVendorBranch return new IDs, which the
 * lookups, listings and counters are checked against. Unknown IDs are checked to give null or
 * zero. Advances and cheques are checked to start active and to be deactivated per branch.
 */
using System.Linq;
using BusinessEntities.EntityBO;
using DATAMODEL;
using Xunit;

namespace BusinessLayer.Tests
{
    public class VendorTests : DbTest
    {
        [Fact]
        public void VendorsAndBranchesAreAddedFoundListedAndRated()
        {
            int route = Route();
            var vendors = new VendorBO();
            int vendor = vendors.AddnewVendor(new VENDOR { CNIC = "1", IMAGE = new byte[] { 1, 2 } });
            // No contract type or active flag is given here, unlike in the Branch helper.
            int branch = vendors.AddnewVendorBranch(new VENDOR_BRANCH { VENDOR_ID = vendor, ROUTE_ID = route, VBNAME = "Dairy", CONTRACT_NO = 7, RATE_FEMAN = 4000, IS_FIRST_BRANCH = true });
            Assert.Equal("1", vendors.GetVendorByID(vendor).CNIC);
            // The image bytes come back as saved.
            Assert.Equal(new byte[] { 1, 2 }, vendors.getVendorImage(vendor).IMAGE);
            Assert.Equal("Dairy", vendors.GetVendorBranchByID(branch).VBNAME);
            var listed = vendors.GetAllVendors().Single();
            // The listing reports RATE as the branch's RATE_FEMAN, 4000.
            Assert.Equal(("North", branch, vendor, 4000), (listed.ROUTE_NAME, listed.V_BRANCH_ID, listed.VENDOR_ID, listed.RATE));
            Assert.Equal(branch, vendors.GetAllVendorsByRouteId(route).Single().VENDOR_BRANCH_ID);
            Assert.Equal(branch, vendors.GetAllVendorsByRouteIdWithPayment(route, 1).Single().VENDOR_BRANCH_ID);
            Assert.Equal(1, vendors.GetTotalVendors());
            Assert.Equal(1, VendorBO.GetVendors());
            Assert.Equal(7, VendorBO.GetVendorContractNoBYVBID(branch));
            // The per-unit rate read back is 100 for a RATE_FEMAN of 4000.
            Assert.Equal(100, vendors.GetVnedorRateByID(branch));
        }

        [Fact]
        public void UnknownVendorsAndBranchesAreNotFound()
        {
            var vendors = new VendorBO();
            Assert.Null(vendors.GetVendorByID(99));
            Assert.Null(vendors.getVendorImage(99));
            Assert.Null(vendors.GetVendorBranchByID(99));
            // An unknown branch's contract number comes back as 0.
            Assert.Equal(0, VendorBO.GetVendorContractNoBYVBID(99));
        }

        [Fact]
        public void BranchUpdateChangesTheNameForContractType3AndTheTermsOtherwise()
        {
            int route = Route();
            int branch = Branch(route);
            var vendors = new VendorBO();
            // Builds the same change each time, differing only in the name, so the two calls show
            // which fields each contract type applies.
            VENDOR_BRANCH Change(string name) => new VENDOR_BRANCH
            {
                VENDOR_BRANCH_ID = branch, ROUTE_ID = route, VBNAME = name, START_DATE = Day, END_DATE = Day.AddDays(30), PYMENT_TYPE = 2, RATE_FEMAN = 4400
            };
            // Type 3 applies the name and rate only; the dates and payment type stay null.
            vendors.UpdateVendor_Branch(Change("Renamed"), 3);
            var updated = vendors.GetVendorBranchByID(branch);
            Assert.Equal(("Renamed", null, null, 4400.0), (updated.VBNAME, updated.START_DATE, updated.PYMENT_TYPE, updated.RATE_FEMAN.Value));
            // Type 1 leaves the name unchanged and applies the dates and payment type.
            vendors.UpdateVendor_Branch(Change("Ignored"), 1);
            updated = vendors.GetVendorBranchByID(branch);
            Assert.Equal(("Renamed", Day, Day.AddDays(30), 2), (updated.VBNAME, updated.START_DATE.Value, updated.END_DATE.Value, updated.PYMENT_TYPE.Value));
        }

        [Fact]
        public void VendorUpdateKeepsTheImageWhenNoneIsGiven()
        {
            var vendors = new VendorBO();
            int vendor = vendors.AddnewVendor(new VENDOR { CNIC = "1", IMAGE = new byte[] { 9 }, IS_ACTIVE = false });
            // The update gives no image and no active flag.
            Assert.True(vendors.UpdateVendor(new VENDOR { VENDOR_ID = vendor, CNIC = "2" }));
            var updated = vendors.GetVendorByID(vendor);
            // The vendor is active after the update although it was added inactive.
            Assert.Equal(("2", true), (updated.CNIC, updated.IS_ACTIVE.Value));
            // The stored image is kept when the update carries none.
            Assert.Equal(new byte[] { 9 }, updated.IMAGE);
        }

        [Fact]
        public void AdvancesAndChequesAreAddedActiveAndDeactivatedByBranch()
        {
            int branch = Branch(Route());
            var vendors = new VendorBO();
            var bank = new BankBO();
            // Both records are passed IS_ACTIVE false, yet are read back active below.
            int payment = vendors.AddnewPyment(new PYMENT { V_BRANCH_ID = branch, ADVANCE_AMOUNT = 10, IS_ACTIVE = false }).ID;
            int cheque = vendors.AddnewBank(new BANK_RECORDS { V_BRANCH_ID = branch, AMOUNT = 10, STATUS = 1, IS_ACTIVE = false });
            Assert.True(bank.GetPymentDetailByPmtID(payment).IS_ACTIVE);
            Assert.True(bank.GetBankRecordByID(cheque).IS_ACTIVE);
            // Deactivation works per branch, on its advances and on its cheques respectively.
            Assert.True(vendors.DeactivePaymentByVBID(branch));
            Assert.True(vendors.DctiveBankRecordByVBID(branch));
            Assert.False(bank.GetPymentDetailByPmtID(payment).IS_ACTIVE);
            Assert.False(bank.GetBankRecordByVBID(branch).IS_ACTIVE);
        }

        [Fact]
        public void CashVouchersAreListedUpdatedAndDeleted()
        {
            int branch = Branch(Route());
            var vouchers = new VoucherBO();
            int kept = Advance(branch, 100, Day).ID;
            int deleted = Advance(branch, 200, Day).ID;
            // Changes the advance amount from 100 to 150 by payment ID.
            Assert.True(vouchers.UpdatecashVouchrs(kept, 150));
            Assert.True(vouchers.DeletecashVouchrs(deleted));
            // The deleted advance is gone, leaving only the updated one.
            Assert.Equal(150, vouchers.getallcashVouchrs().Single().ADVANCE_AMOUNT);
        }

        [Fact]
        public void CashVouchersLeaveOutInactiveAdvancesAndRefuseUnknownIds()
        {
            int branch = Branch(Route());
            var vouchers = new VoucherBO();
            Advance(branch, 100, Day);
            // Deactivated advances are left out of the voucher list.
            new VendorBO().DeactivePaymentByVBID(branch);
            Assert.Empty(vouchers.getallcashVouchrs());
            // Unknown IDs are refused for both update and delete.
            Assert.False(vouchers.UpdatecashVouchrs(99, 1));
            Assert.False(vouchers.DeletecashVouchrs(99));
        }
    }
}
