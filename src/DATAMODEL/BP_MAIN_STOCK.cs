/*
 * Row with a long start and end serial, a date and an unlinked M_ST_ID, keyed on ID by convention.
 */
using System;

namespace DATAMODEL
{
    public partial class BP_MAIN_STOCK
    {
        public int ID { get; set; }
        public int? M_ST_ID { get; set; }
        public long? START_SR { get; set; }
        public long? END_SR { get; set; }
        public DateTime? BP_DATE { get; set; }
    }
}
