using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.AdminTool.Util
{
    /// <summary>
    /// Keeps the dispatcher of the main window, on which the workspaces (pages) live
    /// </summary>
    public static class Workspaces
    {
        /// <summary>
        /// The main window's dispatcher
        /// </summary>
        public static Dispatcher Dispatcher { get; private set; }

        /// <summary>
        /// Keep the main window's dispatcher
        /// </summary>
        /// <param name="dispatcher">the main window's dispatcher</param>
        public static void Init(Dispatcher dispatcher)
        {
            Dispatcher = dispatcher;
        }
    }
}
