/*
 * Exercises route setup and the route-entry workflow. Routes are added with unique, non-empty
 * names, then listed and renamed, and a route header resolves driver and vehicle names. Route and
 * vendor entries are added, edited, verified and deleted through RouteEntriesBO and EditListBO.
 * Rate changes are checked to touch only entries dated inside the range and to rescale the
 * branch's RATE_FEMAN.
 */
using System.Collections.Generic;
using System.Linq;
using BusinessEntities;
using BusinessEntities.EntityBO;
using BusinessEntities.SettingBO;
using DATAMODEL;
using Xunit;

namespace BusinessLayer.Tests
{
    public class RouteTests : DbTest
    {
        [Fact]
        public void RoutesAreAddedListedFoundAndEdited()
        {
            var routes = new RouteBO();
            Assert.True(routes.AddRoutes("North"));
            int id = routes.GetRoutByName("North").ROUTE_ID;
            Assert.Single(routes.GetAllRoutes());
            // The static and instance lists and counters are checked to agree.
            Assert.Single(RouteBO.GetAllRoutesList());
            Assert.Equal(1, routes.GetTotalRoutes());
            Assert.Equal(1, RouteBO.GetRoutes());
            Assert.Equal("North", routes.getRouteNameByID(id));
            Assert.True(routes.EditRouteByID(new ROUTE { ROUTE_ID = id, NAME = "South" }));
            Assert.Equal("South", routes.getRouteByID(id).NAME);
        }

        [Fact]
        public void RoutesRefuseEmptyAndTakenNamesAndUnknownRoutesAreNotFound()
        {
            var routes = new RouteBO();
            routes.AddRoutes("North");
            // A taken name and an empty name are both refused, leaving the count at 1.
            Assert.False(routes.AddRoutes("North"));
            Assert.False(routes.AddRoutes(""));
            Assert.Equal(1, routes.GetTotalRoutes());
            // Unknown names and IDs give null, and editing an unknown ID returns false.
            Assert.Null(routes.GetRoutByName("East"));
            Assert.Null(routes.getRouteNameByID(99));
            Assert.False(routes.EditRouteByID(new ROUTE { ROUTE_ID = 99, NAME = "East" }));
        }

        [Fact]
        public void RouteHeaderNamesTheRouteDriverAndVehicle()
        {
            int route = Route();
            var settings = new SettingBO();
            settings.AddnewDriver(new DRIVER { DR_NAME = "Aslam" });
            // AddnewDriver has an overload taking a VEHICLE, which adds a vehicle.
            settings.AddnewDriver(new VEHICLE { VEHICLE_NO = "LHR-1" });
            // The date text is passed through to Entry_Date unchanged.
            var header = new RouteBO().GetRouteHeaderByID(route, settings.getAllDrivers()[0].DRIVER_ID, settings.getAllVehicles()[0].VEHICLE_ID, "10-12-2026");
            Assert.Equal(("North", "Aslam", "LHR-1", "10-12-2026"), (header.RouteName, header.DriverName, header.VehicleNo, header.Entry_Date));
            // The ?? chain yields null only if all three GeneralBO lookups return null for ID 99.
            Assert.Null(new GeneralBO().getRouteNameByID(99) ?? new GeneralBO().getDriverByID(99) ?? new GeneralBO().getVehicleByID(99));
        }

        [Fact]
        public void RouteEntriesAreAddedFoundAndDeleted()
        {
            int route = Route();
            int branch = Branch(route);
            var entries = new RouteEntriesBO();
            var entry = entries.AddRouteEntry(new ROUTE_ENTREES { ROUTE_ID = route, ENTRY_DATE = Day, IS_VERIFY = false });
            // AddRouteEntry returns the saved entity with its generated ID.
            Assert.True(entry.ID > 0);
            Assert.True(entries.AddVENDOR_ROUTE_ENTRY(new List<VENDOR_ROUTE_ENTRY> { new VENDOR_ROUTE_ENTRY { R_ENTRY_ID = entry.ID, V_BRANCH_ID = branch, V_WEIGHT = 5, IS_VERIFY = false } }));
            Assert.Equal(Day, entries.GetRouteEntryByID(entry.ID).ENTRY_DATE);
            // An unverified vendor entry appears in EditListBO's unverified listing.
            Assert.Equal(5, new EditListBO().getAllVendorRouteEntries(entry.ID).Single().V_WEIGHT);
            // Both ID 0 and an unknown ID are refused.
            Assert.False(entries.DeleteRouteEntry(0));
            Assert.False(entries.DeleteRouteEntry(99));
            Assert.True(entries.DeleteRouteEntry(entry.ID));
            Assert.Null(entries.GetRouteEntryByID(entry.ID));
        }

        [Fact]
        public void RouteEntriesAreReviewedEditedAndVerified()
        {
            int route = Route();
            int branch = Branch(route);
            int older = Entry(route, branch, Day.AddDays(-1), 5, verify: false);
            int newer = Entry(route, branch, Day, 6, verify: false);
            var edit = new EditListBO();
            // Unverified route entries are listed newest date first.
            Assert.Equal(new[] { newer, older }, edit.getAllRouteEntries().Select(e => e.ID));
            Assert.True(edit.EditRouteEntry(50, older));
            // The first weight becomes TOTAL_W, and the second shows as Machine_W once the entry
            // is verified.
            Assert.Equal(60, edit.EditVendorEntry(60, 55, older).TOTAL_W);
            int vendorEntry = edit.getAllVendorRouteEntries(older).Single().R_ENTRY_V_BRANCH_ID;
            // Sets the vendor entry's weight to 7, which is read back after verification.
            Assert.True(edit.EditAllVendorRouteEntry(vendorEntry, 7));
            // Verification moves the entry from the unverified listings to the verified ones,
            // leaving only the newer entry unverified.
            Assert.True(edit.OKVendorEntriesBYRouteEntryID(older));
            var verified = edit.getAllVerifiedRouteEntries().Single();
            Assert.Equal((older, 55.0), (verified.ID, verified.Machine_W.Value));
            Assert.Equal(7, edit.getAllVerifiedVendorRouteEntries(older).Single().V_WEIGHT);
            Assert.Empty(edit.getAllVendorRouteEntries(older));
            Assert.Equal(newer, edit.getAllRouteEntries().Single().ID);
        }

        /// <summary>
        /// Rates of the branch's verified entries within 30 days either side, in the ascending date
        /// order GetVendorReports returns.
        /// </summary>
        static IEnumerable<double?> Rates(int branch)
        {
            return new ReportsBO().GetVendorReports(branch, Day.AddDays(-30), Day.AddDays(30)).Select(v => v.RATE);
        }

        [Fact]
        public void ChangeRouteRateSetsTheRateOnlyWithinTheRange()
        {
            int route = Route();
            int branch = Branch(route);
            Entry(route, branch, Day.AddDays(-10), 1);
            Entry(route, branch, Day, 1);
            // The range runs from yesterday to tomorrow, so today's entry changes and the one 10
            // days back keeps 100.
            Assert.True(new EditListBO().ChangeRouteRate(Day.AddDays(-1), Day.AddDays(1), route, 150));
            Assert.Equal(new double?[] { 100, 150 }, Rates(branch));
            // The branch rate is rescaled too: 4000 went with 100, so 150 gives 6000.
            Assert.Equal(6000, new VendorBO().GetVendorBranchByID(branch).RATE_FEMAN);
        }

        [Fact]
        public void ChangeVendorRateSetsTheBranchsRateOnlyWithinTheRange()
        {
            int route = Route();
            int branch = Branch(route);
            int other = Branch(route);
            Entry(route, branch, Day.AddDays(-10), 1);
            Entry(route, branch, Day, 1);
            Entry(route, other, Day, 1);
            // Only the named branch changes; the other branch on the same route keeps 100 and
            // 4000.
            Assert.True(new EditListBO().ChangeVendorRate(Day.AddDays(-1), Day.AddDays(1), branch, 150));
            Assert.Equal(new double?[] { 100, 150 }, Rates(branch));
            Assert.Equal(new double?[] { 100 }, Rates(other));
            Assert.Equal(6000, new VendorBO().GetVendorBranchByID(branch).RATE_FEMAN);
            Assert.Equal(4000, new VendorBO().GetVendorBranchByID(other).RATE_FEMAN);
        }
    }
}
