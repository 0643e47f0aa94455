using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace TreeViewSample
{
    /// <summary>
    /// Plain data item for the tree view; properties raise no change notifications, so edits after
    /// binding won't refresh the display.
    /// </summary>
    public class Employee
    {
        /// <summary>
        /// Gets or sets the Name property value.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the ID property value.
        /// </summary>
        public string ID { get; set; }
    }
}
