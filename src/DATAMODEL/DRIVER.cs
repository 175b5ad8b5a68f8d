/*
 * Driver name row; [Key] marks DRIVER_ID, which EF's key naming convention would not pick.
 */
using System.ComponentModel.DataAnnotations;

namespace DATAMODEL
{
    public partial class DRIVER
    {
        [Key]
        public int DRIVER_ID { get; set; }
        public string DR_NAME { get; set; }
    }
}
