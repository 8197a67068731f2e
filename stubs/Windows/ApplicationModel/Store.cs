// Stand-in of the Windows Runtime (not on these machines): the store. This app is not in a store here:
// every product's licence answers unpaid, and a purchase (which writes one line to the console in place
// of the store's purchase screen) is refused unless a test has set AcceptNextPurchase; an accepted one
// makes the product's licence active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.ApplicationModel.Store
{
    public sealed partial class ProductLicense
    {
        internal ProductLicense(string productId)
        {
            ProductId = productId;
        }

        public string ProductId { get; private set; }

        public bool IsActive { get; internal set; }
    }

    public sealed partial class LicenseInformation
    {
        internal LicenseInformation()
        {
            ProductLicenses = new Licenses();
        }

        public IReadOnlyDictionary<string, ProductLicense> ProductLicenses { get; private set; }

        /// <summary>The licence of every product asked about; one not bought is inactive.</summary>
        private sealed class Licenses : IReadOnlyDictionary<string, ProductLicense>
        {
            private readonly Dictionary<string, ProductLicense> licenses = new Dictionary<string, ProductLicense>();

            public ProductLicense this[string key]
            {
                get
                {
                    lock (licenses)
                    {
                        ProductLicense license;
                        // A product ID never seen gets a new inactive licence that is stored, so
                        // the indexer, ContainsKey and TryGetValue succeed for any ID, unlike the
                        // runtime's map, which holds only the app's products.
                        if (!licenses.TryGetValue(key, out license))
                        {
                            licenses[key] = license = new ProductLicense(key);
                        }
                        return license;
                    }
                }
            }

            public IEnumerable<string> Keys
            {
                get { return licenses.Keys; }
            }

            public IEnumerable<ProductLicense> Values
            {
                get { return licenses.Values; }
            }

            public int Count
            {
                get { return licenses.Count; }
            }

            public bool ContainsKey(string key)
            {
                return true;
            }

            public bool TryGetValue(string key, out ProductLicense value)
            {
                value = this[key];
                return true;
            }

            public IEnumerator<KeyValuePair<string, ProductLicense>> GetEnumerator()
            {
                return licenses.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }

    public sealed partial class ProductListing
    {
        internal ProductListing(string productId)
        {
            ProductId = productId;
        }

        public string ProductId { get; private set; }
    }

    public sealed partial class ListingInformation
    {
        internal ListingInformation(IEnumerable<string> productIds)
        {
            ProductListings = productIds.Distinct().ToDictionary(id => id, id => new ProductListing(id));
        }

        public IReadOnlyDictionary<string, ProductListing> ProductListings { get; private set; }
    }

    public static partial class CurrentApp
    {
        private static readonly LicenseInformation licenseInformation = new LicenseInformation();

        public static Guid AppId
        {
            // Always the empty GUID here, where the store gives the app's own ID.
            get { return Guid.Empty; }
        }

        public static LicenseInformation LicenseInformation
        {
            get { return licenseInformation; }
        }

        /// <summary>Set by a test: the next purchase is accepted, once.</summary>
        public static bool AcceptNextPurchase { get; set; }

        public static IAsyncOperation<ListingInformation> LoadListingInformationByProductIdsAsync(IEnumerable<string> productIds)
        {
            // Every distinct ID asked for gets a listing with no store lookup, and duplicate IDs
            // collapse through Distinct.
            return AsyncInfoFactory.From(new ListingInformation(productIds));
        }

        public static IAsyncOperation<string> RequestProductPurchaseAsync(string productId, bool includeReceipt)
        {
            var accepted = AcceptNextPurchase;
            AcceptNextPurchase = false;
            Console.WriteLine("[store] purchase {0} -> {1}", productId, accepted ? "bought" : "refused");
            if (!accepted)
            {
                return AsyncInfoFactory.From(Task.FromException<string>(new Exception("The purchase was not completed.")));
            }
            licenseInformation.ProductLicenses[productId].IsActive = true;
            return AsyncInfoFactory.From(includeReceipt ? "<Receipt><ProductReceipt ProductId=\"" + productId + "\" /></Receipt>" : "");
        }

        /// <summary>
        /// Does nothing here, where the store records the fulfilment of a consumable product.
        /// </summary>
        public static void ReportProductFulfillment(string productId)
        {
        }
    }
}
