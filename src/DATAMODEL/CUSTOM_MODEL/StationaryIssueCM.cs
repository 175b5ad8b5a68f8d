/*
 * Non-entity class sharing ST_ISSUE_STOCK's serial, STATUS and DATE names but not nullable, so
 * nulls need a default when copied; it adds stationary and route names.
 */
using System;

namespace DATAMODEL.CUSTOM_MODEL
{
    public class StationaryIssueCM
    {
        public int ST_ISSUE_STOCK_ID { get; set; }
        public int ST_TYPE_ID { get; set; }
        public string STATIONARY_NAME { get; set; }
        public int RUOTE_ID { get; set; }
        public string ROUTE_NAME { get; set; }
        public long START_ISSUE_SERIAL { get; set; }
        public long END_ISSUE_SERIAL { get; set; }
        public long Current_Sr { get; set; }
        public int STATUS { get; set; }
        public DateTime DATE { get; set; }
    }
}
