/*
 * A BindingList that does its own sorting. ApplySortCore stable-sorts a snapshot of the items by
 * one property, rewrites the underlying list, and then raises a single Reset. The Sort string
 * property turns text such as "Name DESC" into a property descriptor and a direction and sends
 * them through IBindingList.ApplySort; reading Sort gives back the same form from the stored sort
 * state. FillFromArray replaces the contents in bulk, reapplies the current sort and raises one
 * Reset. IComponent is implemented with a stored Site and a Disposed event, and Dispose only
 * raises that event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace VALVIVEX.Tools.Collections
{
    public class SortedCollection<T> : BindingList<T>, IComponent
    {
        /// <summary>
        /// An empty string means unsorted. The getter returns text such as "Name" or "Name DESC",
        /// and the setter accepts the same form, so a value read here can be assigned back.
        /// </summary>
        [DefaultValue("")]
        public string Sort
        {
            get
            {
                string result = string.Empty;
                // The cast is needed because BindingList implements SortProperty and SortDirection
                // as explicit IBindingList members.
                IBindingList _this = this;
                if (_this.SortProperty != null)
                {
                    result = _this.SortProperty.Name;
                    if (_this.SortDirection == ListSortDirection.Descending)
                        result += " DESC";
                }
                return result;
            }
            set
            {
                PropertyDescriptor prop = null;
                ListSortDirection direction = ListSortDirection.Ascending;
                // A null or whitespace-only value leaves prop null, and ApplySortCore treats that
                // as removing the sort.
                if (value != null
                && (value = value.Trim()) != string.Empty)
                {
                    // Matches one non-space token, optionally followed by ASC, DESC, ASCENDING or
                    // DESCENDING, ignoring case. For example, "Price descending" gives prop=Price
                    // and dir=desc. Any extra token makes the match fail, which throws.
                    string regex = @"^\s*(?<prop>\S+)(\s+(?<dir>ASC|DESC)(ENDING)?)?\s*$";
                    Match match = Regex.Match(value, regex, RegexOptions.IgnoreCase);
                    if (!match.Success)
                    {
                        throw new FormatException(string.Format("Invalid format of sort string: '{0}'", value));
                    }
                    string propName = match.Result("${prop}");
                    // This is empty when no direction is given; StartsWith then fails and the
                    // default Ascending stays.
                    string dirName = match.Result("${dir}");
                    // The PropertyDescriptorCollection indexer looks names up case-sensitively, so
                    // "price" does not find a property named Price.
                    prop = GetItemProperties()[propName];
                    if (prop == null)
                    {
                        throw new FormatException(string.Format("Invalid property '{0}' of sort string: '{1}'", propName, value));
                    }
                    if (dirName.StartsWith("DESC", StringComparison.InvariantCultureIgnoreCase))
                        direction = ListSortDirection.Descending;
                }
                ((IBindingList)this).ApplySort(prop, direction);
            }
        }

        /// <summary>
        /// Uses ITypedList when the list implements it, for example in a subclass; otherwise it
        /// uses the properties of T from TypeDescriptor.
        /// </summary>
        PropertyDescriptorCollection GetItemProperties()
        {
            ITypedList tl = this as ITypedList;
            return (tl == null)
                ? TypeDescriptor.GetProperties(typeof(T))
                : tl.GetItemProperties(null);
        }

        protected override bool SupportsSortingCore
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Backs SortPropertyCore; null means unsorted, and IsSortedCore is derived from it.
        /// </summary>
        PropertyDescriptor _sortProperty;
        protected override PropertyDescriptor SortPropertyCore
        {
            get
            {
                return _sortProperty;
            }
        }

        /// <summary>
        /// Keeps its last value after RemoveSortCore and only has meaning while _sortProperty is
        /// non-null.
        /// </summary>
        ListSortDirection _sortDirection;
        protected override ListSortDirection SortDirectionCore
        {
            get
            {
                return _sortDirection;
            }
        }

        protected override bool IsSortedCore
        {
            get
            {
                return _sortProperty != null;
            }
        }

        /// <summary>
        /// Clears only the sort marker. The items keep their current order and no ListChanged event
        /// is raised.
        /// </summary>
        protected override void RemoveSortCore()
        {
            _sortProperty = null;
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            if (prop == null)
            {
                RemoveSortCore();
                return;
            }

            // Each item is paired with its original index so that ties can be broken by position,
            // which makes the result stable even though Array.Sort is not.
            ItemStructure[] items = new ItemStructure[Items.Count];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new ItemStructure(i, Items[i]);
            }

            Comparison<ItemStructure> comparison = (x, y) =>
            {
                int r = CompareItems((T)x.value, (T)y.value, prop);
                // The comparison is negated before the tie-break, so equal items keep their
                // original relative order in both directions.
                r = (direction == ListSortDirection.Ascending) ? r : -r;
                if (r == 0)
                {
                    r = x.orgIndex.CompareTo(y.orgIndex);
                }
                return r;
            };
            Array.Sort(items, comparison);

            // Items is the inner list, so Clear and Add here bypass BindingList's insert hooks.
            // The previous RaiseListChangedEvents value is restored in the finally block even if a
            // step throws.
            bool oldRaiseEvents = RaiseListChangedEvents;
            try
            {
                RaiseListChangedEvents = false;
                Items.Clear();
                for (int i = 0; i < items.Length; i++)
                {
                    Items.Add((T)items[i].value);
                }
            }
            finally
            {
                RaiseListChangedEvents = oldRaiseEvents;
            }

            _sortProperty = prop;
            _sortDirection = direction;
            // When called from FillFromArray, events are off at this point, so no Reset is raised
            // here; FillFromArray raises its own afterwards.
            if (RaiseListChangedEvents)
            {
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
            }
        }

        /// <summary>
        /// Null items, and items whose property value is null, sort before non-null ones, and two
        /// nulls are equal. Values that are not IComparable are compared by their ToString text
        /// with culture-sensitive string comparison.
        /// </summary>
        static int CompareItems(T x, T y, PropertyDescriptor prop)
        {
            if (x == null)
            {
                return (y == null) ? 00 : -1;
            }
            if (y == null)
            {
                return +1;
            }

            object xval = prop.GetValue(x);
            object yval = prop.GetValue(y);
            if (xval == null)
            {
                return (yval == null) ? 0 : -1;
            }
            if (yval == null)
            {
                return +1;
            }
            IComparable comparable = xval as IComparable;
            if (comparable != null)
            {
                return comparable.CompareTo(yval);
            }
            return xval.ToString().CompareTo(yval.ToString());
        }

        #region IComponent Members

        /// <summary>
        /// Delegate behind the explicitly implemented IComponent.Disposed event.
        /// </summary>
        event EventHandler _disposed;
        event EventHandler IComponent.Disposed
        {
            add { _disposed += value; }
            remove { _disposed -= value; }
        }

        ISite _site;
        ISite IComponent.Site
        {
            get { return _site; }
            set { _site = value; }
        }

        /// <summary>
        /// Only raises Disposed; the items and the site are left as they are.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.OnDisposed(EventArgs.Empty);
        }

        void OnDisposed(EventArgs e)
        {
            if (_disposed != null)
            {
                _disposed(this, e);
            }
        }

        #endregion


        /// <summary>
        /// Events are off while the list is cleared and refilled. The stored sort, if any, is
        /// reapplied, and then one Reset is raised if events were on. A null records argument
        /// throws before anything changes.
        /// </summary>
        public void FillFromArray(IEnumerable<T> records)
        {
            if (records == null)
            {
                throw new ArgumentNullException("records");
            }

            bool oldRaiseEvents = RaiseListChangedEvents;
            try
            {
                RaiseListChangedEvents = false;
                this.Clear();

                foreach (T item in records)
                {
                    base.Add(item);
                }

                IBindingList _self = this;
                if (_self.IsSorted)
                {
                    // Reuses the stored property and direction, so the new contents come out in
                    // the same order the list was sorted in before.
                    _self.ApplySort(_self.SortProperty, _self.SortDirection);
                }
            }
            finally
            {
                RaiseListChangedEvents = oldRaiseEvents;
            }
            if (RaiseListChangedEvents)
            {
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
            }
        }

        /// <summary>
        /// Pairs an item with its position before sorting; value is stored as object and cast back
        /// to T afterwards.
        /// </summary>
        struct ItemStructure
        {
            public int orgIndex;
            public object value;
            public ItemStructure(int orgIndex, object value)
            {
                this.value = value;
                this.orgIndex = orgIndex;
            }
        } // ItemStructure
    } // class SortedCollection<T>
}
