/*
 * Route entry keyed on ID; ROUTE_ID links it to ROUTE by name, and VENDOR_ROUTE_ENTRY rows point
 * here through R_ENTRY_ID.
 */
using System;

namespace DATAMODEL
{
    public partial class ROUTE_ENTREES
    {
        public int ID { get; set; }
        public int? ROUTE_ID { get; set; }
        public DateTime? ENTRY_DATE { get; set; }
        public double? Machine_W { get; set; }
        public double? TOTAL_W { get; set; }
        public bool? IS_VERIFY { get; set; }
    }
}
