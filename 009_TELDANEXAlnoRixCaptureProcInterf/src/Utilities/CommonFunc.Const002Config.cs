namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// The constants of CommonFunc that the profile configuration screens of the main program (part 002) use.
    /// </summary>
    public partial class CommonFunc
    {
        /// <summary>
        /// Sub view number of a wizard step when none of its setting panels is open.
        /// </summary>
        public const int WIDGET_NUM_PAGE0 = 0;

        /// <summary>
        /// Sub view number of the first setting panel of a wizard step.
        /// </summary>
        public const int WIDGET_NUM_PAGE1 = 1;

        /// <summary>
        /// Sub view number of the third setting panel of a wizard step.
        /// </summary>
        public const int WIDGET_NUM_PAGE3 = 3;
    }
}
