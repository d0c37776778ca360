namespace TELDANEX.AlnoRix.Capture.AdminTool.Model
{
    /// <summary>
    /// Dots per inch of a monitor (as 002 Model/Dpi.cs, for the admin tool's window)
    /// </summary>
    public struct Dpi
    {
        /// <summary>
        /// The system default: 96 x 96
        /// </summary>
        public static readonly Dpi Default = new Dpi(96, 96);

        /// <summary>
        /// Constructor
        /// </summary>
        public Dpi(uint x, uint y) : this()
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// Horizontal dpi
        /// </summary>
        public uint X { get; set; }

        /// <summary>
        /// Vertical dpi
        /// </summary>
        public uint Y { get; set; }
    }
}
