using System.Collections.ObjectModel;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// One node of the FTP folder tree: the folder's name, its path from the host, and its sub-folders.
    /// </summary>
    public class PropertyNodeItem
    {
        /// <summary>
        /// The name shown in the tree.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// The folder's path, "host/name".
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// The sub-folders.
        /// </summary>
        public ObservableCollection<PropertyNodeItem> Children { get; } = new ObservableCollection<PropertyNodeItem>();
    }
}
