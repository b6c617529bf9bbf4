// Stand-in for the product's generated purchase-order data access (TrackIt.Core.DataAccess), which is not
// available here: it works on the in-memory Database.
using System;
using System.Linq;
using TrackIt.Core.BOM.Purchasing;

namespace TrackIt.Core.DataAccess
{
    /// <summary>
    /// Reads, writes and locks purchase orders.
    /// </summary>
    public static class PurchaseOrderDAO
    {
        public static PurchaseOrder CreateAndLoad(DBSession session, PurchaseOrder o)
        {
            return session.Database.PurchaseOrders.Create(o);
        }

        /// <summary>
        /// Stores the order and releases the session user's lock on it.
        /// </summary>
        public static void Persist(DBSession session, PurchaseOrder o)
        {
            if (session.Database.PurchaseOrders.Persist(o, session.UserName))
            {
                o.LockedBy = null;
                o.LockedVersion = null;
            }
        }

        /// <summary>
        /// The order with its line items and lock, or null for an unknown id.
        /// </summary>
        public static PurchaseOrder Retrieve(DBSession session, Object id)
        {
            return Load(session, session.Database.PurchaseOrders.Retrieve(id));
        }

        public static PurchaseOrder Retrieve(DBSession session, Object id, Boolean obtainLock)
        {
            PurchaseOrder o = Retrieve(session, id);
            if (o != null && obtainLock)
            {
                Lock(session, o);
            }
            return o;
        }

        public static PurchaseOrder Convert(DBSession session, PurchaseOrderInfo info)
        {
            return Retrieve(session, info.Id);
        }

        public static PurchaseOrderCollection GetAll(DBSession session)
        {
            return Find(session, o => true);
        }

        public static PurchaseOrderInfoCollection GetAllInfos(DBSession session)
        {
            PurchaseOrderInfoCollection infos = new PurchaseOrderInfoCollection();
            infos.AddRange(session.Database.PurchaseOrders.Find<PurchaseOrderCollection>(o => true).Select(ToInfo));
            return infos;
        }

        public static PurchaseOrderInfo RetrieveInfo(DBSession session, Object id)
        {
            PurchaseOrder o = Retrieve(session, id);
            return o == null ? null : ToInfo(o);
        }

        /// <summary>
        /// Locks the order for the session user unless another user holds it. The order shows the
        /// holder afterwards, with a version time stamp only when the lock is the session user's.
        /// </summary>
        public static Boolean Lock(DBSession session, PurchaseOrder o)
        {
            var held = session.Database.PurchaseOrders.Lock(o.Id, session.UserName);
            bool locked = held.Owner == session.UserName;
            o.LockedBy = held.Owner;
            o.LockedVersion = locked ? held.Version : (DateTime?)null;
            return locked;
        }

        public static Boolean Unlock(DBSession session, PurchaseOrder o)
        {
            if (!session.Database.PurchaseOrders.Unlock(o.Id, session.UserName))
            {
                return false;
            }
            o.LockedBy = null;
            o.LockedVersion = null;
            return true;
        }

        public static PurchaseOrderCollection GetPurchaseOrderByNumber(DBSession session, String purchaseOrderNumber)
        {
            return Find(session, o => o.PurchaseOrderNumber == purchaseOrderNumber);
        }

        public static void Delete(DBSession session, PurchaseOrder o)
        {
            session.Database.PurchaseOrders.Delete(o.Id);
        }

        private static PurchaseOrderCollection Find(DBSession session, Func<PurchaseOrder, bool> match)
        {
            PurchaseOrderCollection found = session.Database.PurchaseOrders.Find<PurchaseOrderCollection>(match);
            found.ForEach(o => Load(session, o));
            return found;
        }

        private static PurchaseOrder Load(DBSession session, PurchaseOrder o)
        {
            if (o != null)
            {
                var held = session.Database.PurchaseOrders.LockOf(o.Id);
                o.LockedBy = held?.Owner;
                o.LockedVersion = held?.Version;
                o.LineItems = LineItemDAO.GetAllByPurchaseOrderNumber(session, o.PurchaseOrderNumber);
            }
            return o;
        }

        private static PurchaseOrderInfo ToInfo(PurchaseOrder o)
        {
            return new PurchaseOrderInfo { Id = o.Id, PurchaseOrderNumber = o.PurchaseOrderNumber, Vendor = o.Vendor };
        }
    }
}
