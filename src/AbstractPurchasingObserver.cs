/*
 * Declares the hooks an observer must supply around each Purchasing operation. Every operation of
 * the Purchasing component, including each overload, has a Pre and a Post method here that take
 * the same parameters but return nothing. PurchasingFactory loads the concrete subclass named by
 * the deployment configuration and creates one instance of it. It assigns that one instance to the
 * Observer property of every Purchasing it builds, so a subclass can be reached from several
 * component instances at once and should not keep per-call state in fields.
 */
using System;
using System.Diagnostics;
using TrackIt.Core.BOM;
using TrackIt.Core.BOM.Notification;
using TrackIt.Core.BOM.Purchasing;
using TrackIt.Core.BOM.SoftwareLicensing;
using TrackIt.Core.DataAccess;
using TrackIt.Core.Search;
using TrackIt.Core.Configuration;
using TrackIt.Core.Credential;
using TrackIt.Framework.Component;

namespace TrackIt.Business.Purchasing
{
	/// <summary>
	/// Every member is abstract, so a subclass must override all of them, including both overloads
	/// of each pair, even when it only cares about a few; the factory creates it through
	/// Activator.CreateInstance, which needs a public parameterless constructor.
	/// </summary>
	[DebuggerNonUserCode()]
	public abstract class AbstractPurchasingObserver
	{
        
		/// <summary>
		/// The Post hooks receive the same inputs as the Pre hooks and no result, so an observer
		/// that needs the value an operation produced, such as the next order number here, has to
		/// obtain it by other means.
		/// </summary>
		public abstract void PreGetNextPurchaseOrderNumber(DBSession session);
		public abstract void PostGetNextPurchaseOrderNumber(DBSession session);
		public abstract void PreBuildPurchaseOrder(DBSession session, Boolean useMetadataDefaultValues);
		public abstract void PostBuildPurchaseOrder(DBSession session, Boolean useMetadataDefaultValues);
		/// <summary>
		/// Both hooks get the number passed as oldPurchaseOrderNumber; neither is told whether
		/// SetPurchaseOrderNumber returned true or false.
		/// </summary>
		public abstract void PreSetPurchaseOrderNumber(DBSession session, PurchaseOrder lockedPurchaseOrder, String oldPurchaseOrderNumber);
		public abstract void PostSetPurchaseOrderNumber(DBSession session, PurchaseOrder lockedPurchaseOrder, String oldPurchaseOrderNumber);
		/// <summary>
		/// These two take no DBSession because CalculateTotal takes none; the
		/// BuildPurchaseOrderEmail hooks below are the other pair without one.
		/// </summary>
		public abstract void PreCalculateTotal(PurchaseOrder lockedPurchaseOrder);
		public abstract void PostCalculateTotal(PurchaseOrder lockedPurchaseOrder);
		/// <summary>
		/// ReceiveAllItems and CopyPurchaseOrder each have an id-based and an object-based
		/// overload, and each overload has its own Pre and Post pair, so an observer that must see
		/// every receive or copy has to override both pairs.
		/// </summary>
		public abstract void PreReceiveAllItems(DBSession session, Int32 purchaseOrderId);
		public abstract void PostReceiveAllItems(DBSession session, Int32 purchaseOrderId);
		public abstract void PreReceiveAllItems(DBSession session, PurchaseOrder lockedPurchaseOrder);
		public abstract void PostReceiveAllItems(DBSession session, PurchaseOrder lockedPurchaseOrder);
		public abstract void PreReceive(DBSession session, LineItem lineItem, Int32 numberOfItemsReceived);
		public abstract void PostReceive(DBSession session, LineItem lineItem, Int32 numberOfItemsReceived);
		public abstract void PreIsAssociatedWithTitle(DBSession session, LineItem lineItem);
		public abstract void PostIsAssociatedWithTitle(DBSession session, LineItem lineItem);
		public abstract void PreFindAssociatedTitleIds(DBSession session, LineItem lineItem);
		public abstract void PostFindAssociatedTitleIds(DBSession session, LineItem lineItem);
		public abstract void PreCopyPurchaseOrder(DBSession session, Int32 purchaseOrderId, Int32 numCopies, Boolean copyLineItems);
		public abstract void PostCopyPurchaseOrder(DBSession session, Int32 purchaseOrderId, Int32 numCopies, Boolean copyLineItems);
		public abstract void PreCopyPurchaseOrder(DBSession session, PurchaseOrder lockedPurchaseOrder, Int32 numCopies, Boolean copyLineItems);
		public abstract void PostCopyPurchaseOrder(DBSession session, PurchaseOrder lockedPurchaseOrder, Int32 numCopies, Boolean copyLineItems);
		public abstract void PreCreateNotificationMessageContent(DBSession session, PurchaseOrder purchaseOrder);
		public abstract void PostCreateNotificationMessageContent(DBSession session, PurchaseOrder purchaseOrder);
		public abstract void PreDeletePurchaseOrder(DBSession session, PurchaseOrder purchaseOrder);
		public abstract void PostDeletePurchaseOrder(DBSession session, PurchaseOrder purchaseOrder);
		/// <summary>
		/// The bulk delete hooks see only the id collection; the DeletePurchaseOrdersOutcome that
		/// DeletePurchaseOrders returns is not passed to PostDeletePurchaseOrders.
		/// </summary>
		public abstract void PreDeletePurchaseOrders(DBSession session, IdCollection ids);
		public abstract void PostDeletePurchaseOrders(DBSession session, IdCollection ids);
		public abstract void PreBuildPurchaseOrderEmail(PurchaseOrder purchaseOrder, String toAddress);
		public abstract void PostBuildPurchaseOrderEmail(PurchaseOrder purchaseOrder, String toAddress);
		public abstract void PreSearchPurchasing(DBSession session, String searchTerms);
		public abstract void PostSearchPurchasing(DBSession session, String searchTerms);
		public abstract void PreGetPurchasingSearchResults(DBSession session, SearchHandler searchHandler);
		public abstract void PostGetPurchasingSearchResults(DBSession session, SearchHandler searchHandler);

		/// <summary>
		/// The pairs from here on mirror the Purchasing members that the DAOMethod attributes on
		/// that class map to data-access methods, such as PurchaseOrderDAO.CreateAndLoad for
		/// CreatePurchaseOrder.
		/// </summary>
		public abstract void PreCreatePurchaseOrder(DBSession session, PurchaseOrder o);
		public abstract void PostCreatePurchaseOrder(DBSession session, PurchaseOrder o);
        public abstract void PrePersistPurchaseOrder(DBSession session, PurchaseOrder o);
        public abstract void PostPersistPurchaseOrder(DBSession session, PurchaseOrder o);
		/// <summary>
		/// GetPurchaseOrder has a plain and an obtainLock overload, matching the two
		/// PurchaseOrderDAO.Retrieve mappings, and each has its own hook pair.
		/// </summary>
		public abstract void PreGetPurchaseOrder(DBSession session, Object id);
		public abstract void PostGetPurchaseOrder(DBSession session, Object id);
		public abstract void PreGetPurchaseOrder(DBSession session, Object id, Boolean obtainLock);
		public abstract void PostGetPurchaseOrder(DBSession session, Object id, Boolean obtainLock);
		/// <summary>
		/// PreConvert and PostConvert are overloaded on the info type, PurchaseOrderInfo here and
		/// LineItemInfo below, because Purchasing declares two Convert methods.
		/// </summary>
		public abstract void PreConvert(DBSession session, PurchaseOrderInfo info);
		public abstract void PostConvert(DBSession session, PurchaseOrderInfo info);
		public abstract void PreGetAllPurchaseOrders(DBSession session);
		public abstract void PostGetAllPurchaseOrders(DBSession session);
		public abstract void PreGetAllPurchaseOrderInfos(DBSession session);
		public abstract void PostGetAllPurchaseOrderInfos(DBSession session);
		public abstract void PreGetPurchaseOrderInfo(DBSession session, Object id);
		public abstract void PostGetPurchaseOrderInfo(DBSession session, Object id);
		public abstract void PreLockPurchaseOrder(DBSession session, PurchaseOrder lockableObject);
		public abstract void PostLockPurchaseOrder(DBSession session, PurchaseOrder lockableObject);
		public abstract void PreUnlockPurchaseOrder(DBSession session, PurchaseOrder lockableObject);
		public abstract void PostUnlockPurchaseOrder(DBSession session, PurchaseOrder lockableObject);
		public abstract void PreCreateLineItem(DBSession session, LineItem o);
		public abstract void PostCreateLineItem(DBSession session, LineItem o);
        public abstract void PrePersistLineItem(DBSession session, LineItem o);
        public abstract void PostPersistLineItem(DBSession session, LineItem o);
		public abstract void PreGetLineItem(DBSession session, Object id);
		public abstract void PostGetLineItem(DBSession session, Object id);
		public abstract void PreConvert(DBSession session, LineItemInfo info);
		public abstract void PostConvert(DBSession session, LineItemInfo info);
		public abstract void PreGetAllLineItems(DBSession session);
		public abstract void PostGetAllLineItems(DBSession session);
		public abstract void PreGetAllLineItemInfos(DBSession session);
		public abstract void PostGetAllLineItemInfos(DBSession session);
		public abstract void PreGetLineItemInfo(DBSession session, Object id);
		public abstract void PostGetLineItemInfo(DBSession session, Object id);
		/// <summary>
		/// The last three pairs take an order number string rather than an id; FindSoftwareLicenses
		/// is the one mapped to the SoftwareLicensing DAO.
		/// </summary>
		public abstract void PreGetLineItems(DBSession session, System.String purchaseOrderNumber);
		public abstract void PostGetLineItems(DBSession session, System.String purchaseOrderNumber);
		public abstract void PreGetPurchaseOrderByNumber(DBSession session, System.String purchaseOrderNumber);
		public abstract void PostGetPurchaseOrderByNumber(DBSession session, System.String purchaseOrderNumber);
		public abstract void PreFindSoftwareLicenses(DBSession session, System.String purchaseOrderNumber);
		public abstract void PostFindSoftwareLicenses(DBSession session, System.String purchaseOrderNumber);
    }
}
