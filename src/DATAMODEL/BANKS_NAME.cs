/*
 * Entity with only an ID, which EF's naming convention makes its key.
 */
namespace DATAMODEL
{
    public partial class BANKS_NAME
    {
        public int ID { get; set; }
    }
}
