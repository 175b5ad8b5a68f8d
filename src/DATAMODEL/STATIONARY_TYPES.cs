/*
 * Name row keyed on ID by EF convention, with no navigation properties.
 */
namespace DATAMODEL
{
    public partial class STATIONARY_TYPES
    {
        public int ID { get; set; }
        public string STATIONARY_NAME { get; set; }
    }
}
