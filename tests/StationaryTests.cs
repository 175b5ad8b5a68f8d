/*
 * Tests the stationary stock chain. Each stationary type has a main stock of serials, and slip
 * books are issued from it to routes in serial order. Slips are used by route entries or
 * cancelled, and a book closes once every serial is accounted for. Counts are traced through the
 * serial arithmetic, where a range from start to end holds end − start + 1 serials.
 */
using System.Linq;
using BusinessEntities.EntityBO;
using DATAMODEL;
using Xunit;

namespace BusinessLayer.Tests
{
    public class StationaryTests : DbTest
    {
        [Fact]
        public void MainStockIsAddedListedAndExtended()
        {
            int type = Save(new STATIONARY_TYPES { STATIONARY_NAME = "Slip book" }).ID;
            var stationary = new StationaryBO();
            Assert.True(stationary.AddnewStock(101, 1000, type));
            var stock = stationary.getMainStock().Single();
            // Serials 101 to 1000 inclusive: 1000 − 101 + 1 = 900 in stock.
            Assert.Equal(("Slip book", 101L, 1000L, 900L), (stock.STATIONARY_NAME, stock.START_M_SERIAL, stock.END_M_SERIAL, stock.CURRENT_STOCK));
            Assert.Equal(1, stationary.GetTotalStationary());
            Assert.Equal(1, StationaryBO.GetTotalMainSt());
            Assert.Single(stationary.getStationaryStock());
            Assert.Single(StationaryBO.getAllStock());
            // Both lookups are passed the type's ID here and return the current start and end
            // serials.
            Assert.Equal(101, stationary.getCurrentStartSerialByStockID(type));
            Assert.Equal(1000, stationary.getCurrentEndSerialByStockID(type));
            // Extending the end to 2000 gives 2000 − 101 + 1 = 1900.
            Assert.True(stationary.AddnewMainStock(stock.ST_MAIN_STOCK_ID, 2000));
            var extended = stationary.GetmainStockByID(stock.ST_MAIN_STOCK_ID);
            Assert.Equal((2000L, 1900L), (extended.END_M_SERIAL.Value, extended.CURRENT_STOCK.Value));
            using (var db = new db_dalviDorEntities())
            {
                // BP_MAIN_STOCK still holds the range as first added, 101 to 1000, after the
                // extension.
                var before = db.BP_MAIN_STOCK.Single();
                Assert.Equal((101L, 1000L), (before.START_SR.Value, before.END_SR.Value));
            }
        }

        [Fact]
        public void MainStockRefusesAStockedTypeUntilUsedUpAndAnUnknownStock()
        {
            int type = SlipStock();
            var stationary = new StationaryBO();
            // A type that still has stock refuses a new range, and an unknown main stock ID
            // refuses extension.
            Assert.False(stationary.AddnewStock(1001, 2000, type));
            Assert.False(stationary.AddnewMainStock(99, 2000));
            Assert.Equal(1, stationary.GetTotalStationary());
            // Issuing up to 1000 uses the whole stock, after which a new range for the type is
            // accepted.
            stationary.AddIssueStockByStockID(type, 1000, Route());
            Assert.True(stationary.AddnewStock(1101, 2000, type));
            var stock = stationary.getMainStock().Single();
            // The same main stock row is reused: 2000 − 1101 + 1 = 900.
            Assert.Equal((1101L, 900L), (stock.CURRENT_START_SR, stock.CURRENT_STOCK));
        }

        [Fact]
        public void SlipBooksAreIssuedToRoutesAndFound()
        {
            int route = Route();
            int branch = Branch(route);
            int type = SlipStock();
            var stationary = new StationaryBO();
            // The first book starts at serial 1 and ends at the given 100.
            Assert.True(stationary.AddIssueStockByStockID(type, 100, route));
            var book = stationary.GetAllIssueStationary(route).Single();
            int id = book.ST_ISSUE_STK_ID;
            Assert.Equal((1L, 100L), (book.START_ISSUE_SERIAL.Value, book.END_ISSUE_SERIAL.Value));
            Entry(route, branch, Day, 5, slip: 1, bookId: id);
            var issued = stationary.getISSueStock().Single();
            // Current_Sr is 99: the book's 100 serials less the one slip used.
            Assert.Equal(("North", "Slip book", id, 99L), (issued.ROUTE_NAME, issued.STATIONARY_NAME, issued.ST_ISSUE_STOCK_ID, issued.Current_Sr));
            Assert.Equal(1, stationary.CountIssueStationar());
            Assert.Equal(1, StationaryBO.GetTotalIssueSt());
            Assert.Equal(route, stationary.getStationaryByID(id).ROUTE_ID);
            // The book is found by its issue date, and by route and date.
            Assert.Equal(id, stationary.getIssueStockByDate(stationary.getIssueStockByID(id).DATE.Value).ST_ISSUE_STK_ID);
            Assert.Equal(id, new RouteBO().GetIssueStockByRouteID(route, book.DATE.Value).ST_ISSUE_STK_ID);
            Assert.Equal(1, new RouteBO().getAllUsedSlipsByISSueStID(id).Single().SLIP_NO);
            var main = stationary.GetmainStockByID(book.ST_M_STK_ID.Value);
            // The main stock's next serial moves past the book to 101, leaving 1000 − 100 = 900.
            Assert.Equal((101L, 900L), (main.CURRENT_START_SR, main.CURRENT_STOCK));
        }

        [Fact]
        public void SlipBooksAreRefusedAt80UnusedSerialsOrTwoActiveBooks()
        {
            int type = SlipStock();
            int north = Route("North");
            int south = Route("South");
            var stationary = new StationaryBO();
            // North's book still has all 100 serials unused, so a second north book is refused.
            Assert.True(stationary.AddIssueStockByStockID(type, 100, north));
            Assert.False(stationary.AddIssueStockByStockID(type, 200, north));
            // South's books hold 10 serials each, 101 to 110 and 111 to 120, so a second is
            // allowed; with two active books a third is refused.
            Assert.True(stationary.AddIssueStockByStockID(type, 110, south));
            Assert.True(stationary.AddIssueStockByStockID(type, 120, south));
            Assert.False(stationary.AddIssueStockByStockID(type, 130, south));
            Assert.Equal(3, stationary.CountIssueStationar());
        }

        [Fact]
        public void SlipsAreCancelledCountedAndUsedSlipsListed()
        {
            int route = Route();
            int branch = Branch(route);
            // A book of serials 1 to 3.
            int book = Book(SlipStock(), 3, route);
            Entry(route, branch, Day, 5, slip: 1, bookId: book);
            // Slip -1 is saved but does not appear among the used slips below.
            Entry(route, branch, Day, 5, slip: -1, bookId: book);
            var stationary = new StationaryBO();
            Assert.True(stationary.CancelSlips(new[] { "2" }, book));
            // An empty string fails to parse as a number and throws.
            Assert.Throws<System.FormatException>(() => stationary.CancelSlips(new[] { "" }, book));
            Assert.Equal(2, stationary.GetAllCancelSlipByIssueStkID(book).Single().CANCEL_NO);
            Assert.Single(stationary.GetAllCnceledSlipsByISSueSTID(book));
            Assert.Equal(new long[] { 1 }, stationary.GetAllUsedSlipdsByISSueID(book));
            // Three serials less used slip 1 and cancelled slip 2 leaves 1.
            Assert.Equal(1, stationary.getRemainingSerialsByIssueID(book));
            Assert.Equal(2, stationary.getcurrentIssueSrByID(book));
            // With serial 3 still open, the book stays active with status 1.
            Assert.False(stationary.SerialStockStatusChangedByID(book));
            Assert.Equal(1, stationary.getIssueStockByID(book).STATUS);
        }

        [Fact]
        public void BooksCloseOnceUsedAndCancelledSlipsCoverThem()
        {
            int type = SlipStock();
            int north = Route("North");
            int south = Route("South");
            int branch = Branch(south);
            var stationary = new StationaryBO();
            int cancelled = Book(type, 3, north);
            stationary.CancelSlips(new[] { "1", "2" }, cancelled);
            // Cancelling 1 and 2 again records no duplicates, so the total is 3, not 5.
            stationary.CancelSlips(new[] { "1", "2", "3" }, cancelled);
            Assert.Equal(3, stationary.GetAllCancelSlipByIssueStkID(cancelled).Count);
            // Once all three serials are cancelled, the book closes to status 0 without a separate
            // call.
            Assert.Equal(0, stationary.getIssueStockByID(cancelled).STATUS);
            // The next serial after the first book is 4, so this book holds serial 4 only.
            int used = Book(type, 4, south);
            Entry(south, branch, Day, 5, slip: 4, bookId: used);
            // Using its only slip lets the status check close the book and return true.
            Assert.True(stationary.SerialStockStatusChangedByID(used));
            Assert.Equal(0, stationary.getIssueStockByID(used).STATUS);
        }
    }
}
