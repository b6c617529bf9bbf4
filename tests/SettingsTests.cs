/*
 * Checks the settings behind Purchasing: values that save and read back, saves that write only the
 * keys they changed, raw configuration sections stored under the component's name, exception
 * messages built from error codes, and the list of securable operations. Every test starts from
 * the shipped settings that the fixture's Reset copies into the temporary folder, so the first
 * reads return shipped values. Configuration.Folder is that same folder, so files written there
 * are what the component reads.
 */
using System.IO;
using System.Linq;
using System.Text;
using TrackIt.Core.Configuration;
using TrackIt.Framework.ErrorHandling;
using Xunit;

namespace TrackIt.Business.Purchasing.Tests
{
    public class SettingsTests : PurchasingTestBase
    {
        public SettingsTests(ConfigurationFolderFixture configuration) : base(configuration)
        {
        }

        [Fact]
        public void PurchasingSettingsSaveChangesThatANewInstanceReads()
        {
            // After saving, the test reads the values again through the manager, so the asserts
            // show what was stored rather than what was held in memory.
            PurchasingConfigurationManager manager = Purchasing.ConfigurationManager;
            PurchasingBillToShipToAddressesConfiguration addresses = manager.PurchasingBillToShipToAddressesConfiguration;
            PurchaseOrderNumberingConfiguration numbering = manager.PurchaseOrderNumberingConfiguration;
            PurchasingSalesTaxConfiguration salesTax = manager.PurchasingSalesTaxConfiguration;
            // These are the shipped values: an empty address, auto-increment on and a rate of 0.
            Assert.Equal("", addresses.BillToAddress1);
            Assert.True(numbering.AutoIncrementPurchaseOrders);
            Assert.Equal(0, salesTax.POTaxRate);

            addresses.BillToAddress1 = "1 Main Street";
            addresses.SaveChanges();
            numbering.AutoIncrementPurchaseOrders = false;
            numbering.SaveChanges();
            salesTax.POTaxRate = 7.5;
            salesTax.SaveChanges();

            Assert.Equal("1 Main Street", manager.PurchasingBillToShipToAddressesConfiguration.BillToAddress1);
            // Keys that were not changed keep their shipped values.
            Assert.Equal("", manager.PurchasingBillToShipToAddressesConfiguration.ShipToAddress1);
            Assert.False(manager.PurchaseOrderNumberingConfiguration.AutoIncrementPurchaseOrders);
            Assert.Equal(7.5, manager.PurchasingSalesTaxConfiguration.POTaxRate);
            Assert.False(manager.PurchasingSalesTaxConfiguration.POTaxShipping);
        }

        [Fact]
        public void SavingWritesOnlyTheChangedKeysOverWhatOthersSaved()
        {
            // Both objects are read before either one saves. If a save wrote back every key,
            // second would put POTaxShipping back to false and undo first's change; the same holds
            // for the two address objects.
            PurchasingSalesTaxConfiguration first = Purchasing.ConfigurationManager.PurchasingSalesTaxConfiguration;
            PurchasingSalesTaxConfiguration second = Purchasing.ConfigurationManager.PurchasingSalesTaxConfiguration;
            PurchasingBillToShipToAddressesConfiguration firstAddresses = Purchasing.ConfigurationManager.PurchasingBillToShipToAddressesConfiguration;
            PurchasingBillToShipToAddressesConfiguration secondAddresses = Purchasing.ConfigurationManager.PurchasingBillToShipToAddressesConfiguration;

            first.POTaxShipping = true;
            first.SaveChanges();
            second.POTaxRate = 8;
            second.SaveChanges();
            firstAddresses.ShipToAddress2 = "Dock 4";
            firstAddresses.SaveChanges();
            secondAddresses.BillToAddress4 = "Accounts";
            secondAddresses.SaveChanges();

            PurchasingSalesTaxConfiguration salesTax = Purchasing.ConfigurationManager.PurchasingSalesTaxConfiguration;
            Assert.True(salesTax.POTaxShipping);
            Assert.Equal(8, salesTax.POTaxRate);
            PurchasingBillToShipToAddressesConfiguration addresses = Purchasing.ConfigurationManager.PurchasingBillToShipToAddressesConfiguration;
            Assert.Equal("Dock 4", addresses.ShipToAddress2);
            Assert.Equal("Accounts", addresses.BillToAddress4);
            // The numbering settings, never touched in this test, keep their shipped value.
            Assert.True(Purchasing.ConfigurationManager.PurchaseOrderNumberingConfiguration.AutoIncrementPurchaseOrders);
        }

        [Fact]
        public void ComponentConfigurationIsReadAndSavedUnderTheComponentName()
        {
            Assert.Equal("TrackIt.Business.Purchasing.PurchasingSERVER, TrackIt.Business.Purchasing", Purchasing.ConfigurationManager.DeploymentSpec.ImplementationClass);
            Assert.Equal("", Purchasing.ConfigurationManager.DeploymentSpec.ObserverClass);
            ConfigurationSection configuration = Purchasing.Configuration;
            Assert.Contains("ImplementationClass", Encoding.UTF8.GetString(configuration.ConfigurationData.Content));
            // No remote section is shipped, so it reads as null until one is saved.
            Assert.Null(Purchasing.RemoteConfiguration);

            Purchasing.SaveRemoteConfiguration(Section("[Remote]\nHost=localhost\n"));
            // The saved section comes back byte for byte as it was given.
            Assert.Equal("[Remote]\nHost=localhost\n", Encoding.UTF8.GetString(Purchasing.RemoteConfiguration.ConfigurationData.Content));
            Purchasing.SaveConfiguration(Section("[Deployment]\nObserverClass=\n"));
            Assert.Equal("[Deployment]\nObserverClass=\n", Encoding.UTF8.GetString(Purchasing.Configuration.ConfigurationData.Content));
            // Saving the section read at the start puts the original bytes back.
            Purchasing.ConfigurationManager.SaveConfiguration(configuration);
            Assert.Equal(configuration.ConfigurationData.Content, Purchasing.Configuration.ConfigurationData.Content);

            // The default section is read from a file named after the component in the
            // configuration folder. It is read when asked for, so a file written straight to disk
            // is seen at once.
            File.WriteAllText(Path.Combine(Configuration.Folder, "TrackIt.Business.Purchasing.default.ini"), "[Default]\n");
            Assert.Equal("[Default]\n", Encoding.UTF8.GetString(Purchasing.ConfigurationDefault.ConfigurationData.Content));
        }

        [Fact]
        public void ExceptionsCarryTheFormattedDefaultMessageOfTheirCode()
        {
            // The message is the code's default text, with the parameters filled in in the order
            // they are passed.
            PurchasingException exception = new LineItemReceiveException(PurchasingErrorCode.CouldNotLockSoftwareTitle, "Office", "bob");

            Assert.Same(PurchasingErrorCode.CouldNotLockSoftwareTitle, exception.Code);
            Assert.Equal("Could not create the licenses while receiving the itmes becaue the software title Office was locked by bob.", exception.Message);
            Assert.Equal("The Purchase Order was locked by another user (carol).", new PurchasingException(PurchasingErrorCode.LockedPurchaseOrder, "carol").Message);
        }

        [Fact]
        public void SecurableOperationsListAddDeleteModifyViewOfPurchasing()
        {
            var operations = PurchasingSecurableOperations.Instance.Operations;

            // The operations come in the order Add, Delete, Modify, View, so index 3 is View.
            Assert.Equal(new[] { "Add", "Delete", "Modify", "View" }, operations.Select(op => op.Name));
            Assert.All(operations, op => Assert.Equal("Purchasing", op.Domain));
            Assert.Same(PurchasingSecurableOperations.ViewPurchaseOrder, operations[3]);
        }

        private static ConfigurationSection Section(string text)
        {
            // Turns plain text into the UTF-8 bytes that saved sections hold and that the asserts
            // compare.
            return new ConfigurationSection { ConfigurationData = new ConfigurationData { Content = Encoding.UTF8.GetBytes(text) } };
        }
    }
}
