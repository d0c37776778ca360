/*
 * Maps TIFF field type codes to their per-value byte sizes, so the length of a directory entry's
 * value can be worked out from its type and count.
 */
using System;

namespace TELDANEX.AlnoRix.Capture.API.Image
{
    public class DeType
    {
        /// <summary>
        /// TIFFタグ 値の種類
        /// </summary>
        public const short BYTE = 1;
        public const short ASCII = 2;
        public const short SHORT = 3;
        public const short LONG = 4;
        public const short RATIONAL = 5;
        public const short SBYTE = 6;
        public const short UNDEFINED = 7;
        public const short SSHORT = 8;
        public const short SLONG = 9;
        public const short SRATIONAL = 10;
        public const short FLOAT = 11;
        public const short DOUBLE = 12;

        // インタンス禁止
        private DeType() { }

        /// <summary>
        /// Gives the byte length of cnt values of the given type: 1 byte each for the byte, text
        /// and undefined types, 2 for shorts, 4 for longs and floats, and 8 for rationals and
        /// doubles. For example, RATIONAL with cnt 3 gives 24, and SHORT with cnt 5 gives 10. Any
        /// other type code throws.
        /// </summary>
        public static int GetValueByteCnt(Int16 type, int cnt)
        {
            int ret = 0;
            switch (type)
            {
                case BYTE:
                case ASCII:
                case SBYTE:
                case UNDEFINED:
                    ret = cnt;
                    break;
                case SHORT:
                case SSHORT:
                    ret = (2 * cnt);
                    break;
                case LONG:
                case SLONG:
                case FLOAT:
                    ret = (4 * cnt);
                    break;
                case RATIONAL:
                case SRATIONAL:
                case DOUBLE:
                    ret = (8 * cnt);
                    break;
                default:
                    throw new Exception(string.Format("Unknown Type:{0}.", type));
            }
            return ret;
        }

    }
}
