namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    public partial class CommonFunc
    {
        /// <summary>
        /// Log file header of the control process (part 005)
        /// </summary>
        public const string LOG_HEADER_CONTROLPROC = "ControlProc";
    }
}
