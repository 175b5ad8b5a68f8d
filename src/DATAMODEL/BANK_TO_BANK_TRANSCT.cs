/*
 * Amount row with from and to bank ids, neither tied to an entity by navigation.
 */
namespace DATAMODEL
{
    public partial class BANK_TO_BANK_TRANSCT
    {
        public int ID { get; set; }
        public int? BANKID_FROM { get; set; }
        public int? BANKID_TO { get; set; }
        public decimal? AMOUNT { get; set; }
    }
}
