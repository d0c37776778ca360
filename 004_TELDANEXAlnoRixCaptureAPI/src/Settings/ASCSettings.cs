/*
 * Holds the page that an ASC scan replaces and an optional driver-support flag. The flag stays
 * null unless the object is built as restored, and a null flag is not applied.
 */
namespace TELDANEX.AlnoRix.Capture.API.Settings
{
    using TELDANEX.AlnoRix.Capture.API.Batch;

    public class ASCSettings
    {
        public ASCSettings()
        {
            this.IsASCDriverSupport = null;
        }

        public ASCSettings(bool isRestored, bool isASCDriverSupport, PageInfo pi)
        {
            this.IsASCDriverSupport = null;
            if (isRestored)
            {
                this.IsASCDriverSupport = new bool?(isASCDriverSupport);
            }
            this.PageInfo = pi;
        }

        public PageInfo PageInfo { get; set; }

        public bool? IsASCDriverSupport { get; set; }
    }
}
