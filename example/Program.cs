using System;
using System.Collections.Generic;
using System.Data.Entity;
using BusinessEntities.EntityBO;
using DATAMODEL;

// The library's example: a route, a vendor branch on it, an advance and a cheque, a verified route entry,
// then the branch's ledger and its credit and debit. Runs on the SQL Server stand-in in stubs/.
DbConfiguration.SetConfiguration(new SqlServerStandIn.StandInConfiguration());
using (var db = new db_dalviDorEntities())
{
    // Delete then Create removes and rebuilds the database file, so the ids and totals printed
    // come from this run alone.
    db.Database.Delete();
    db.Database.Create();
}

var routes = new RouteBO();
routes.AddRoutes("North");
int routeId = routes.GetRoutByName("North").ROUTE_ID;

var vendors = new VendorBO();
int vendorId = vendors.AddnewVendor(new VENDOR { CNIC = "35202-1234567-1", IS_ACTIVE = true });
int branchId = vendors.AddnewVendorBranch(new VENDOR_BRANCH
{
    VENDOR_ID = vendorId, ROUTE_ID = routeId, VBNAME = "Dairy One", ADDRESS = "Main Road",
    CONTRACT_TYPE = 3, RATE_FEMAN = 4000, IS_ACTIVE = true
});
DateTime day = DateTime.Today;
vendors.AddnewPyment(new PYMENT { VENDOR_ID = vendorId, V_BRANCH_ID = branchId, ADVANCE_AMOUNT = 5000, TRANS_DATE = day });
new BankBO().AddnewCheque(new BANK_RECORDS
{
    VANDOR_ID = vendorId, V_BRANCH_ID = branchId, CHEQUE_NO = "100200", AMOUNT = 20000,
    ISSUE_DATE = day, CASH_DATE = day.AddDays(30), STATUS = 1, IS_ACTIVE = true
});

ROUTE_ENTREES entry = new RouteEntriesBO().AddRouteEntry(new ROUTE_ENTREES { ROUTE_ID = routeId, ENTRY_DATE = day, IS_VERIFY = false });
new RouteEntriesBO().AddVENDOR_ROUTE_ENTRY(new List<VENDOR_ROUTE_ENTRY>
{
    new VENDOR_ROUTE_ENTRY { R_ENTRY_ID = entry.ID, V_BRANCH_ID = branchId, SLIP_NO = 1, V_WEIGHT = 120, RATE = vendors.GetVnedorRateByID(branchId), IS_VERIFY = false }
});
new EditListBO().OKVendorEntriesBYRouteEntryID(entry.ID);

// The range from yesterday to tomorrow brackets day, the date given to the advance and the route
// entry; the cheque's cash date, thirty days on, lies outside it.
var ledger = new Ledger().GetVendorLedgerByID(branchId, day.AddDays(-1), day.AddDays(1));
Console.WriteLine($"Ledger of {ledger.V_NAME} on route {ledger.RouteName}");
Console.WriteLine($"  opening advance   {ledger.Advance_Amount,10:F2}");
Console.WriteLine($"  advances in range {ledger.Select_Date_Advance_Amount,10:F2}");
Console.WriteLine($"  weight            {ledger.Total_Weight,10:F2}");
Console.WriteLine($"  amount            {ledger.Total_Amount,10:F2}");
Console.WriteLine($"  remaining         {ledger.Remaining_Amount,10:F2}");
var totals = new BankBO().GetTotlCrditAndDbitbyVendorBrchID(branchId);
Console.WriteLine($"Debit {totals.TotalDebit:F2}, credit {totals.Totalcredit:F2}");
