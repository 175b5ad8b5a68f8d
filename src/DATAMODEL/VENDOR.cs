/*
 * Entity row for a vendor: CNIC text, image bytes and a nullable active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace DATAMODEL
{
    public partial class VENDOR
    {
        [Key]
        public int VENDOR_ID { get; set; }
        public string CNIC { get; set; }
        public byte[] IMAGE { get; set; }
        public bool? IS_ACTIVE { get; set; }
    }
}
