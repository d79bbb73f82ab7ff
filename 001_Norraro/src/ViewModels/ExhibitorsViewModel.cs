/*
 * Exhibitor list view model with a name search. FilteredItems is recomputed on each read from
 * Items and NameFilter, and both a filter change and any change to Items announce it, so bound
 * lists refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norraro.Models;
using Norraro.Services;

namespace Norraro.ViewModels
{
    public class ExhibitorsViewModel : ItemsViewModel<Exhibitor, int>
    {
        string nameFilter = "";
        public string NameFilter
        {
            get { return nameFilter; }
            set { SetProperty(ref nameFilter, value, onChanged: () => OnPropertyChanged(nameof(FilteredItems))); }
        }

        /// <summary>
        /// The exhibitors whose name holds NameFilter in any case; all of them when it is blank.
        /// </summary>
        public IEnumerable<Exhibitor> FilteredItems
        {
            get
            {
                if (string.IsNullOrWhiteSpace(NameFilter))
                    return Items;
                // Example: filter "pa" matches "Pasta" and "SPA". A null Name is treated as empty
                // and never matches a non-blank filter.
                return Items.Where(i => (i.Name ?? "").IndexOf(NameFilter, StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();
            }
        }

        public bool HasItems => Items.Count > 0;
        public bool WithoutItems => !HasItems;

        public ExhibitorsViewModel() : base(ExhibitorsDataStore.Instance)
        {
            // During a load this fires once on the Clear and again on each Add.
            Items.CollectionChanged += (s, e) =>
            {
                OnPropertyChanged(nameof(FilteredItems));
                OnPropertyChanged(nameof(HasItems));
                OnPropertyChanged(nameof(WithoutItems));
            };
        }
    }
}
