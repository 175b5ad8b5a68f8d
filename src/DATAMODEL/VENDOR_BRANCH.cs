/*
 * Vendor branch row with contract, rate and payment settings, the parent that advances, bank
 * records and vendor route entries point to through their V_BRANCH_ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DATAMODEL
{
    public partial class VENDOR_BRANCH
    {
        [Key]
        public int VENDOR_BRANCH_ID { get; set; }
        public int? VENDOR_ID { get; set; }
        public int? ROUTE_ID { get; set; }
        public string VBNAME { get; set; }
        public string ADDRESS { get; set; }
        public string PHONE_NO { get; set; }
        public int? GOODS_ID { get; set; }
        public int? CONTRACT_NO { get; set; }
        public int? CONTRACT_TYPE { get; set; }
        public DateTime? CONTRACT_DATE { get; set; }
        public DateTime? START_DATE { get; set; }
        public DateTime? END_DATE { get; set; }
        public int? PYMENT_TYPE { get; set; }
        public double? MONTHLY_WASTE { get; set; }
        public double? RATE_FEMAN { get; set; }
        public bool? IS_FIRST_BRANCH { get; set; }
        public bool? IS_ACTIVE { get; set; }

        public virtual ROUTE ROUTE { get; set; }
        /// <summary>
        /// On a collection, [ForeignKey] names the child's property, so PYMENT.V_BRANCH_ID holds
        /// this branch's key even though PYMENT has no navigation back.
        /// </summary>
        [ForeignKey("V_BRANCH_ID")]
        public virtual ICollection<PYMENT> PYMENTs { get; set; }
        /// <summary>
        /// No attribute here: EF pairs this collection with BANK_RECORDS.VENDOR_BRANCH, whose
        /// [ForeignKey] already names V_BRANCH_ID.
        /// </summary>
        public virtual ICollection<BANK_RECORDS> BANK_RECORDS { get; set; }
        [ForeignKey("V_BRANCH_ID")]
        public virtual ICollection<VENDOR_ROUTE_ENTRY> VENDOR_ROUTE_ENTRY { get; set; }
    }
}
