/*
 * Non-entity class with non-nullable stock, type and serial fields plus a name; unset numbers stay
 * 0 and DATE stays DateTime.MinValue.
 */
using System;

namespace DATAMODEL.CUSTOM_MODEL
{
    public class StationaryCM
    {
        public int ST_MAIN_STOCK_ID { get; set; }
        public int ST_TYPE_ID { get; set; }
        public string STATIONARY_NAME { get; set; }
        public long START_M_SERIAL { get; set; }
        public long END_M_SERIAL { get; set; }
        public long CURRENT_START_SR { get; set; }
        public long CURRENT_STOCK { get; set; }
        public DateTime DATE { get; set; }
    }
}
