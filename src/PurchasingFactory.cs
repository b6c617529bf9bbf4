/*
 * Builds Purchasing instances from the implementation and observer class names in the deployment
 * configuration. The first GetInstance call reads those names and derives the server-side
 * implementation type from the configured class's namespace and assembly. It resolves both types
 * and only then marks the factory initialized. Every later call creates a fresh instance, sets
 * Host and Port when given, calls OnInit with the credentials and attaches the one shared
 * observer. Failures other than BaseException are logged and rethrown as PurchasingException.
 */
using System;
using System.Diagnostics;
using System.Threading;
using TrackIt.Framework.ErrorHandling;
using TrackIt.Utility.Common;
using TrackIt.Utility.Common.Logging;
using TrackIt.Utility.CodeGeneration;
using TrackIt.Framework.Component;
using TrackIt.Core.Configuration;
using TrackIt.Core.Credential;
using TrackIt.Core.BOM;
using TrackIt.Core.BOM.Notification;
using TrackIt.Core.BOM.Purchasing;
using TrackIt.Core.BOM.SoftwareLicensing;
using TrackIt.Core.DataAccess;
using TrackIt.Core.Search;

namespace TrackIt.Business.Purchasing
{
    [DebuggerNonUserCode()]
    public static class PurchasingFactory
    {
        /// <summary>
        /// Guards one-time type resolution and the shared observer's creation. Instance creation
        /// after that is not otherwise serialized.
        /// </summary>
        private static object FactoryInitializationLock = new object();
        
        /// <summary>
        /// Set only after both types resolve, so a failed first call leaves it false and the next
        /// call repeats the whole initialization.
        /// </summary>
        private static Boolean _isInitialized = false;
        private static String _wrapperImplementationClass = null;
        
        private static System.Type _wrapperImplementationClassType = null;
        
        /// <summary>
        /// Shared by every instance the factory builds; created on first need under the factory
        /// lock.
        /// </summary>
        private static AbstractPurchasingObserver _observer = null;
        
        private static AbstractPurchasingObserver Observer
        {
            get { return PurchasingFactory._observer; }
            set { PurchasingFactory._observer = value; }
        }
        
        private static String _observerClass = null;
        
        private static System.Type _observerClassType = null;
        
        /// <summary>
        /// Reads both class names from DeploymentSpec; the implementation name must be non-empty,
        /// while the observer name may be empty.
        /// </summary>
        private static void InitializeDeploymentInformation()
        {
            _wrapperImplementationClass = Purchasing.ConfigurationManager.DeploymentSpec.ImplementationClass;
			_observerClass = Purchasing.ConfigurationManager.DeploymentSpec.ObserverClass;
        }
        
        /// <summary>
        /// Builds a new instance with null credentials just to ask it for its information.
        /// </summary>
        public static InstanceInformation GetInstanceInformation()
        {
            return GetInstance(null).GetInstanceInformation();
        }
        
        /// <summary>
        /// Passes no host and port, so the instance keeps the implementation's own values for both.
        /// </summary>
        public static Purchasing GetInstance(SecurityCredentials credentials)
        {
            return GetInstance(ComponentInstanceType.REMOTE, credentials, null, 0);
        }
        
        public static Purchasing GetInstance(SecurityCredentials credentials, String host, Int32 port)
        {
            return GetInstance(ComponentInstanceType.REMOTE, credentials, host, port);
        }
        
        private static Purchasing GetInstance(ComponentInstanceType requestedInstanceType, SecurityCredentials credentials, String host, Int32 port)
        {
            // Monitor controls the serialized behavior for the factory.
            // For the first thread to arrive, _isInitialized is False and it
            // locks all subsequent threads in the 'if' by using Monitor. Then
            // while it is doing the work (after Monitor.Enter), the other threads
            // wait for the serialization to be over. Then all the other
            // threads check the '_isInitialized' condition, find it as "True"
            // and continue processing.
            try
            {
                // Initialize the settings in the first call
                if (!_isInitialized)
                {
                    // Serializes the settings
                    Boolean lockTaken = false;
                    try
                    {
                                // This Monitor.Enter overload sets lockTaken only once the lock is
                                // held, so the finally block exits the monitor only when this
                                // thread entered it.
                                Monitor.Enter(FactoryInitializationLock, ref lockTaken);
                        // Checked again under the lock because another thread may have finished
                        // initialization while this one waited.
                        if (!_isInitialized)
                        {
                            // Initializes the deployment information
                            InitializeDeploymentInformation();
                            if (ValueUtility.IsEmptyOrNullString(_wrapperImplementationClass))
                            {
                                // Configuration specified in the specification does not exist,
                                // so mark a configuration exception and be gone!
                                throw new ConfigurationException(ConfigurationErrorCode.ConfigurationBoostrapError, "Implementation class not specified in configuration.");
                            }
                            
                            // The derived type name always ends with the string form of
                            // ComponentInstanceType.SERVER.
                            String componentInstanceType = ComponentInstanceType.SERVER.ToString();
                            
                            LoggingCategory logCat = Purchasing.ServiceLoggingCategory;
                            TrackIt.Utility.Common.Stopwatch stopwatch = Log.TraceIn(logCat);
                            
                            String[] implementationClassParts = _wrapperImplementationClass.Split(',');
                            // Keeps the configured class's namespace and assembly but replaces its
                            // type name. For "A.B.Impl, Lib", the split gives "A.B.Impl" and "
                            // Lib", and the result is "A.B.Purchasing" plus the SERVER text plus
                            // ", Lib". A name with no comma or no dot throws here, and that error
                            // reaches the caller wrapped as a PurchasingException.
                            String implClass = implementationClassParts[0].Substring(0, implementationClassParts[0].LastIndexOf(".")) + ".Purchasing" + componentInstanceType + "," + implementationClassParts[1];
                            // Type.GetType returns null rather than throwing when the type is not
                            // found, hence the explicit check.
                            _wrapperImplementationClassType = System.Type.GetType(implClass);
                            if (_wrapperImplementationClassType == null)
                            {
                                throw new ConfigurationException(ConfigurationErrorCode.ConfigurationBoostrapError, "Cannot load type: " + implClass);
                            }
                            else
                            {
                                // An observer class is optional; when one is configured, it must
                                // resolve now, so a bad name fails initialization rather than
                                // surfacing later.
                                if (ValueUtility.IsNotEmptyOrNullString(_observerClass))
                                {
                                    _observerClassType = System.Type.GetType(_observerClass);
                                    if (_observerClassType == null)
                                    {
                                        throw new ConfigurationException(ConfigurationErrorCode.ConfigurationBoostrapError, "Cannot load type: " + _observerClass);
                                    }
                                }

                                Log.TraceOut(logCat, stopwatch);
                                
                                _isInitialized = true;
                            }
                        }
                    }
                    finally
                    {
                            if (lockTaken)
                            {
                                Monitor.Exit(FactoryInitializationLock);
                            }
                    }
                }
                
                if (_wrapperImplementationClassType == null)
                {
                    return null;
                }
 
                // Each call creates a new instance through the implementation's public
                // parameterless constructor; instances are not pooled or reused.
                Purchasing purchasingInstance = (Purchasing) Activator.CreateInstance(_wrapperImplementationClassType);
                
                // A null or empty host and a port of zero or less are ignored, leaving the
                // implementation's defaults in place.
                if (ValueUtility.IsNotEmptyOrNullString(host))
                {
                    purchasingInstance.Host = host;
                }
                
                if (port > 0)
                {
                    purchasingInstance.Port = port;
                }
                
				// OnInit runs before the observer is attached, so at that point the instance has
				// no factory-assigned observer.
				purchasingInstance.OnInit( credentials );
                
                // The shared observer is created lazily under the factory lock, so concurrent first
                // calls create only one and every instance holds that same observer.
                if (_observerClassType != null)
                {
                    lock (FactoryInitializationLock)
                    {
                        if (Observer == null)
                        {
                            Observer = (AbstractPurchasingObserver) Activator.CreateInstance(_observerClassType);
                        }
                    }
                    
                    // When no observer class is configured, this assignment is skipped and
                    // Observer keeps whatever the implementation set.
                    purchasingInstance.Observer = Observer;
                }

                return purchasingInstance;
            }
            catch ( BaseException )
            {
                // Just rethrow "as is".
                throw;
            }
            catch ( Exception ex )
            {
                // Anything not already a BaseException, such as a failed cast from a wrongly
                // configured type or an error thrown by a constructor, is logged here and wrapped
                // with ComponentInitializationError.
                Log.Error( Purchasing.ServiceLoggingCategory, ex );
                throw new PurchasingException( ex, ErrorCode.ComponentInitializationError );
            }
        }
    }
}
