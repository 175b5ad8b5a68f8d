/*
 * One vendor branch's line on a route entry, with slip number, weight, rate and verify flag;
 * R_ENTRY_ID is tied to ROUTE_ENTREES, and V_BRANCH_ID is the key VENDOR_BRANCH's collection
 * names.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DATAMODEL
{
    public partial class VENDOR_ROUTE_ENTRY
    {
        [Key]
        public int R_ENTRY_V_BRANCH_ID { get; set; }
        public int? R_ENTRY_ID { get; set; }
        public int? V_BRANCH_ID { get; set; }
        public int? ISSUE_ST_ID { get; set; }
        public int? SLIP_NO { get; set; }
        public double? V_WEIGHT { get; set; }
        public double? RATE { get; set; }
        public bool? IS_VERIFY { get; set; }

        [ForeignKey("R_ENTRY_ID")]
        public virtual ROUTE_ENTREES ROUTE_ENTREES { get; set; }
    }
}
