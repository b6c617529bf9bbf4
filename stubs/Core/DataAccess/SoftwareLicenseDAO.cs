// Stand-in for the product's generated software-licence data access (TrackIt.Core.DataAccess), which is not
// available here: it works on the in-memory Database.
using System;
using TrackIt.Core.BOM.SoftwareLicensing;

namespace TrackIt.Core.DataAccess
{
    /// <summary>
    /// Reads and writes software licences.
    /// </summary>
    public static class SoftwareLicenseDAO
    {
        public static SoftwareLicense CreateAndLoad(DBSession session, SoftwareLicense o)
        {
            return session.Database.SoftwareLicenses.Create(o);
        }

        public static void Persist(DBSession session, SoftwareLicense o)
        {
            session.Database.SoftwareLicenses.Persist(o, session.UserName);
        }

        public static SoftwareLicenseCollection FindByPurchaseOrderNumber(DBSession session, String purchaseOrderNumber)
        {
            return session.Database.SoftwareLicenses.Find<SoftwareLicenseCollection>(o => o.PurchaseOrderNumber == purchaseOrderNumber);
        }
    }
}
