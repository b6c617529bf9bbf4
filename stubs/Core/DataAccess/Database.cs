// Stand-in for the product's SQL database, which is not available here: its tables kept in memory.
using TrackIt.Core.BOM.Purchasing;
using TrackIt.Core.BOM.SoftwareLicensing;

namespace TrackIt.Core.DataAccess
{
    /// <summary>
    /// An in-memory database. Sessions on one database share its data and locks.
    /// </summary>
    public class Database
    {
        internal Table<PurchaseOrder> PurchaseOrders { get; } = new Table<PurchaseOrder>(o => o.Id, (o, id) => o.Id = id);

        internal Table<LineItem> LineItems { get; } = new Table<LineItem>(o => o.Id, (o, id) => o.Id = id);

        internal Table<SoftwareTitle> SoftwareTitles { get; } = new Table<SoftwareTitle>(o => o.Id, (o, id) => o.Id = id);

        internal Table<SoftwareLicense> SoftwareLicenses { get; } = new Table<SoftwareLicense>(o => o.Id, (o, id) => o.Id = id);
    }
}
