/*
 * Groups interface elements under a type string in observable collections, so bound views update
 * as items are added or removed.
 */
using System.Collections.ObjectModel;

namespace TELRINEX.Common.Interface
{
    public class ObleRaItem
    {
        public string Type { get; set; }
        public ObservableCollection<LSEElement> Elements { get; } = new ObservableCollection<LSEElement>();
    }

    public class ObleRaItems : ObservableCollection<ObleRaItem>
    {
    }
}
