/*
 * Shared base for the business-layer tests. Its static constructor registers the Entity Framework
 * configuration once, and each test instance drops and recreates the database. The protected
 * helpers build data in the order the BO classes need: a route before a branch, a branch before
 * entries, advances and cheques, and a stationary type with main stock before any slip book is
 * issued.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BusinessEntities.EntityBO;
using DATAMODEL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BusinessLayer.Tests
{
    // Each test starts on an empty database of the SQL Server stand-in; the helpers seed it through the BO classes.
    public abstract class DbTest
    {
        /// <summary>
        /// Evaluated once when the class is initialised, so all tests in a run share the same date
        /// as today.
        /// </summary>
        protected static readonly DateTime Day = DateTime.Today;

        static DbTest()
        {
            // Runs once, before any context in the derived tests is created; Entity Framework
            // takes its configuration at first use.
            DbConfiguration.SetConfiguration(new SqlServerStandIn.StandInConfiguration());
        }

        protected DbTest()
        {
            using (var db = new db_dalviDorEntities())
            {
                // xUnit builds a new instance for each test, so every test starts from a recreated
                // database; the assembly setting above stops tests from using it at the same time.
                db.Database.Delete();
                db.Database.Create();
            }
        }

        /// <summary>
        /// Writes an entity straight through the context for tables the tests seed without a BO
        /// call; after SaveChanges the returned entity carries its generated key.
        /// </summary>
        protected static T Save<T>(T entity) where T : class
        {
            using (var db = new db_dalviDorEntities())
            {
                db.Set<T>().Add(entity);
                db.SaveChanges();
            }
            return entity;
        }

        protected static int Route(string name = "North")
        {
            new RouteBO().AddRoutes(name);
            // A taken name makes AddRoutes refuse, and the lookup then returns the existing
            // route's ID.
            return new RouteBO().GetRoutByName(name).ROUTE_ID;
        }

        protected static int Branch(int routeId, int contractType = 3, bool active = true)
        {
            // Each call adds a new vendor, so two branches never share one.
            int vendorId = new VendorBO().AddnewVendor(new VENDOR { CNIC = "1" });
            // RATE_FEMAN 4000 is read back elsewhere as a per-unit rate of 100; contract type
            // defaults to 3.
            return new VendorBO().AddnewVendorBranch(new VENDOR_BRANCH
            {
                VENDOR_ID = vendorId, ROUTE_ID = routeId, VBNAME = "Dairy", CONTRACT_NO = 7, CONTRACT_TYPE = contractType,
                RATE_FEMAN = 4000, IS_FIRST_BRANCH = true, IS_ACTIVE = active
            });
        }

        // A route entry with one vendor entry of the weight at rate 100; returns the route entry's ID.
        protected static int Entry(int routeId, int branchId, DateTime day, double weight, bool verify = true, int slip = 1, int? bookId = null)
        {
            // The route entry starts unverified, and verification happens below once its vendor
            // entry exists.
            int id = new RouteEntriesBO().AddRouteEntry(new ROUTE_ENTREES { ROUTE_ID = routeId, ENTRY_DATE = day, IS_VERIFY = false }).ID;
            new RouteEntriesBO().AddVENDOR_ROUTE_ENTRY(new List<VENDOR_ROUTE_ENTRY>
            {
                new VENDOR_ROUTE_ENTRY { R_ENTRY_ID = id, V_BRANCH_ID = branchId, ISSUE_ST_ID = bookId, SLIP_NO = slip, V_WEIGHT = weight, RATE = 100, IS_VERIFY = false }
            });
            // Verified entries count toward balances, ledgers and reports; pass verify: false to
            // seed one that those leave out.
            if (verify)
                new EditListBO().OKVendorEntriesBYRouteEntryID(id);
            return id;
        }

        protected static PYMENT Advance(int branchId, decimal amount, DateTime day)
        {
            // Returns the saved payment so callers can read its ID.
            return new VendorBO().AddnewPyment(new PYMENT { V_BRANCH_ID = branchId, ADVANCE_AMOUNT = amount, TRANS_DATE = day });
        }

        protected static BANK_RECORDS Cheque(int branchId, decimal amount, DateTime cashDate, string number = "100", int status = 1)
        {
            // Issued today, active, with status 1 by default; the object passed to AddnewCheque is
            // the one returned, and callers read its BANK_ID.
            var cheque = new BANK_RECORDS { V_BRANCH_ID = branchId, CHEQUE_NO = number, AMOUNT = amount, ISSUE_DATE = Day, CASH_DATE = cashDate, STATUS = status, IS_ACTIVE = true };
            new BankBO().AddnewCheque(cheque);
            return cheque;
        }

        // A slip book type with serials 1 to 1000 in the main stock; returns the type's ID.
        protected static int SlipStock()
        {
            int type = Save(new STATIONARY_TYPES { STATIONARY_NAME = "Slip book" }).ID;
            // Serials 1 to 1000 give a stock of 1000 with serial 1 next to issue.
            new StationaryBO().AddnewStock(1, 1000, type);
            return type;
        }

        // Issues the route the next serials of the stock up to the end serial; returns the book's ID.
        protected static int Book(int type, long end, int routeId)
        {
            new StationaryBO().AddIssueStockByStockID(type, end, routeId);
            // Issuing does not return the book, so the route's highest book ID is taken as the
            // newest.
            return new StationaryBO().GetAllIssueStationary(routeId).Max(b => b.ST_ISSUE_STK_ID);
        }
    }
}
