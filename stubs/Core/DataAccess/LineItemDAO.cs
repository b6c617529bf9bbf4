// Stand-in for the product's generated line-item data access (TrackIt.Core.DataAccess), which is not
// available here: it works on the in-memory Database.
using System;
using System.Linq;
using TrackIt.Core.BOM.Purchasing;

namespace TrackIt.Core.DataAccess
{
    /// <summary>
    /// Reads and writes line items.
    /// </summary>
    public static class LineItemDAO
    {
        public static LineItem CreateAndLoad(DBSession session, LineItem o)
        {
            return session.Database.LineItems.Create(o);
        }

        public static void Persist(DBSession session, LineItem o)
        {
            session.Database.LineItems.Persist(o, session.UserName);
        }

        /// <summary>
        /// The line item, or null for an unknown id.
        /// </summary>
        public static LineItem Retrieve(DBSession session, Object id)
        {
            return session.Database.LineItems.Retrieve(id);
        }

        public static LineItem Convert(DBSession session, LineItemInfo info)
        {
            return Retrieve(session, info.Id);
        }

        public static LineItemCollection GetAll(DBSession session)
        {
            return session.Database.LineItems.Find<LineItemCollection>(o => true);
        }

        public static LineItemInfoCollection GetAllInfos(DBSession session)
        {
            LineItemInfoCollection infos = new LineItemInfoCollection();
            infos.AddRange(GetAll(session).Select(ToInfo));
            return infos;
        }

        public static LineItemInfo RetrieveInfo(DBSession session, Object id)
        {
            LineItem o = Retrieve(session, id);
            return o == null ? null : ToInfo(o);
        }

        public static LineItemCollection GetAllByPurchaseOrderNumber(DBSession session, String purchaseOrderNumber)
        {
            return session.Database.LineItems.Find<LineItemCollection>(o => o.PurchaseOrderNumber == purchaseOrderNumber);
        }

        public static void Delete(DBSession session, LineItem o)
        {
            session.Database.LineItems.Delete(o.Id);
        }

        private static LineItemInfo ToInfo(LineItem o)
        {
            return new LineItemInfo { Id = o.Id, PurchaseOrderNumber = o.PurchaseOrderNumber, Description = o.Description };
        }
    }
}
