/*
 * Entity holding only an ID, its key by EF's naming convention.
 */
namespace DATAMODEL
{
    public partial class CASH_HEAD
    {
        public int ID { get; set; }
    }
}
