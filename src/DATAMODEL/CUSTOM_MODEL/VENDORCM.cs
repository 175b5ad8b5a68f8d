/*
 * Non-entity branch summary with an int RATE and a plain bool IS_FIRST_BRANCH, where
 * VENDOR_BRANCH's similar fields are double? and bool?.
 */
namespace DATAMODEL.CUSTOM_MODEL
{
    public class VENDORCM
    {
        public int VENDOR_ID { get; set; }
        public int V_BRANCH_ID { get; set; }
        public string V_NAME { get; set; }
        public string ADDRESS { get; set; }
        public string PHONE_NO { get; set; }
        public string ROUTE_NAME { get; set; }
        public int RATE { get; set; }
        public bool IS_FIRST_BRANCH { get; set; }
    }
}
