/*
 * Issued stock row with a serial range, a current start serial, a status and a route id, linked to
 * ST_MAIN_STOCK through ST_M_STK_ID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DATAMODEL
{
    public partial class ST_ISSUE_STOCK
    {
        /// <summary>
        /// [Key] is needed because ST_ISSUE_STK_ID fits no EF key naming convention.
        /// </summary>
        [Key]
        public int ST_ISSUE_STK_ID { get; set; }
        public int? ST_M_STK_ID { get; set; }
        public int? ROUTE_ID { get; set; }
        public long? START_ISSUE_SERIAL { get; set; }
        public long? END_ISSUE_SERIAL { get; set; }
        public long? CRNT_ISUE_STRT_SR { get; set; }
        public int? STATUS { get; set; }
        public DateTime? DATE { get; set; }

        /// <summary>
        /// Because ST_M_STK_ID is nullable, an issue row can exist without a main stock row.
        /// </summary>
        [ForeignKey("ST_M_STK_ID")]
        public virtual ST_MAIN_STOCK ST_MAIN_STOCK { get; set; }
    }
}
