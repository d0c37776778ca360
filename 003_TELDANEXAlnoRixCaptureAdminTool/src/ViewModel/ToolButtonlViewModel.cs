namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    /// <summary>
    /// Workspace view model for a tool button; it carries only a mark string for debugging.
    /// </summary>
    public class ToolButtonlViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Debug用
        /// </summary>
        public string _mark
        {
            get;
            set;
        }
        /// <summary>
        /// The only constructor, so every instance is created with a mark.
        /// </summary>
        public ToolButtonlViewModel(string mark)
        {
            _mark = mark;
        }
    } // end of public class ToolButtonlViewModel : WorkspaceViewModel
} // end of namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
