/*
 * Defines the Purchasing component's contract as an abstract class, with static access to its
 * logging category, its configuration manager and its configuration sections. The DAOMethod
 * attributes pair data-access methods with the abstract members of the same name, while the
 * members marked visible are the business operations. PurchasingFactory creates a concrete
 * subclass by reflection, conditionally sets Host and Port, calls OnInit with the caller's
 * credentials and attaches the shared Observer before handing it out. Every configuration member
 * reads or writes the section keyed by the text "TrackIt.Business.Purchasing".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using TrackIt.Framework.Component;
using TrackIt.Framework.ErrorHandling;
using TrackIt.Core.Configuration;
using TrackIt.Core.Credential;
using TrackIt.Core.BOM;
using TrackIt.Core.BOM.Notification;
using TrackIt.Core.BOM.Purchasing;
using TrackIt.Core.BOM.SoftwareLicensing;
using TrackIt.Core.DataAccess;
using TrackIt.Core.Search;
using TrackIt.Core.Security;
using TrackIt.Utility.Common;
using TrackIt.Utility.Common.Logging;
using TrackIt.Utility.CodeGeneration;

namespace TrackIt.Business.Purchasing
{
    // In each DAOMethod the first argument is Purchasing, except the last, which is
    // SoftwareLicensing. The second names a DAO member, with parameter types where that member is
    // overloaded, and the third names the member of this class it backs. Both Retrieve entries
    // back the two GetPurchaseOrder overloads, and both Convert entries back the two Convert
    // overloads.
    [ComponentType("Component")]
	[DAOMethod("Purchasing", "LineItemDAO.GetAllInfos", "GetAllLineItemInfos")]
	[DAOMethod("Purchasing", "PurchaseOrderDAO.CreateAndLoad", "CreatePurchaseOrder")]
	[DAOMethod("Purchasing", "PurchaseOrderDAO.Persist", "PersistPurchaseOrder")]
	[DAOMethod("Purchasing", "PurchaseOrderDAO.Retrieve(DBSession,Object)", "GetPurchaseOrder")]
	[DAOMethod("Purchasing", "PurchaseOrderDAO.Retrieve(DBSession,Object,Boolean)", "GetPurchaseOrder")]
	[DAOMethod("Purchasing", "PurchaseOrderDAO.Convert", "Convert")]
	[DAOMethod("Purchasing", "PurchaseOrderDAO.GetAll", "GetAllPurchaseOrders")]
	[DAOMethod("Purchasing", "PurchaseOrderDAO.GetAllInfos", "GetAllPurchaseOrderInfos")]
	[DAOMethod("Purchasing", "PurchaseOrderDAO.RetrieveInfo(DBSession,Object)", "GetPurchaseOrderInfo")]
	[DAOMethod("Purchasing", "PurchaseOrderDAO.Lock(DBSession,PurchaseOrder)", "LockPurchaseOrder")]
	[DAOMethod("Purchasing", "PurchaseOrderDAO.Unlock(DBSession,PurchaseOrder)", "UnlockPurchaseOrder")]
	[DAOMethod("Purchasing", "LineItemDAO.GetAllByPurchaseOrderNumber", "GetLineItems")]
	[DAOMethod("Purchasing", "LineItemDAO.Persist", "PersistLineItem")]
	[DAOMethod("Purchasing", "LineItemDAO.Retrieve(DBSession,Object)", "GetLineItem")]
	[DAOMethod("Purchasing", "LineItemDAO.CreateAndLoad", "CreateLineItem")]
	[DAOMethod("Purchasing", "LineItemDAO.GetAll", "GetAllLineItems")]
	[DAOMethod("Purchasing", "LineItemDAO.RetrieveInfo(DBSession,Object)", "GetLineItemInfo")]
	[DAOMethod("Purchasing", "LineItemDAO.Convert", "Convert")]
	[DAOMethod("Purchasing", "PurchaseOrderDAO.GetPurchaseOrderByNumber", "GetPurchaseOrderByNumber")]
	[DAOMethod("SoftwareLicensing", "SoftwareLicenseDAO.FindByPurchaseOrderNumber", "FindSoftwareLicenses")]
    [ComponentName("Purchasing")]
    public abstract class Purchasing : IComponent
    {
        #region Logging Category

        // Created on the first read of ServiceLoggingCategory and reused afterwards; the factory
        // logs its initialization traces and wrapped errors under this category.
        private static LoggingCategory _serviceLoggingCategory;
        
        public static LoggingCategory ServiceLoggingCategory
        {
            [DebuggerNonUserCode()]
            get
            {
                if (_serviceLoggingCategory == null)
                {
                    _serviceLoggingCategory = new LoggingCategory("Purchasing");
                }
                
                return _serviceLoggingCategory;
            }
        }
        
        #endregion
        
        #region Configuration Manager

        // Created on the first read of ConfigurationManager and reused afterwards; the factory
        // reads DeploymentSpec from it to find the implementation and observer class names.
        private static PurchasingConfigurationManager _configurationManager;

        public static PurchasingConfigurationManager ConfigurationManager
        {
            [DebuggerNonUserCode()]
            get
            {
                if (_configurationManager == null)
                {
                    _configurationManager = new PurchasingConfigurationManager();
                }

                return _configurationManager;
            }
        }
        
        #endregion
        
        #region Configuration Utility Methods
        // Not cached: each read calls RampComponentConfiguration again and returns whatever that
        // call gives at the time, unlike ConfigurationDefault.
        public static ConfigurationSection Configuration
        {
            [DebuggerNonUserCode()]
            get { return RampComponentConfiguration.GetComponentConfiguration("TrackIt.Business.Purchasing"); }
        }

        public static ConfigurationSection RemoteConfiguration
        {
            [DebuggerNonUserCode()]
            get { return RampComponentConfiguration.GetComponentRemoteConfiguration("TrackIt.Business.Purchasing"); }
        }

        private static ConfigurationSection _componentConfigurationDefault;

        // Cached only once a non-null section comes back: if GetComponentConfigurationDefault
        // returns null, the null check makes the next read try again.
        public static ConfigurationSection ConfigurationDefault
        {
            [DebuggerNonUserCode()]
            get
            {
                if (_componentConfigurationDefault == null)
                {
                    _componentConfigurationDefault = RampComponentConfiguration.GetComponentConfigurationDefault("TrackIt.Business.Purchasing");
                }

                return _componentConfigurationDefault;
            }
        }

        // Writes the given section under the same key that Configuration reads;
        // SaveRemoteConfiguration below pairs with RemoteConfiguration the same way. Neither
        // touches the cached ConfigurationDefault.
        public static void SaveConfiguration(ConfigurationSection componentConfiguration)
        {
            RampComponentConfiguration.SaveComponentConfiguration("TrackIt.Business.Purchasing", componentConfiguration);
        }
        
        public static void SaveRemoteConfiguration(ConfigurationSection componentConfiguration)
        {
            RampComponentConfiguration.SaveComponentRemoteConfiguration("TrackIt.Business.Purchasing", componentConfiguration);
        }
        
        #endregion

		// Only the business operations carry ComponentMethodType visible; the lifecycle members
		// and the DAO-backed members further down have no such attribute.
		[ComponentMethodType("visible")]
		public abstract Int32 GetNextPurchaseOrderNumber(DBSession session);

		[ComponentMethodType("visible")]
		public abstract PurchaseOrder BuildPurchaseOrder(DBSession session, Boolean useMetadataDefaultValues);

		[ComponentMethodType("visible")]
		public abstract Boolean SetPurchaseOrderNumber(DBSession session, PurchaseOrder lockedPurchaseOrder, String oldPurchaseOrderNumber);

		[ComponentMethodType("visible")]
		public abstract void CalculateTotal(PurchaseOrder lockedPurchaseOrder);

		// ReceiveAllItems and CopyPurchaseOrder come in pairs taking either an order id or an
		// order object; each overload has a matching hook pair on AbstractPurchasingObserver.
		[ComponentMethodType("visible")]
		public abstract void ReceiveAllItems(DBSession session, Int32 purchaseOrderId);

		[ComponentMethodType("visible")]
		public abstract void ReceiveAllItems(DBSession session, PurchaseOrder lockedPurchaseOrder);

		[ComponentMethodType("visible")]
		public abstract void Receive(DBSession session, LineItem lineItem, Int32 numberOfItemsReceived);

		[ComponentMethodType("visible")]
		public abstract Boolean IsAssociatedWithTitle(DBSession session, LineItem lineItem);

		[ComponentMethodType("visible")]
		public abstract IList FindAssociatedTitleIds(DBSession session, LineItem lineItem);

		[ComponentMethodType("visible")]
		public abstract IdCollection CopyPurchaseOrder(DBSession session, Int32 purchaseOrderId, Int32 numCopies, Boolean copyLineItems);

		[ComponentMethodType("visible")]
		public abstract IdCollection CopyPurchaseOrder(DBSession session, PurchaseOrder lockedPurchaseOrder, Int32 numCopies, Boolean copyLineItems);

		[ComponentMethodType("visible")]
		public abstract Message CreateNotificationMessageContent(DBSession session, PurchaseOrder purchaseOrder);

		[ComponentMethodType("visible")]
		public abstract void DeletePurchaseOrder(DBSession session, PurchaseOrder purchaseOrder);

		// Deleting many orders returns a DeletePurchaseOrdersOutcome, while deleting one returns
		// nothing.
		[ComponentMethodType("visible")]
		public abstract DeletePurchaseOrdersOutcome DeletePurchaseOrders(DBSession session, IdCollection ids);

		[ComponentMethodType("visible")]
		public abstract Message BuildPurchaseOrderEmail(PurchaseOrder purchaseOrder, String toAddress);

		// SearchPurchasing returns a SearchHandler of the type GetPurchasingSearchResults takes,
		// so a caller can search first and then pass the handler back to get a DataSet.
		[ComponentMethodType("visible")]
		public abstract SearchHandler SearchPurchasing(DBSession session, String searchTerms);

		[ComponentMethodType("visible")]
		public abstract DataSet GetPurchasingSearchResults(DBSession session, SearchHandler searchHandler);

		// PurchasingFactory calls OnInit with the caller's SecurityCredentials, possibly null, as
		// initData, after Host and Port are set and before Observer is assigned.
		public abstract void OnDispose();

		public abstract void OnInit(Object initData);

		public abstract void OnReinit(Object initData);

		public abstract void OnRegister();

		public abstract void OnRelease();

		public abstract InstanceInformation GetInstanceInformation();

		public abstract void Dispose();

		// The factory assigns Observer only when an observer class is configured, and then always
		// the same shared instance. Host is set only when non-empty and Port only when greater
		// than zero; otherwise the implementation's own values stand.
		public abstract AbstractPurchasingObserver Observer { get; set; }
		public abstract String Host { get; set; }
		public abstract Int32 Port { get; set; }

		// These DAO-backed members match, by name and overload, the third argument of the
		// DAOMethod attributes above.
		public abstract PurchaseOrder CreatePurchaseOrder(DBSession session, PurchaseOrder o);
		public abstract void PersistPurchaseOrder(DBSession session, PurchaseOrder o);
		public abstract PurchaseOrder GetPurchaseOrder(DBSession session, Object id);
		public abstract PurchaseOrder GetPurchaseOrder(DBSession session, Object id, Boolean obtainLock);
		public abstract PurchaseOrder Convert(DBSession session, PurchaseOrderInfo info);
		public abstract PurchaseOrderCollection GetAllPurchaseOrders(DBSession session);
		public abstract PurchaseOrderInfoCollection GetAllPurchaseOrderInfos(DBSession session);
		public abstract PurchaseOrderInfo GetPurchaseOrderInfo(DBSession session, Object id);
		public abstract Boolean LockPurchaseOrder(DBSession session, PurchaseOrder lockableObject);
		public abstract Boolean UnlockPurchaseOrder(DBSession session, PurchaseOrder lockableObject);
		public abstract LineItem CreateLineItem(DBSession session, LineItem o);
		public abstract void PersistLineItem(DBSession session, LineItem o);
		public abstract LineItem GetLineItem(DBSession session, Object id);
		public abstract LineItem Convert(DBSession session, LineItemInfo info);
		public abstract LineItemCollection GetAllLineItems(DBSession session);
		public abstract LineItemInfoCollection GetAllLineItemInfos(DBSession session);
		public abstract LineItemInfo GetLineItemInfo(DBSession session, Object id);
		public abstract LineItemCollection GetLineItems(DBSession session, System.String purchaseOrderNumber);
		// GetPurchaseOrderByNumber returns a PurchaseOrderCollection, not a single order.
		public abstract PurchaseOrderCollection GetPurchaseOrderByNumber(DBSession session, System.String purchaseOrderNumber);
		public abstract SoftwareLicenseCollection FindSoftwareLicenses(DBSession session, System.String purchaseOrderNumber);

    }
}
