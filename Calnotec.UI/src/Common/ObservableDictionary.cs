using System.Collections.Generic;
using System.ComponentModel;

namespace Calnotec.UI.Common
{
    /// <summary>
    /// A string-keyed bag of values for a page to bind to; setting an entry tells the bindings.
    /// </summary>
    public class ObservableDictionary : Dictionary<string, object>, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public new object this[string key]
        {
            get { return base[key]; }
            set
            {
                base[key] = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[" + key + "]"));
            }
        }
    }
}
