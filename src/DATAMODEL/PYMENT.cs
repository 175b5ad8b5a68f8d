/*
 * Advance row keyed on ID; VENDOR_BRANCH.PYMENTs reaches these rows through V_BRANCH_ID, which has
 * no navigation back.
 */
using System;

namespace DATAMODEL
{
    public partial class PYMENT
    {
        public int ID { get; set; }
        public int? VENDOR_ID { get; set; }
        public int? V_BRANCH_ID { get; set; }
        public decimal? ADVANCE_AMOUNT { get; set; }
        public DateTime? TRANS_DATE { get; set; }
        public bool? IS_ACTIVE { get; set; }
    }
}
