/*
 * Covers the settings, drop-down, cash-head and user business objects. Drivers, vehicles, banks,
 * transfers and cash heads are added and read back through their lists. The drop-down lists are
 * checked to hold what was seeded. Users are created with a timestamp, then updated and deleted.
 */
using System;
using System.Linq;
using BusinessEntities.DropDownBO;
using BusinessEntities.EntityBO;
using BusinessEntities.SettingBO;
using DATAMODEL;
using DATAMODEL.CUSTOM_MODEL;
using Xunit;

namespace BusinessLayer.Tests
{
    public class SettingTests : DbTest
    {
        [Fact]
        public void SettingsAddAndListDriversVehiclesBanksAndTransfers()
        {
            var settings = new SettingBO();
            Assert.True(settings.AddnewDriver(new DRIVER { DR_NAME = "Aslam" }));
            Assert.True(settings.AddnewDriver(new VEHICLE { VEHICLE_NO = "LHR-1" }));
            int bank = settings.AddnewBankName(new BANKS_NAME()).ID;
            // A transfer with only a receiving bank is accepted and is listed under that bank.
            Assert.True(settings.AddnewBankTransact(new BANK_TO_BANK_TRANSCT { BANKID_TO = bank, AMOUNT = 100 }));
            Assert.Equal("Aslam", settings.getAllDrivers().Single().DR_NAME);
            Assert.Equal("LHR-1", settings.getAllVehicles().Single().VEHICLE_NO);
            Assert.Equal(bank, settings.getAllBanks().Single().ID);
            Assert.Equal(100, new BankBO().GetAllBankToBankTransact(bank).Single().AMOUNT);
        }

        [Fact]
        public void DropDownListsHoldWhatWasAddedAndOnlyActiveRouteDates()
        {
            var settings = new SettingBO();
            settings.AddnewBankName(new BANKS_NAME());
            settings.AddnewDriver(new VEHICLE { VEHICLE_NO = "LHR-1" });
            settings.AddnewDriver(new DRIVER { DR_NAME = "Aslam" });
            new CashHeadBO().AddnewCashHeadName(new HEAD_NAME());
            Save(new GOOD());
            // Two issued stocks are saved directly; only the status 1 one should appear among the
            // route dates.
            Save(new ST_ISSUE_STOCK { STATUS = 1, DATE = Day });
            Save(new ST_ISSUE_STOCK { STATUS = 0, DATE = Day });
            // Adds the route and branch that the route and branch lists return.
            Branch(Route());
            Assert.Single(DropDownBO.AllBanks());
            Assert.Equal("LHR-1", DropDownBO.ALLVehicles().Single().VEHICLE_NO);
            Assert.Equal(1, DropDownBO.AllRouteDates().Single().STATUS);
            Assert.Single(DropDownBO.AllGoods());
            Assert.Equal("Aslam", DropDownBO.AllDrivers().Single().DR_NAME);
            Assert.Equal("Dairy", DropDownBO.AllVendor_Branches().Single().VBNAME);
            Assert.Equal("North", DropDownBO.AllRoutes().Single().NAME);
            Assert.Single(DropDownBO.ALLCashHeadNames());
        }

        [Fact]
        public void CashHeadsAndTheirNamesAreAddedAndListed()
        {
            var cash = new CashHeadBO();
            Assert.True(cash.AddnewCashHeadName(new HEAD_NAME()));
            Assert.True(cash.AddNewCashHead(new CASH_HEAD()));
            Assert.Single(cash.getAllCashHeadName());
            Assert.Single(cash.getAllCashHead());
        }

        [Fact]
        public void UsersAreCreatedStampedUpdatedAndDeleted()
        {
            var users = new UserBO();
            var user = new USER { F_NAME = "Ali", L_NAME = "Raza" };
            // Taken before creation so the stamped time can be bounded on both sides.
            DateTime before = DateTime.Now;
            // CreateUsers also fills in user.USER_ID, which the update and delete below use.
            Assert.True(users.CreateUsers(user));
            Assert.InRange(users.allUsers().Single().CREATED_AT.Value, before, DateTime.Now);
            // The update replaces the fields from a new object carrying the same ID.
            Assert.True(users.UpdateUsers(new USER { USER_ID = user.USER_ID, F_NAME = "Omar", L_NAME = "Khan", EMAIL = "o@k" }));
            // Name joins the first and last names with no space.
            Assert.Equal(("OmarKhan", "o@k"), (users.allUsers().Single().Name, users.allUsers().Single().EMAIL));
            // An unknown ID is refused.
            Assert.False(users.DeleteUsers(new USER { USER_ID = 99 }));
            Assert.True(users.DeleteUsers(user));
            Assert.Empty(users.allUsers());
        }
    }
}
