/*
 * Holds Certificate wrappers in a BindingList that can be sorted by any bound property and
 * searched by issuer and serial number. Sorting copies the items out, orders them with
 * CompareCertificates and writes them back into the inner list. It then raises one Reset change
 * and remembers the property and direction for the sort-state overrides. As an IComponent, its
 * Dispose only raises the Disposed event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;

namespace VALVIVEX.Tools.Certificates
{
    /// <summary>
    /// Kolekce certifikátů.
    /// </summary>
    public class CertificateCollection : BindingList<Certificate>, ICertificateCollection, IComponent, IDisposable
    {
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;

        public CertificateCollection()
        {
            
        }

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _sortProperty; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return _sortDirection; }
        }

        protected override bool IsSortedCore
        {
            get { return _sortProperty != null; }
        }

        /// <summary>
        /// Only forgets the sort property; the items keep their sorted order.
        /// </summary>
        protected override void RemoveSortCore()
        {
            _sortProperty = null;
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // A null property is treated as a request to drop sorting.
            if (prop == null)
            {
                RemoveSortCore();
                return;
            }

            Certificate[] arr = new Certificate[this.Items.Count];

            this.Items.CopyTo(arr, 0);

            // Array.Sort is not stable, so certificates with equal keys may change their relative
            // order between sorts. Descending order simply negates the comparison result.
            Array.Sort<Certificate>(
                arr,
                delegate(Certificate x, Certificate y) {  
                    int result = CompareCertificates(x, y, prop);
                    if (direction == ListSortDirection.Ascending)
                        return result;
                    return -result;
                });

            // Refilling Items directly avoids a ListChanged event per item. The single Reset below
            // tells bound controls to reload everything.
            this.Items.Clear();

            for (int i = 0; i < arr.Length; i++)
                this.Items.Insert(i, arr[i]);

            _sortProperty = prop;
            _sortDirection = direction;

            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
        }

        private int CompareCertificates(Certificate x, Certificate y, PropertyDescriptor prop)
        {
            if(x == (ICertificateInfo)null)// operátor je naprogramován tak že porovnání nikdy nevrátí null, i když by měl takovou schopnost
            {
                if (y == (ICertificateInfo)null)
                    return 0;
                else
                    return -1;
            }
            else if (y == (ICertificateInfo)null) 
                return 1;

            // Null property values sort before non-null ones, the same rule applied to null
            // certificates above.
            object
                x1 = prop.GetValue(x),
                y1 = prop.GetValue(y);

            if (x1 == null)
            {
                if (y1 == null)
                    return 0;
                else
                    return -1;
            }
            else if (y1 == null)
                return 1;

            IComparable
                cx1 = x1 as IComparable;

            // Values that are not IComparable are compared by their ToString text, using the
            // culture-sensitive string.CompareTo.
            if (cx1 != null)
                return cx1.CompareTo(y1);
            else
                return x1.ToString().CompareTo(y1.ToString());
        }
        
        #region IComponent Members

        private event EventHandler _disposed;

        event EventHandler IComponent.Disposed
        {
            add { _disposed += value; }
            remove { _disposed -= value; }
        }

        System.ComponentModel.ISite IComponent.Site
        {
            get
            {
                return _site;
            }
            set
            {
                _site = value;
            }
        }

        private ISite _site;

        /// <summary>
        /// Disposing neither clears nor releases the certificates; it only notifies Disposed
        /// subscribers.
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

        #region Contains
        public bool Contains(valvivex.lib.Certificates.ICertificateInfo certificate)
        {
            return IndexOf(certificate) >= 0;
        }
        #endregion

        internal bool Contains(X509Certificate certificate)
        {
            return IndexOf(certificate) >= 0;
        }

        /// <summary>
        /// Hledá zadaný certifikát v kolekci a vrací jeho pozici.
        /// </summary>
        /// <param name="certificate">Certifikát, jehož pozici chceme prohledat</param>
        /// <returns>Index zadaného certifikátu</returns>
        public int IndexOf(valvivex.lib.Certificates.ICertificateInfo certificate)
        {
            // Scans linearly with Certificate.Equals, so a match means the same issuer and serial
            // compared case-insensitively, and the first match wins. A null argument or a
            // descriptor that matches nothing gives -1.
            for (int i = 0; i < this.Count; i++)
                if (base[i].Equals(certificate))
                    return i;
            return -1;
        }

        /// <summary>
        /// Hledá zadaný certifikát v kolekci a vrací jeho pozici.
        /// </summary>
        /// <param name="certificate">Certifikát, jehož pozici chceme prohledat</param>
        /// <returns>Index zadaného certifikátu</returns>
        internal int IndexOf(X509Certificate certificate)
        {
            for (int i = 0; i < this.Count; i++)
                if(base[i].Equals(certificate))
                    return i;
            return -1;
        }
    }
}
