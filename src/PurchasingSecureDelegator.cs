using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using TrackIt.Core.BOM;
using TrackIt.Core.BOM.Notification;
using TrackIt.Core.BOM.Purchasing;
using TrackIt.Core.BOM.SoftwareLicensing;
using TrackIt.Core.Credential;
using TrackIt.Core.DataAccess;
using TrackIt.Core.Search;
using TrackIt.Core.Security;
using TrackIt.Framework.Component;
using TrackIt.Framework.ErrorHandling;
using TrackIt.Utility.Common;

namespace TrackIt.Business.Purchasing
{
    /// <summary>
    /// The secured Purchasing component that <see cref="PurchasingInterceptor"/> forwards every call
    /// to. Each business member first checks that the caller is granted its operation, then does the
    /// work through the data-access objects.
    /// </summary>
    public class PurchasingSecureDelegator : IPurchasingSecureDelegator
    {
        #region Security

        /// <summary>
        /// Refuses null credentials, and credentials not granted the operation, with AccessDenied.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="operation">The operation the call needs</param>
        private static void CheckAccess(SecurityCredentials credentials, SecurableOperation operation)
        {
            if (credentials == null || !credentials.IsGranted(operation))
            {
                throw new PurchasingException(ErrorCode.AccessDenied, operation.Domain, operation.Name);
            }
        }

        #endregion

        #region Real interface methods

        /// <summary>
        /// Generates the next purchase order number: one more than the highest whole-number order
        /// number, or 1 when there is none.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <returns>The purchase order number</returns>
        public int GetNextPurchaseOrderNumber(SecurityCredentials credentials, DBSession session)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return NextPurchaseOrderNumber(session);
        }//GetNextPurchaseOrderNumber

        /// <summary>
        /// Builds a new purchase order, not yet created. With defaults it gets today's date, the
        /// configured bill-to and ship-to lines and tax rate, and the next number when purchase
        /// orders are numbered automatically; without, it is blank.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <param name="useMetadataDefaultValues">true to load the new order with the configured defaults</param>
        /// <returns>The new Purchase Order</returns>
        public PurchaseOrder BuildPurchaseOrder(SecurityCredentials credentials, DBSession session, bool useMetadataDefaultValues)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.AddPurchaseOrder);
            PurchaseOrder purchaseOrder = new PurchaseOrder();
            if (useMetadataDefaultValues)
            {
                PurchasingBillToShipToAddressesConfiguration addresses = Purchasing.ConfigurationManager.PurchasingBillToShipToAddressesConfiguration;
                purchaseOrder.CreatedDate = DateTime.Now;
                purchaseOrder.BillTo = JoinLines(addresses.BillToAddress1, addresses.BillToAddress2, addresses.BillToAddress3, addresses.BillToAddress4);
                purchaseOrder.ShipTo = JoinLines(addresses.ShipToAddress1, addresses.ShipToAddress2, addresses.ShipToAddress3, addresses.ShipToAddress4);
                purchaseOrder.TaxRate = (decimal)Purchasing.ConfigurationManager.PurchasingSalesTaxConfiguration.POTaxRate;
                if (Purchasing.ConfigurationManager.PurchaseOrderNumberingConfiguration.AutoIncrementPurchaseOrders)
                {
                    purchaseOrder.PurchaseOrderNumber = NextPurchaseOrderNumber(session).ToString(CultureInfo.InvariantCulture);
                }
            }
            return purchaseOrder;
        }//BuildPurchaseOrder

        /// <summary>
        /// Persists the locked order under the number it now carries. Its line items and licences
        /// under the old number move to the new one, and any other order still under the old number
        /// is deleted.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <param name="lockedPurchaseOrder">The locked order, carrying its new number</param>
        /// <param name="oldPurchaseOrderNumber">The number the order had before</param>
        /// <returns>true if an order under the old number was deleted; false otherwise</returns>
        public bool SetPurchaseOrderNumber(SecurityCredentials credentials, DBSession session, PurchaseOrder lockedPurchaseOrder, string oldPurchaseOrderNumber)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ModifyPurchaseOrder);
            Persist(session, lockedPurchaseOrder);
            string newPurchaseOrderNumber = lockedPurchaseOrder.PurchaseOrderNumber;
            if (ValueUtility.IsEmptyOrNullString(oldPurchaseOrderNumber) || oldPurchaseOrderNumber == newPurchaseOrderNumber)
            {
                return false;
            }
            foreach (LineItem lineItem in LineItemDAO.GetAllByPurchaseOrderNumber(session, oldPurchaseOrderNumber))
            {
                lineItem.PurchaseOrderNumber = newPurchaseOrderNumber;
                LineItemDAO.Persist(session, lineItem);
            }
            foreach (SoftwareLicense license in SoftwareLicenseDAO.FindByPurchaseOrderNumber(session, oldPurchaseOrderNumber))
            {
                license.PurchaseOrderNumber = newPurchaseOrderNumber;
                SoftwareLicenseDAO.Persist(session, license);
            }
            PurchaseOrderCollection staleOrders = PurchaseOrderDAO.GetPurchaseOrderByNumber(session, oldPurchaseOrderNumber);
            foreach (PurchaseOrder staleOrder in staleOrders)
            {
                Delete(session, staleOrder);
            }
            return staleOrders.Count > 0;
        }//SetPurchaseOrderNumber

        /// <summary>
        /// Sets the order's tax and total from its line items, its shipping and its tax rate. The
        /// caller persists the order.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="lockedPurchaseOrder">The locked order</param>
        public void CalculateTotal(SecurityCredentials credentials, PurchaseOrder lockedPurchaseOrder)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ModifyPurchaseOrder);
            decimal subtotal = lockedPurchaseOrder.LineItems.Sum(lineItem => lineItem.Quantity * lineItem.UnitPrice);
            decimal taxable = subtotal;
            if (Purchasing.ConfigurationManager.PurchasingSalesTaxConfiguration.POTaxShipping)
            {
                taxable += lockedPurchaseOrder.Shipping;
            }
            lockedPurchaseOrder.Tax = Math.Round(taxable * lockedPurchaseOrder.TaxRate / 100m, 2, MidpointRounding.AwayFromZero);
            lockedPurchaseOrder.Total = subtotal + lockedPurchaseOrder.Shipping + lockedPurchaseOrder.Tax;
        }//CalculateTotal

        /// <summary>
        /// Locks the order with the given id, then receives all its items.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <param name="purchaseOrderId">The ID of the PO to receive all items for.</param>
        public void ReceiveAllItems(SecurityCredentials credentials, DBSession session, Int32 purchaseOrderId)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ModifyPurchaseOrder);
            PurchaseOrder purchaseOrder = PurchaseOrderDAO.Retrieve(session, purchaseOrderId, true);
            if (purchaseOrder.LockedBy != session.UserName)
            {
                throw new PurchasingException(PurchasingErrorCode.LockedPurchaseOrder, purchaseOrder.LockedBy);
            }
            try
            {
                ReceiveAll(session, purchaseOrder);
            }
            finally
            {
                PurchaseOrderDAO.Unlock(session, purchaseOrder);
            }
        }//ReceiveAllItems

        /// <summary>
        /// Receives each line item's outstanding quantity and closes the order.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <param name="lockedPurchaseOrder">The PO to receive all items for.</param>
        public void ReceiveAllItems(SecurityCredentials credentials, DBSession session, PurchaseOrder lockedPurchaseOrder)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ModifyPurchaseOrder);
            ReceiveAll(session, lockedPurchaseOrder);
        }//ReceiveAllItems

        /// <summary>
        /// Receives the specified number of items of the line item, with their software licences
        /// where its catalogue item has a software title.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <param name="lineItem">The line item which has received the items</param>
        /// <param name="numberOfItemsReceived">The number of items received</param>
        public void Receive(SecurityCredentials credentials, DBSession session, LineItem lineItem, int numberOfItemsReceived)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ModifyPurchaseOrder);
            ReceiveItems(session, lineItem, numberOfItemsReceived);
        }//Receive

        /// <summary>
        /// Determines whether the line item's catalogue item has a software title.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <param name="lineItem">The line item to check</param>
        /// <returns><c>true</c> if the line item is associated with a title; otherwise, <c>false</c>.</returns>
        public bool IsAssociatedWithTitle(SecurityCredentials credentials, DBSession session, LineItem lineItem)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return FindTitles(session, lineItem).Any();
        }//IsAssociatedWithTitle

        /// <summary>
        /// Finds the ids of the software titles of the line item's catalogue item.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <param name="lineItem">The line item.</param>
        /// <returns>The list of title IDs.</returns>
        public IList FindAssociatedTitleIds(SecurityCredentials credentials, DBSession session, LineItem lineItem)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            IdCollection titleIds = new IdCollection();
            titleIds.AddRange(FindTitles(session, lineItem).Select(title => title.Id));
            return titleIds;
        }//FindAssociatedTitleIds

        /// <summary>
        /// Copies the purchase order with the given id a given number of times.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <param name="purchaseOrderId">The id of the purchase order to copy.</param>
        /// <param name="numCopies">The number of copies that should be made of the purchase order.</param>
        /// <param name="copyLineItems">if set to <c>true</c> Line Items will be copied.</param>
        /// <returns>The new purchase order IDs, in order</returns>
        public IdCollection CopyPurchaseOrder(SecurityCredentials credentials, DBSession session, int purchaseOrderId, int numCopies, bool copyLineItems)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.AddPurchaseOrder);
            return Copy(session, PurchaseOrderDAO.Retrieve(session, purchaseOrderId), numCopies, copyLineItems);
        }//CopyPurchaseOrder

        /// <summary>
        /// Copies a locked purchase order a given number of times.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <param name="lockedPurchaseOrder">A locked PurchaseOrder object to base the copies on.</param>
        /// <param name="numCopies">The number of copies that should be made of the purchase order.</param>
        /// <param name="copyLineItems">if set to <c>true</c> Line Items will be copied.</param>
        /// <returns>The new purchase order IDs, in order</returns>
        public IdCollection CopyPurchaseOrder(SecurityCredentials credentials, DBSession session, PurchaseOrder lockedPurchaseOrder, int numCopies, bool copyLineItems)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.AddPurchaseOrder);
            return Copy(session, lockedPurchaseOrder, numCopies, copyLineItems);
        }//CopyPurchaseOrder

        /// <summary>
        /// Creates a notification message about the order, with its line items as the database
        /// holds them.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <param name="purchaseOrder">Purchase order to retrieve data from</param>
        /// <returns>Notification message</returns>
        public Message CreateNotificationMessageContent(SecurityCredentials credentials, DBSession session, PurchaseOrder purchaseOrder)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return BuildMessage(purchaseOrder, LineItemDAO.GetAllByPurchaseOrderNumber(session, purchaseOrder.PurchaseOrderNumber));
        }//CreateNotificationMessageContent

        /// <summary>
        /// Deletes the purchase order and its line items.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <param name="purchaseOrder">The purchase order to delete; it must not be locked by another user.</param>
        public void DeletePurchaseOrder(SecurityCredentials credentials, DBSession session, PurchaseOrder purchaseOrder)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.DeletePurchaseOrder);
            Delete(session, purchaseOrder);
        }//DeletePurchaseOrder

        /// <summary>
        /// Tries to delete each of the purchase orders; one order's failure does not stop the others.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <param name="ids">The set of purchase order IDs to delete.</param>
        /// <returns>An entry for every id: None when deleted, else why not.</returns>
        public DeletePurchaseOrdersOutcome DeletePurchaseOrders(SecurityCredentials credentials, DBSession session, IdCollection ids)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.DeletePurchaseOrder);
            DeletePurchaseOrdersOutcome outcome = new DeletePurchaseOrdersOutcome();
            foreach (int id in ids)
            {
                PurchaseOrder purchaseOrder = PurchaseOrderDAO.Retrieve(session, id);
                if (purchaseOrder == null)
                {
                    outcome[id] = DeletePurchaseOrderFailureReason.NotFound;
                }
                else if (!PurchaseOrderDAO.Lock(session, purchaseOrder))
                {
                    outcome[id] = DeletePurchaseOrderFailureReason.Locked;
                }
                else
                {
                    Delete(session, purchaseOrder);
                    outcome[id] = DeletePurchaseOrderFailureReason.None;
                }
            }
            return outcome;
        }//DeletePurchaseOrders

        /// <summary>
        /// Builds the purchase order e-mail, with the line items the order carries.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="purchaseOrder">The purchase order used to build the mail.</param>
        /// <param name="toAddress">The To address the email should be sent to.</param>
        /// <returns>A Message object representing the email.</returns>
        public Message BuildPurchaseOrderEmail(SecurityCredentials credentials, PurchaseOrder purchaseOrder, string toAddress)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            if (string.IsNullOrWhiteSpace(toAddress))
            {
                throw new ArgumentException("An e-mail address is needed.", nameof(toAddress));
            }
            Message message = BuildMessage(purchaseOrder, purchaseOrder.LineItems);
            message.To = toAddress;
            return message;
        }//BuildPurchaseOrderEmail

        /// <summary>
        /// Finds the purchase orders in which every word of the terms occurs, ignoring case, in the
        /// number, vendor, requestor, bill-to, ship-to or a line item's description.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <param name="searchTerms">Search terms; blank terms find every order</param>
        /// <returns>A search handler filled with the results</returns>
        public SearchHandler SearchPurchasing(SecurityCredentials credentials, DBSession session, string searchTerms)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            string[] words = (searchTerms ?? String.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            SearchHandler searchHandler = new SearchHandler { Terms = searchTerms };
            foreach (PurchaseOrder purchaseOrder in PurchaseOrderDAO.GetAll(session))
            {
                string text = String.Join("\n", new[] { purchaseOrder.PurchaseOrderNumber, purchaseOrder.Vendor, purchaseOrder.Requestor, purchaseOrder.BillTo, purchaseOrder.ShipTo }
                    .Concat(purchaseOrder.LineItems.Select(lineItem => lineItem.Description)));
                if (words.All(word => text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    searchHandler.ResultIds.Add(purchaseOrder.Id);
                }
            }
            return searchHandler;
        }//SearchPurchasing

        /// <summary>
        /// Gets the orders a search found, in its order, leaving out those deleted since.
        /// </summary>
        /// <param name="credentials">The caller's credentials</param>
        /// <param name="session">The current database session</param>
        /// <param name="searchHandler">The search handler from SearchPurchasing.</param>
        /// <returns>A DataSet with one table, "PurchaseOrders"</returns>
        public DataSet GetPurchasingSearchResults(SecurityCredentials credentials, DBSession session, SearchHandler searchHandler)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            DataTable table = new DataTable("PurchaseOrders");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("PurchaseOrderNumber", typeof(string));
            table.Columns.Add("Vendor", typeof(string));
            table.Columns.Add("Requestor", typeof(string));
            table.Columns.Add("CreatedDate", typeof(DateTime));
            table.Columns.Add("Total", typeof(decimal));
            foreach (int id in searchHandler.ResultIds)
            {
                PurchaseOrder purchaseOrder = PurchaseOrderDAO.Retrieve(session, id);
                if (purchaseOrder != null)
                {
                    table.Rows.Add(purchaseOrder.Id, purchaseOrder.PurchaseOrderNumber, purchaseOrder.Vendor, purchaseOrder.Requestor,
                        (object)purchaseOrder.CreatedDate ?? DBNull.Value, purchaseOrder.Total);
                }
            }
            DataSet results = new DataSet();
            results.Tables.Add(table);
            return results;
        }//GetPurchasingSearchResults

        #region create methods

        /// <summary>
        /// Creates the purchase order, filling in its ID.
        /// </summary>
        /// <exception cref="AlreadyCreatedException">if the object already has an ID</exception>
        public PurchaseOrder CreatePurchaseOrder(SecurityCredentials credentials, DBSession session, PurchaseOrder o)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.AddPurchaseOrder);
            return PurchaseOrderDAO.CreateAndLoad(session, o);
        }//CreatePurchaseOrder

        /// <summary>
        /// Creates the line item, filling in its ID.
        /// </summary>
        /// <exception cref="AlreadyCreatedException">if the object already has an ID</exception>
        public LineItem CreateLineItem(SecurityCredentials credentials, DBSession session, LineItem o)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.AddPurchaseOrder);
            return LineItemDAO.CreateAndLoad(session, o);
        }//CreateLineItem
        #endregion

        #region persist methods

        /// <summary>
        /// Persists the purchase order and releases the caller's lock on it; an order another user
        /// has locked is refused with LockedPurchaseOrder.
        /// </summary>
        public void PersistPurchaseOrder(SecurityCredentials credentials, DBSession session, PurchaseOrder o)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ModifyPurchaseOrder);
            Persist(session, o);
        }//PersistPurchaseOrder

        /// <summary>
        /// Persists the line item.
        /// </summary>
        public void PersistLineItem(SecurityCredentials credentials, DBSession session, LineItem o)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ModifyPurchaseOrder);
            LineItemDAO.Persist(session, o);
        }//PersistLineItem
        #endregion

        #region get methods

        public PurchaseOrder GetPurchaseOrder(SecurityCredentials credentials, DBSession session, object id)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return PurchaseOrderDAO.Retrieve(session, id);
        }//GetPurchaseOrder

        /// <summary>
        /// Gets the purchase order, locking it when asked; locking needs the modify operation.
        /// </summary>
        public PurchaseOrder GetPurchaseOrder(SecurityCredentials credentials, DBSession session, object id, bool obtainLock)
        {
            CheckAccess(credentials, obtainLock ? PurchasingSecurableOperations.ModifyPurchaseOrder : PurchasingSecurableOperations.ViewPurchaseOrder);
            return PurchaseOrderDAO.Retrieve(session, id, obtainLock);
        }//GetPurchaseOrder

        public PurchaseOrder Convert(SecurityCredentials credentials, DBSession session, PurchaseOrderInfo info)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return PurchaseOrderDAO.Convert(session, info);
        }//Convert

        public PurchaseOrderCollection GetAllPurchaseOrders(SecurityCredentials credentials, DBSession session)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return PurchaseOrderDAO.GetAll(session);
        }//GetAllPurchaseOrders

        public PurchaseOrderInfoCollection GetAllPurchaseOrderInfos(SecurityCredentials credentials, DBSession session)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return PurchaseOrderDAO.GetAllInfos(session);
        }//GetAllPurchaseOrderInfos

        public PurchaseOrderInfo GetPurchaseOrderInfo(SecurityCredentials credentials, DBSession session, object id)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return PurchaseOrderDAO.RetrieveInfo(session, id);
        }//GetPurchaseOrderInfo

        public LineItem GetLineItem(SecurityCredentials credentials, DBSession session, object id)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return LineItemDAO.Retrieve(session, id);
        }//GetLineItem

        public LineItem Convert(SecurityCredentials credentials, DBSession session, LineItemInfo info)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return LineItemDAO.Convert(session, info);
        }//Convert

        public LineItemCollection GetAllLineItems(SecurityCredentials credentials, DBSession session)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return LineItemDAO.GetAll(session);
        }//GetAllLineItems

        public LineItemInfoCollection GetAllLineItemInfos(SecurityCredentials credentials, DBSession session)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return LineItemDAO.GetAllInfos(session);
        }//GetAllLineItemInfos

        public LineItemInfo GetLineItemInfo(SecurityCredentials credentials, DBSession session, object id)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return LineItemDAO.RetrieveInfo(session, id);
        }//GetLineItemInfo

        public LineItemCollection GetLineItems(SecurityCredentials credentials, DBSession session, string purchaseOrderNumber)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return LineItemDAO.GetAllByPurchaseOrderNumber(session, purchaseOrderNumber);
        }//GetLineItems

        public PurchaseOrderCollection GetPurchaseOrderByNumber(SecurityCredentials credentials, DBSession session, string purchaseOrderNumber)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return PurchaseOrderDAO.GetPurchaseOrderByNumber(session, purchaseOrderNumber);
        }//GetPurchaseOrderByNumber

        public SoftwareLicenseCollection FindSoftwareLicenses(SecurityCredentials credentials, DBSession session, string purchaseOrderNumber)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ViewPurchaseOrder);
            return SoftwareLicenseDAO.FindByPurchaseOrderNumber(session, purchaseOrderNumber);
        }//FindSoftwareLicenses
        #endregion

        #region lock / unlock methods

        /// <summary>
        /// Locks the order for the caller. On failure the order shows the user holding it and no
        /// version time stamp.
        /// </summary>
        public bool LockPurchaseOrder(SecurityCredentials credentials, DBSession session, PurchaseOrder lockableObject)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ModifyPurchaseOrder);
            return PurchaseOrderDAO.Lock(session, lockableObject);
        }//LockPurchaseOrder

        public bool UnlockPurchaseOrder(SecurityCredentials credentials, DBSession session, PurchaseOrder lockableObject)
        {
            CheckAccess(credentials, PurchasingSecurableOperations.ModifyPurchaseOrder);
            return PurchaseOrderDAO.Unlock(session, lockableObject);
        }//UnlockPurchaseOrder
        #endregion

        #endregion

        #region Helpers

        private static int NextPurchaseOrderNumber(DBSession session)
        {
            int highest = 0;
            foreach (PurchaseOrderInfo info in PurchaseOrderDAO.GetAllInfos(session))
            {
                if (int.TryParse(info.PurchaseOrderNumber, NumberStyles.None, CultureInfo.InvariantCulture, out int number) && number > highest)
                {
                    highest = number;
                }
            }
            return highest + 1;
        }

        private static string JoinLines(params string[] lines)
        {
            return String.Join(Environment.NewLine, lines.Where(ValueUtility.IsNotEmptyOrNullString));
        }

        /// <summary>
        /// Takes the caller's lock on the order, or refuses with LockedPurchaseOrder when another
        /// user holds it.
        /// </summary>
        private static void CheckLock(DBSession session, PurchaseOrder purchaseOrder)
        {
            if (!PurchaseOrderDAO.Lock(session, purchaseOrder))
            {
                throw new PurchasingException(PurchasingErrorCode.LockedPurchaseOrder, purchaseOrder.LockedBy);
            }
        }

        private static void Persist(DBSession session, PurchaseOrder purchaseOrder)
        {
            CheckLock(session, purchaseOrder);
            PurchaseOrderDAO.Persist(session, purchaseOrder);
        }

        private static void Delete(DBSession session, PurchaseOrder purchaseOrder)
        {
            CheckLock(session, purchaseOrder);
            foreach (LineItem lineItem in LineItemDAO.GetAllByPurchaseOrderNumber(session, purchaseOrder.PurchaseOrderNumber))
            {
                LineItemDAO.Delete(session, lineItem);
            }
            PurchaseOrderDAO.Delete(session, purchaseOrder);
        }

        private static IdCollection Copy(DBSession session, PurchaseOrder source, int numCopies, bool copyLineItems)
        {
            IdCollection ids = new IdCollection();
            for (int i = 0; i < numCopies; i++)
            {
                PurchaseOrder copy = new PurchaseOrder
                {
                    PurchaseOrderNumber = NextPurchaseOrderNumber(session).ToString(CultureInfo.InvariantCulture),
                    Vendor = source.Vendor,
                    Requestor = source.Requestor,
                    BillTo = source.BillTo,
                    ShipTo = source.ShipTo,
                    CreatedDate = DateTime.Now,
                    TaxRate = source.TaxRate,
                    Shipping = source.Shipping,
                    Tax = source.Tax,
                    Total = source.Total
                };
                PurchaseOrderDAO.CreateAndLoad(session, copy);
                if (copyLineItems)
                {
                    foreach (LineItem lineItem in LineItemDAO.GetAllByPurchaseOrderNumber(session, source.PurchaseOrderNumber))
                    {
                        LineItemDAO.CreateAndLoad(session, new LineItem
                        {
                            PurchaseOrderNumber = copy.PurchaseOrderNumber,
                            Description = lineItem.Description,
                            MasterItemId = lineItem.MasterItemId,
                            Quantity = lineItem.Quantity,
                            UnitPrice = lineItem.UnitPrice,
                            LicenseCount = lineItem.LicenseCount
                        });
                    }
                }
                ids.Add(copy.Id);
            }
            return ids;
        }

        /// <summary>
        /// The software titles of the line item's catalogue item; none for a line item without one.
        /// </summary>
        private static SoftwareTitle[] FindTitles(DBSession session, LineItem lineItem)
        {
            return SoftwareTitleDAO.GetAll(session).Where(title => lineItem.MasterItemId != 0 && title.MasterItemId == lineItem.MasterItemId).ToArray();
        }

        /// <summary>
        /// Receives items against an open order; licences are received against the first software
        /// title of the line item's catalogue item, which is locked meanwhile.
        /// </summary>
        private static void ReceiveItems(DBSession session, LineItem lineItem, int numberOfItemsReceived)
        {
            PurchaseOrder purchaseOrder = PurchaseOrderDAO.GetPurchaseOrderByNumber(session, lineItem.PurchaseOrderNumber).FirstOrDefault();
            if (purchaseOrder == null || purchaseOrder.ReceivedDate != null)
            {
                throw new LineItemReceiveException(PurchasingErrorCode.PurchaseOrderIsClosed);
            }
            SoftwareTitle title = FindTitles(session, lineItem).FirstOrDefault();
            if (title != null)
            {
                if (lineItem.LicenseCount <= 0)
                {
                    throw new LineItemReceiveException(PurchasingErrorCode.NoLicenseCountError);
                }
                if (!SoftwareTitleDAO.Lock(session, title))
                {
                    throw new LineItemReceiveException(PurchasingErrorCode.CouldNotLockSoftwareTitle, title.Name, title.LockedBy);
                }
            }
            try
            {
                lineItem.QuantityReceived += numberOfItemsReceived;
                LineItemDAO.Persist(session, lineItem);
                if (title != null)
                {
                    SoftwareLicenseDAO.CreateAndLoad(session, new SoftwareLicense
                    {
                        TitleId = title.Id,
                        PurchaseOrderNumber = lineItem.PurchaseOrderNumber,
                        Quantity = numberOfItemsReceived * lineItem.LicenseCount
                    });
                }
            }
            finally
            {
                if (title != null)
                {
                    SoftwareTitleDAO.Unlock(session, title);
                }
            }
        }

        /// <summary>
        /// Receives each line item's outstanding quantity, then closes and persists the order. Any
        /// failure becomes a PurchaseOrderReceiveException with ReceiveAllError.
        /// </summary>
        private static void ReceiveAll(DBSession session, PurchaseOrder purchaseOrder)
        {
            try
            {
                foreach (LineItem lineItem in LineItemDAO.GetAllByPurchaseOrderNumber(session, purchaseOrder.PurchaseOrderNumber))
                {
                    int outstanding = lineItem.Quantity - lineItem.QuantityReceived;
                    if (outstanding > 0)
                    {
                        ReceiveItems(session, lineItem, outstanding);
                    }
                }
                purchaseOrder.ReceivedDate = DateTime.Now;
                Persist(session, purchaseOrder);
            }
            catch (Exception ex)
            {
                throw new PurchaseOrderReceiveException(ex, PurchasingErrorCode.ReceiveAllError, ex.Message);
            }
        }

        private static Message BuildMessage(PurchaseOrder purchaseOrder, LineItemCollection lineItems)
        {
            StringBuilder body = new StringBuilder();
            body.AppendLine("Purchase Order: " + purchaseOrder.PurchaseOrderNumber);
            body.AppendLine("Vendor: " + purchaseOrder.Vendor);
            body.AppendLine("Requestor: " + purchaseOrder.Requestor);
            body.AppendLine(String.Format(CultureInfo.InvariantCulture, "Created: {0:yyyy-MM-dd}", purchaseOrder.CreatedDate));
            body.AppendLine(String.Format(CultureInfo.InvariantCulture, "Received: {0:yyyy-MM-dd}", purchaseOrder.ReceivedDate));
            body.AppendLine("Bill To: " + purchaseOrder.BillTo);
            body.AppendLine("Ship To: " + purchaseOrder.ShipTo);
            foreach (LineItem lineItem in lineItems)
            {
                body.AppendLine(String.Format(CultureInfo.InvariantCulture, "Item: {0}, Quantity: {1}, Received: {2}, Unit Price: {3:0.00}",
                    lineItem.Description, lineItem.Quantity, lineItem.QuantityReceived, lineItem.UnitPrice));
            }
            body.AppendLine(String.Format(CultureInfo.InvariantCulture, "Total: {0:0.00}", purchaseOrder.Total));
            return new Message { Subject = "Purchase Order " + purchaseOrder.PurchaseOrderNumber, Body = body.ToString() };
        }

        #endregion

        #region State methods

        /// <summary>
        /// Gets the instance information: the component, machine and process.
        /// </summary>
        public InstanceInformation GetInstanceInformation()
        {
            return new InstanceInformation { ComponentName = "Purchasing", MachineName = Environment.MachineName, ProcessId = Environment.ProcessId };
        }//GetInstanceInformation

        /// <summary>
        /// The lifecycle members have nothing to do: the interceptor keeps the credentials, and the
        /// delegator holds no resources.
        /// </summary>
        public void OnInit(object initData)
        {
        }//OnInit

        public void OnReinit(object initData)
        {
        }//OnReinit

        public void OnRegister()
        {
        }//OnRegister

        public void OnDispose()
        {
        }//OnDispose

        public void OnRelease()
        {
        }//OnRelease

        public void Dispose()
        {
        }//Dispose
        #endregion
    }//PurchasingSecureDelegator
}//namespace
