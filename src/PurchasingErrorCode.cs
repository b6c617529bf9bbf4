/*
 * Defines the purchasing error codes as a closed set of static instances, each with a
 * "Business.Purchasing.NNN" code string and a default message attached by attribute. The
 * constructor is private and the class is sealed, so only these nine fields can exist as values.
 * Messages with {0} or {1} placeholders take their values from the parameters passed next to the
 * code in the purchasing exception constructors.
 */
using System;
using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Business.Purchasing
{
	[Serializable]
	public sealed class PurchasingErrorCode : ErrorCode
	{
        /// <summary>
        /// Only the static fields below call this, so every code string is fixed in this class.
        /// </summary>
        private PurchasingErrorCode(string code)
            : base(code)
		{
		}
		
		[DefaultErrorMessage("Cannot pass a null Software Title to receive Software Licenses against.")]
		public static readonly PurchasingErrorCode NullTitle = new PurchasingErrorCode("Business.Purchasing.001");
        /// <summary>
        /// The message has two placeholders, so an exception raised with this code needs two
        /// parameters, for example title values A and B, to produce "A:B".
        /// </summary>
        [DefaultErrorMessage("No matching Master Item is associated with the specified Software Title: {0}:{1}")]
        public static readonly PurchasingErrorCode NoMatchingProductAssociatedWithTitle = new PurchasingErrorCode("Business.Purchasing.002");
        /// <summary>
        /// Like the title code, this message needs two parameters for the line item.
        /// </summary>
        [DefaultErrorMessage("No matching Master Item is associated with the specified LineItem: {0}:{1}")]
        public static readonly PurchasingErrorCode NoMatchingProductAssociatedWithLineItem = new PurchasingErrorCode("Business.Purchasing.003");
        [DefaultErrorMessage("The Purchase Order for this Line Item is not open.  Cannot receive Line Items against it.")]
        public static readonly PurchasingErrorCode PurchaseOrderIsClosed = new PurchasingErrorCode("Business.Purchasing.004");
        [DefaultErrorMessage("There was an error receiving all items for this Purchase Order: {0}")]
        public static readonly PurchasingErrorCode ReceiveAllError = new PurchasingErrorCode("Business.Purchasing.005");
        [DefaultErrorMessage("No LicenseCount was specified when attempting to receive Licenses against this LineItem")]
        public static readonly PurchasingErrorCode NoLicenseCountError = new PurchasingErrorCode("Business.Purchasing.006");
        /// <summary>
        /// The single placeholder takes one parameter for the user who holds the lock.
        /// </summary>
        [DefaultErrorMessage("The Purchase Order was locked by another user ({0}).")]
        public static readonly PurchasingErrorCode LockedPurchaseOrder = new PurchasingErrorCode("Business.Purchasing.007");
        [DefaultErrorMessage("The Purchase Order could not be unlocked: {0}.")]
        public static readonly PurchasingErrorCode UnlockPurchaseOrder = new PurchasingErrorCode("Business.Purchasing.008");
        /// <summary>
        /// This message needs two parameters: the title first, then the user who holds the lock.
        /// </summary>
        [DefaultErrorMessage("Could not create the licenses while receiving the itmes becaue the software title {0} was locked by {1}.")]
        public static readonly PurchasingErrorCode CouldNotLockSoftwareTitle = new PurchasingErrorCode("Business.Purchasing.009");
	}
}
