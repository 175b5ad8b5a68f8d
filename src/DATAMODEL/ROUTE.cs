/*
 * [Key] marks ROUTE_ID; EF's convention takes the same-named ROUTE_ID columns on branches and
 * entries as these collections' foreign keys.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DATAMODEL
{
    public partial class ROUTE
    {
        [Key]
        public int ROUTE_ID { get; set; }
        public string NAME { get; set; }

        public virtual ICollection<VENDOR_BRANCH> VENDOR_BRANCH { get; set; }
        public virtual ICollection<ROUTE_ENTREES> ROUTE_ENTREES { get; set; }
    }
}
