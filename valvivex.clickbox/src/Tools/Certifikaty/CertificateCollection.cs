/*
 * Holds Certificate objects in a BindingList so bound UI controls can sort them by any property
 * through a PropertyDescriptor. It also implements IComponent, and its Dispose only raises the
 * Disposed event. Lookups scan the list with Certificate.Equals, so items are found by issuer and
 * serial number and not by reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.clickbox.Tools.Certifikaty
{
    public class CertificateCollection : BindingList<Certificate>, ICertificateCollection, IComponent
    {
        PropertyDescriptor _sortProperty;
        ListSortDirection _sortDirection;

        protected override bool SupportsSortingCore { get { return true; } }
        protected override PropertyDescriptor SortPropertyCore { get { return _sortProperty; } }
        protected override ListSortDirection SortDirectionCore { get { return _sortDirection; } }
        /// <summary>
        /// The list counts as sorted exactly while a sort property is stored.
        /// </summary>
        protected override bool IsSortedCore { get { return _sortProperty != null; } }


        /// <summary>
        /// Only the sort property is cleared. Items keep the order of the last sort.
        /// </summary>
        protected override void RemoveSortCore()
        {
            _sortProperty = null;
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // A null property removes the sort instead of sorting.
            if (prop == null)
            {
                RemoveSortCore();
                return;
            }

            // Items are copied out, sorted and written back in order through Items. Writing
            // through Items bypasses the per-item change events, and the single Reset at the end
            // tells bound controls to reload.
            Certificate[] a = new Certificate[Items.Count];
            Items.CopyTo(a, 0);

            // Descending order negates the comparison result. Array.Sort is not stable, so items
            // that compare equal may swap places.
            Array.Sort(a, delegate(Certificate x, Certificate y)
            {
                int r = CompareCertificates(x, y, prop);
                if (direction == ListSortDirection.Ascending)
                    return r;
                else
                    return -r;
            });

            Items.Clear();
            for (int i = 0; i < a.Length; i++)
                Items.Insert(i, a[i]);

            _sortProperty = prop;
            _sortDirection = direction;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
        }
        /// <summary>
        /// Null certificates sort first, then null property values. IComparable values such as the
        /// NotAfter dates compare directly, and any other values compare by their ToString text.
        /// </summary>
        private int CompareCertificates(Certificate x, Certificate y, PropertyDescriptor prop)
        {
            if (x == null)
            {
                if (y == null)
                    return 0;
                else
                    return -1;
            }
            else if (y == null)
            {
                return 1;
            }

            object xValue = prop.GetValue(x);
            object yValue = prop.GetValue(y);

            if (xValue == null)
            {
                if (yValue == null)
                    return 0;
                else
                    return -1;
            }
            else if (yValue == null)
            {
                return 1;
            }

            IComparable xComparable = xValue as IComparable;
            if (xComparable != null)
                return xComparable.CompareTo(yValue);

            return xValue.ToString().CompareTo(yValue.ToString());
        }

        #region IComponent Members

        private event EventHandler _disposed;
        event EventHandler IComponent.Disposed
        {
            add { _disposed += value; }
            remove { _disposed -= value; }
        }

        private ISite _site;
        ISite IComponent.Site
        {
            get { return _site; }
            set { _site = value; }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposing only raises Disposed. The items stay in the list.
        /// </summary>
        void IDisposable.Dispose()
        {
            OnDisposed(EventArgs.Empty);
        }

        private void OnDisposed(EventArgs e)
        {
            if (_disposed != null)
                _disposed(this, e);
        }
        #endregion

        #region ICertificateCollection Members

        public bool Contains(ICertificateInfo certificate)
        {
            return IndexOf(certificate) >= 0;
        }

        internal bool Contains(X509Certificate certificate)
        {
            return IndexOf(certificate) >= 0;
        }

        /// <summary>
        /// This is a linear scan that returns the first index where Certificate.Equals matches by
        /// issuer and serial number, or -1 if none does.
        /// </summary>
        public int IndexOf(ICertificateInfo certificate)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Equals(certificate))
                    return i;
            return -1;
        }

        /// <summary>
        /// This overload takes a raw X509Certificate, which Certificate.Equals compares through its
        /// GetSerialNumberString value.
        /// </summary>
        internal int IndexOf(X509Certificate certificate)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Equals(certificate))
                    return i;
            return -1;
        }

        #endregion
    }
}
