// Stand-in for the device's Java side: the order map that the purchaser reads its order units from.
using System.Collections.Generic;

namespace com.FendaVex.Purchase
{
    public class OrderItemMap
    {
        public class OrderUnit
        {
            public int mOrderType;
            public string mOrderName;
            public string mDesc;
            public string mOrderNum;
            public long mPrices;
        }

        // The order units by order number (the product code).
        public static Dictionary<string, OrderUnit> mUnits = new Dictionary<string, OrderUnit>();

        public static void SetOrderUnit(int orderType, string orderName, string desc, string orderNum, long prices)
        {
            OrderUnit unit = new OrderUnit();
            unit.mOrderType = orderType;
            unit.mOrderName = orderName;
            unit.mDesc = desc;
            unit.mOrderNum = orderNum;
            unit.mPrices = prices;
            mUnits[orderNum] = unit;
        }
    }
}
