/*
 * Plain class of display strings with no DbSet in the context; Entry_Date is text, not a DateTime.
 */
namespace DATAMODEL.CUSTOM_MODEL
{
    public class RouteHeaderCM
    {
        public string RouteName { get; set; }
        public string DriverName { get; set; }
        public string VehicleNo { get; set; }
        public string Entry_Date { get; set; }
    }
}
