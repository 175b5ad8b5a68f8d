/*
 * Entity row for a vehicle: a key and its number text.
 */
using System.ComponentModel.DataAnnotations;

namespace DATAMODEL
{
    public partial class VEHICLE
    {
        [Key]
        public int VEHICLE_ID { get; set; }
        public string VEHICLE_NO { get; set; }
    }
}
