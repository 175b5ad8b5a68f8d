/*
 * Row with a long CANCEL_NO, a date and two ids kept as plain nullable integers without
 * navigation, keyed on ID by convention.
 */
using System;

namespace DATAMODEL
{
    public partial class CANCEL_SLIP
    {
        public int ID { get; set; }
        public int? ISSUE_ST_ID { get; set; }
        public long? CANCEL_NO { get; set; }
        public int? CANCLED_BY_ID { get; set; }
        public DateTime? DATE { get; set; }
    }
}
