/*
 * Keeps an ordered product catalogue in which each identifier appears once, looked up by linear
 * scans over the list. Every lookup funnels into IndexOf(string), and every mutation first checks
 * ReadOnly. Add enforces uniqueness, so each search finds at most one match.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Hive.InAppPurchases
{
    public class InAppProductsCollection : IEnumerable<InAppProduct>
    {
        /// <summary>
        /// Insertion order is kept, and indexes shift down after a removal.
        /// </summary>
        private readonly List<InAppProduct> _products = new List<InAppProduct>();

        /// <summary>
        /// Flag to disable any manimulation with products.
        /// </summary>
        public bool ReadOnly
        {
            // Set only from within this assembly; while true, Add, Remove, RemoveAt and Clear
            // throw NotSupportedException.
            get;
            internal set;
        }


        /// <summary>
        /// Gets count of available products.
        /// </summary>
        public int Count
        {
            get { return _products.Count; }
        }


        /// <summary>
        /// Check if the collection contains specified product.
        /// </summary>
        public bool Contains(InAppProduct product)
        {
            // Matching goes by identifier, so a different instance with the same identifier counts
            // as contained.
            if (product == null)
                return false;

            return Contains(product.Identifier);
        }

        /// <summary>
        /// Check if the collection contains specified product.
        /// </summary>
        public bool Contains(string productIdentifier)
        {
            // String == compares ordinally and case-sensitively, so "Gem" and "gem" are different
            // products.
            for (int i = 0; i < _products.Count; ++i)
                if (_products[i].Identifier == productIdentifier)
                    return true;
            return false;
        }

        /// <summary>
        /// Gets index of the specified product in the collection.
        /// If the collection doen't contain the specified product -1 will be returned
        /// </summary>
        public int IndexOf(InAppProduct product)
        {
            // A null product gives -1 instead of throwing.
            if (product == null)
                return -1;
            return IndexOf(product.Identifier);
        }

        /// <summary>
        /// Gets index of the specified product in the collection.
        /// If the collection doen't contain the specified product -1 will be returned
        /// </summary>
        public int IndexOf(string productIdentifier)
        {
            // Returns the first match, which is the only one because Add rejects duplicates.
            for (int i = 0; i < _products.Count; ++i)
                if (_products[i].Identifier == productIdentifier)
                    return i;
            return -1;
        }

        /// <summary>
        /// Find product with the specified identifier.
        /// </summary>
        public InAppProduct Find(string productIdentifier)
        {
            int index = IndexOf(productIdentifier);
            return index >= 0 ? _products[index] : null;
        }

        /// <summary>
        /// Find products with the specified identifiers.
        /// </summary>
        public InAppProduct[] Find(string[] productIdentifiers)
        {
            // Unknown identifiers are skipped and a null array gives an empty array. Order follows
            // the input, so ["a", "x", "a"] with only a stored returns a twice.
            List<InAppProduct> result = new List<InAppProduct>();
            if (productIdentifiers != null)
            {
                for (int i = 0; i < productIdentifiers.Length; ++i)
                {
                    int index = IndexOf(productIdentifiers[i]);
                    if (index >= 0)
                        result.Add(_products[index]);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Add product to the collection.
        /// </summary>
        public void Add(InAppProduct product)
        {
            // Checks run in order: read-only, then null, then duplicate identifier, so nothing is
            // added when any check fails.
            if (ReadOnly)
                throw new NotSupportedException("Failed to add product. Collection is read-only.");

            if (product == null)
                throw new NullReferenceException("Failed to add product. Argument is null.");

            if (Contains(product.Identifier))
                throw new InvalidOperationException("Failed to add product '" + product.Identifier + "'. It's already exists in the collection.");

            _products.Add(product);
        }

        /// <summary>
        /// Remove from the collection.
        /// </summary>
        public bool Remove(InAppProduct product)
        {
            if (ReadOnly)
                throw new NotSupportedException("Failed to add product. Collection is read-only.");

            if (product == null)
                throw new NullReferenceException("Failed to remove product. Argument is null.");

            // Lookup is by identifier, so the stored product with that identifier is removed even
            // if it is a different instance.
            int index = IndexOf(product);
            if (index < 0)
                return false;

            _products.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Remove from the collection.
        /// </summary>
        public bool Remove(string productIdentifier)
        {
            if (ReadOnly)
                throw new NotSupportedException("Failed to add product. Collection is read-only.");

            // A missing identifier returns false rather than throwing.
            int index = IndexOf(productIdentifier);
            if (index < 0)
                return false;

            _products.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Removes product at the specified index.
        /// </summary>
        public void RemoveAt(int index)
        {
            if (ReadOnly)
                throw new NotSupportedException("Failed to add product. Collection is read-only.");

            // An index outside 0 to Count minus one throws ArgumentOutOfRangeException from the
            // list.
            _products.RemoveAt(index);
        }

        /// <summary>
        /// Removes all products in the collection.
        /// </summary>
        public void Clear()
        {
            if (ReadOnly)
                throw new NotSupportedException("Failed to add product. Collection is read-only.");

            _products.Clear();
        }


        /// <summary>
        /// Gets product by index.
        /// </summary>
        public InAppProduct this[int index]
        {
            // Read-only access; an out-of-range index throws ArgumentOutOfRangeException.
            get { return _products[index]; }
        }

        /// <summary>
        /// Reset products by identifiers.
        /// </summary>
        public void ResetProducts(string[] productIdentifiers)
        {
            // ReadOnly is not checked; only the products' own state changes, not membership, and
            // unknown identifiers are skipped.
            if (productIdentifiers == null)
                return;

            for(int i = 0; i < productIdentifiers.Length; ++i)
            {
                var product = Find(productIdentifiers[i]);
                if(product != null)
                {
                    product.Reset();
                }
            }
        }

        /// <summary>
        /// Returns this list as an array.
        /// </summary>
        public InAppProduct[] ToArray()
        {
            // Returns a new array, so later adds and removes do not change it, though the product
            // objects are shared.
            return _products.ToArray();
        }
        

        public IEnumerator<InAppProduct> GetEnumerator()
        {
            // Adding or removing during a foreach over this enumerator throws
            // InvalidOperationException.
            return _products.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Forwards to the generic enumerator.
            return GetEnumerator();
        }
    }
}
