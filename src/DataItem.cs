using System.Collections.ObjectModel;

namespace TreeViewSample
{
    /// <summary>
    /// Advanced sample. It shows how to use the Data-Driven features of the RadTreeView control.
    /// </summary>
    public class DataItem
    {
        private string name;
        private ObservableCollection<DataItem> items;

        /// <summary>
        /// Initializes a new instance of the DataItem class.
        /// </summary>
        public DataItem()
        {
        	// Starts every item with an empty child list, so Items is never null after
        	// construction and children can be added at once; the list raises change notifications
        	// when children are added or removed.
        	this.Items = new ObservableCollection<DataItem>();
        }    

        /// <summary>
        /// Gets or sets the name of the DataItem.
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets the Items collection of the DataItem.
        /// All the items from that collection are shown as children of the node
        /// that is bound to the current DataItem.
        /// </summary>
        public ObservableCollection<DataItem> Items
        {
            get { return this.items; }
            // Assigning null here makes Items null, so code that reads Items must then check for
            // null.
            set { this.items = value; }
        }
    }
}
