namespace TELDANEX.AlnoRix.Capture.Control.Interface.Helper
{
    /// <summary>
    /// Holds only nested enums; instances carry no state.
    /// </summary>
    public class CommonTool
    {
        public CommonTool()
        {
        }

        /// <summary>
        /// Key of job control process option
        /// </summary>
        public enum CTRL_PROC_KEY
        {
            /// <summary>
            /// Names must stay equal to RELEASECTRL_PROC_KEY and SUSPENDCTRL_PROC_KEY in ConstInfo,
            /// so that a member name can be matched against the string keys.
            /// </summary>
            RELEASECTRL,
            SUSPENDCTRL
        }

        /// <summary>
        /// Priority level of jobs
        /// </summary>
        public enum JOB_PRIORITY
        {
            /// <summary>
            /// HIGH is listed first, so it holds value 0 and is the default of an unset
            /// JOB_PRIORITY.
            /// </summary>
            HIGH,
            NORMAL
        }
    }

    /// <summary>
    /// Constant information
    /// </summary>
    public class ConstInfo
    {
        /// <summary>
        /// Service Address
        /// </summary>
        public static readonly string CONTROL_SERVICE_ADDRESS = "LiteControlService";

        /// <summary>
        /// Release process key
        /// </summary>
        public const string RELEASECTRL_PROC_KEY = "RELEASECTRL";

        /// <summary>
        /// Suspend process key
        /// </summary>
        public const string SUSPENDCTRL_PROC_KEY = "SUSPENDCTRL";

        /// <summary>
        /// process key list
        /// </summary>
        public static readonly string[] CTRL_PROC_KEY_LIST = {RELEASECTRL_PROC_KEY, SUSPENDCTRL_PROC_KEY};
    }
}
