/*
 * A BindingList that can be sorted by an item property and shows its sort as a string like "Name
 * DESC". Setting Sort parses the string, looks up the property and calls IBindingList.ApplySort,
 * which reaches ApplySortCore. ApplySortCore reorders the inner items with a stable sort and
 * raises a single Reset. The chosen property and direction are kept in fields read by the
 * sort-state overrides, so FillFromArray can reload items and reapply the same sort. A minimal
 * IComponent implementation lets the list hold a site and raise Disposed.
 */
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;

namespace valvivex.clickbox.components {
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class SortedCollection<T> : BindingList<T>
		, System.ComponentModel.IComponent, System.IDisposable
	{
		#region sorting
		[System.ComponentModel.DefaultValueAttribute("")]
		public string Sort {
			// The getter builds the string from the current sort state: "Name DESC" when
			// descending, just "Name" when ascending, and an empty string when the list is not
			// sorted.
			get {
				string sort = string.Empty;
				IBindingList iblist = this;
				if (iblist.SortProperty != null) {
					sort = iblist.SortProperty.Name;
					if (iblist.SortDirection == ListSortDirection.Descending) {
						sort += " DESC";
					}
				}
				return sort;
			}
			set {
				// Here direction holds the property descriptor and prop holds the sort direction;
				// a null or blank value leaves direction null, so ApplySort removes the sort.
				PropertyDescriptor direction = null;
				ListSortDirection prop = ListSortDirection.Ascending;
				if (value != null && (value = value.Trim()) != string.Empty) {
					// The pattern takes one property name and an optional ASC, DESC, ASCENDING or
					// DESCENDING in any case, so "Name descending" sorts by Name descending and
					// "Name up" throws FormatException.
					string pat = @"^\s*(?<prop>\S+)(\s+(?<dir>ASC|DESC)(ENDING)?)?\s*$";
					Match m = Regex.Match(value, pat, RegexOptions.IgnoreCase);
					if (!m.Success) {
						throw new System.FormatException(string.Format("Invalid format of sort string: '{0}'", value));
					}
					string propName = m.Result("${prop}");
					string sortDir = m.Result("${dir}");
					// The indexer matches the name case-sensitively, and a name it cannot find
					// throws FormatException.
					direction = GetItemProperties()[propName];
					if (direction == null) {
						throw new System.FormatException(string.Format("Invalid property '{0}' of sort string: '{1}'",
							propName, value));
					}
					if (sortDir.StartsWith("DESC", System.StringComparison.InvariantCultureIgnoreCase)) {
						prop = ListSortDirection.Descending;
					}
				}
				((IBindingList)this).ApplySort(direction, prop);
			}
		}
		private PropertyDescriptorCollection GetItemProperties() {
			// When the list does not implement ITypedList, the public properties of T are used.
			ITypedList tlist = this as ITypedList;
			if (tlist != null) {
				return tlist.GetItemProperties(null);
			} else {
				return TypeDescriptor.GetProperties(typeof(T));
			}
		}
		#endregion

		#region structure to simulate VB6 UDT
		private struct ItemStructure {
			public int orgIndex;
			public object value;
			
			//This is the structures one and only constructor
			//In other languages this would be named Sub New()
			public ItemStructure(int orgIndex, object value) {
				this.value = value;
				this.orgIndex = orgIndex;
			}
		}
		#endregion

		#region after VB.net converted

		protected override bool SupportsSortingCore {
			get { return true; }
		}

		protected override PropertyDescriptor SortPropertyCore {
			get {
				return _sortProperty;
			}
		}
		private PropertyDescriptor _sortProperty;

		protected override ListSortDirection SortDirectionCore {
			get {
				return _sortDirection;
			}
		}
		private ListSortDirection _sortDirection;

		protected override bool IsSortedCore {
			get { return _sortProperty != null; }
		}

		protected override void RemoveSortCore() {
			_sortProperty = null;
		}

		protected override void ApplySortCore(PropertyDescriptor prop,
			ListSortDirection direction) {
			// A null property removes the sort state without reordering, so the items keep their
			// current order.
			if (prop == null) {
				this.RemoveSortCore();
				return;
			}

			// An array of item structures keeps track of the items' sorted order, 
			// storing the value object and tracking its original order.
			ItemStructure[] itemStructures = new ItemStructure[Items.Count];
			for (int i = 0; i < itemStructures.Length; i++) {
				itemStructures[i] = new ItemStructure(i, Items[i]);
			}

			// Array.Sort is not stable on its own; breaking ties by original position keeps equal
			// items in their prior order in both directions, so items with equal keys at positions
			// 2 and 5 stay in that order.
			Comparison<ItemStructure> comparison = delegate(ItemStructure x, ItemStructure y) {
				int result = CompareItems((T)x.value, (T)y.value, prop);
				result = (direction == ListSortDirection.Ascending) ? result : -result;
				// For those rows that are otherwise equal, return them as
				// they were originally ordered (to stop flickering).
				if (result == 0) result = x.orgIndex.CompareTo(y.orgIndex);
				return result;
			};

			System.Array.Sort<ItemStructure>(itemStructures, comparison);

			// Repopulate items in the sorted order.
			bool saveRaiseListChangedEvents = this.RaiseListChangedEvents;
			try {
				this.RaiseListChangedEvents = false;
				this.Items.Clear();
				for (int i = 0; i < itemStructures.Length; i++) {
					this.Items.Add((T)itemStructures[i].value);
				}
			} finally {
				this.RaiseListChangedEvents = saveRaiseListChangedEvents;
			}

			// Save the sort property info.
			_sortProperty = prop;
			_sortDirection = direction;

			if (this.RaiseListChangedEvents) {
				this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
			}
		}

		private static int CompareItems(T x, T y, PropertyDescriptor prop) {
			// Null items sort before other items, and null property values sort before other
			// values; two nulls compare as equal.
			if (x == null) return (y == null) ? 0 : -1;
			if (y == null) return 1;

			// Get the property value of the given items.
			object valueX = prop.GetValue(x),
				valueY = prop.GetValue(y);

			// Handle the various cases where null is considered to be 
			// less than the given value.
			if (valueX == null) return (valueY == null) ? 0 : -1;
			if (valueY == null) return 1;

			// Default to a CompareTo if IComparable.
			IComparable comparable = valueX as IComparable;
			// CompareTo runs on the first value with the second as its argument, so mixed types
			// can throw; an int compared with a string throws ArgumentException.
			if (comparable != null) return comparable.CompareTo(valueY);

			// At this point, fallback on the ToString.
			return valueX.ToString().CompareTo(valueY.ToString());
		}
		#endregion

		#region IComponent Members
		#region Disposed
		private ISite _site;
		event EventHandler _disposed;
		event EventHandler IComponent.Disposed {
			add {
				_disposed += value;
			}
			remove {
				_disposed -= value;
			}
		}
		ISite IComponent.Site {
			get {
				return _site;
			}
			set {
				_site = value;
			}
		}

		/// <summary>
		/// Disposing only raises Disposed; the items and the site are left as they are.
		/// </summary>
		void IDisposable.Dispose() {
			OnDisposed(EventArgs.Empty);
		}
		private void OnDisposed(EventArgs e) {
			if (_disposed != null) _disposed(this, e);
		}
		#endregion
		#endregion
		/// <summary>
		/// Prida pole navic bez vyvolani eventu
		/// </summary>
		/// <param name="records"></param>
		public void FillFromArray(System.Collections.Generic.IEnumerable<T> records) {
			// A null sequence throws before any change is made; otherwise the list is cleared
			// first, so records replace the existing items rather than adding to them.
			if (records == null) {
				throw new ArgumentNullException("records");
			}
			bool raiseListChangedEvents = this.RaiseListChangedEvents;
			try {
				this.RaiseListChangedEvents = false;
				this.Clear();
				foreach (T data in records) {
					base.Add(data);
				}
				// Fire the sorted event manually
				IBindingList list = this;
				// Reapplying the stored sort puts the new items in the current order, and
				// ApplySortCore raises nothing here because events are still switched off.
				if (list.IsSorted) list.ApplySort(list.SortProperty, list.SortDirection);
			} finally {
				this.RaiseListChangedEvents = raiseListChangedEvents;
			}
			// One Reset tells bound controls to reread the whole list, and it is raised only if
			// events were switched on before the call.
			if (this.RaiseListChangedEvents) {
				this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
			}
		}
	}
}
