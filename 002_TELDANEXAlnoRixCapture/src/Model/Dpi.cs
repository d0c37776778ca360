/*
 * Holds a horizontal and vertical DPI pair as unsigned values, with a 96 by 96 default, and
 * compares two pairs by value on both axes.
 */
using System.Diagnostics.CodeAnalysis;

namespace TELDANEX.AlnoRix.Capture.Model
{
// ReSharper disable once InconsistentNaming
    public struct Dpi
    {
        public static readonly Dpi Default = new Dpi(96, 96);

        public Dpi(uint x, uint y) : this()
        {
            this.X = x;
            this.Y = y;
        }

        public uint X { get; set; }
        public uint Y { get; set; }

        public static bool operator == (Dpi dpi1, Dpi dpi2)
        {
            return dpi1.X == dpi2.X && dpi1.Y == dpi2.Y;
        }

        public static bool operator != (Dpi dpi1, Dpi dpi2)
        {
            return !(dpi1 == dpi2);
        }

        public bool Equals(Dpi other)
        {
            return this.X == other.X && this.Y == other.Y;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            // Any object that is not a Dpi returns false before the unboxing cast runs.
            return obj is Dpi && Equals((Dpi) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked lets the product wrap instead of throwing; for 96 by 96 this gives
                // 96*397=38112, then 38112 XOR 96 = 38016.
                return ((int) this.X * 397) ^ (int) this.Y;
            }
        }
    }
}
