/*
 * Row with a cheque number, amount, issue and cash dates and a status, tied to a vendor branch;
 * VANDOR_ID is a plain column with no navigation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DATAMODEL
{
    public partial class BANK_RECORDS
    {
        /// <summary>
        /// [Key] is needed because BANK_ID fits neither EF key convention, ID or BANK_RECORDSId.
        /// </summary>
        [Key]
        public int BANK_ID { get; set; }
        public int? BANK_NAME_ID { get; set; }
        public int? VANDOR_ID { get; set; }
        public int? V_BRANCH_ID { get; set; }
        public string CHEQUE_NO { get; set; }
        public decimal? AMOUNT { get; set; }
        public int? CONTRACT_NO { get; set; }
        public DateTime? ISSUE_DATE { get; set; }
        public DateTime? CASH_DATE { get; set; }
        public int? STATUS { get; set; }
        public bool? IS_ACTIVE { get; set; }

        /// <summary>
        /// V_BRANCH_ID is nullable, so EF treats this link as optional and a record may have no
        /// branch.
        /// </summary>
        [ForeignKey("V_BRANCH_ID")]
        public virtual VENDOR_BRANCH VENDOR_BRANCH { get; set; }
    }
}
