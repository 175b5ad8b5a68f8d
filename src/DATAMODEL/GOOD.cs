/*
 * Entity holding only an ID, which EF makes its key by convention.
 */
namespace DATAMODEL
{
    public partial class GOOD
    {
        public int ID { get; set; }
    }
}
