using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// TW_CAPABILITY: a capability id and the handle of its container.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwainCapability : IDisposable
    {
        /// <summary>
        /// The value objects behind containers built by From, for ReadBackValue. Kept beside the
        /// class because this class is marshalled to the driver field by field.
        /// </summary>
        private static readonly ConditionalWeakTable<TwainCapability, Object> sources = new ConditionalWeakTable<TwainCapability, Object>();

        /// <summary>
        /// The capability.
        /// </summary>
        internal Capabilities _capabilities;

        /// <summary>
        /// The container type.
        /// </summary>
        internal ContainerType _containerType;

        /// <summary>
        /// Handle of the container (global memory).
        /// </summary>
        internal IntPtr _handle;

        /// <summary>
        /// Builds a capability over the given container handle.
        /// </summary>
        public TwainCapability(Capabilities capabilities, ContainerType containerType, IntPtr handle)
        {
            this._capabilities = capabilities;
            this._containerType = containerType;
            this._handle = handle;
        }

        /// <summary>
        /// Builds a one-value capability holding the given value (CapabilityOneValue, TwainFix32
        /// or TwainString128).
        /// </summary>
        public static TwainCapability From(Capabilities capabilities, Object value)
        {
            TwainType itemType;
            Int32 itemSize;
            GetItemTypeAndSize(value, out itemType, out itemSize);

            IntPtr handle = Kernel32Native.GlobalAlloc(GlobalAllocFlags.Handle, 2 + itemSize);
            IntPtr p = Kernel32Native.GlobalLock(handle);
            try
            {
                Marshal.WriteInt16(p, (Int16)itemType);
                WriteItem(IntPtr.Add(p, 2), value);
            }
            finally
            {
                Kernel32Native.GlobalUnlock(handle);
            }

            TwainCapability twainCapability = new TwainCapability(capabilities, ContainerType.One, handle);
            sources.Add(twainCapability, value);
            return twainCapability;
        }

        /// <summary>
        /// Returns the container handle; with readToSource, first copies the container's value
        /// back into the value object given to From.
        /// </summary>
        public IntPtr ReadBackValue(Boolean readToSource)
        {
            Object value;
            if (readToSource && this._handle != IntPtr.Zero && sources.TryGetValue(this, out value))
            {
                IntPtr p = Kernel32Native.GlobalLock(this._handle);
                try
                {
                    ReadItem(IntPtr.Add(p, 2), value);
                }
                finally
                {
                    Kernel32Native.GlobalUnlock(this._handle);
                }
            }

            return this._handle;
        }

        /// <summary>
        /// Frees the container.
        /// </summary>
        public void Dispose()
        {
            if (this._handle != IntPtr.Zero)
            {
                Kernel32Native.GlobalFree(this._handle);
                this._handle = IntPtr.Zero;
            }
        }

        private static void GetItemTypeAndSize(Object value, out TwainType itemType, out Int32 itemSize)
        {
            if (value is CapabilityOneValue)
            {
                itemType = ((CapabilityOneValue)value).TwainType;
                itemSize = 4;
            }
            else if (value is TwainFix32)
            {
                itemType = TwainType.Fix32;
                itemSize = 4;
            }
            else if (value is TwainString128)
            {
                itemType = TwainType.Str128;
                itemSize = TwainString128.Length;
            }
            else
            {
                throw new ArgumentException("Unsupported capability value: " + value);
            }
        }

        private static void WriteItem(IntPtr p, Object value)
        {
            if (value is CapabilityOneValue)
            {
                CapabilityOneValue oneValue = (CapabilityOneValue)value;
                Int32 raw = (oneValue.TwainType == TwainType.Fix32) ? Utilities.ToFix32(oneValue.Value).ToInt32() : oneValue.Value;
                Marshal.WriteInt32(p, raw);
            }
            else if (value is TwainFix32)
            {
                Marshal.WriteInt32(p, ((TwainFix32)value).ToInt32());
            }
            else
            {
                Marshal.Copy(((TwainString128)value).StringValue, 0, p, TwainString128.Length);
            }
        }

        private static void ReadItem(IntPtr p, Object value)
        {
            if (value is CapabilityOneValue)
            {
                CapabilityOneValue oneValue = (CapabilityOneValue)value;
                Int32 raw = Marshal.ReadInt32(p);
                switch (oneValue.TwainType)
                {
                    case TwainType.Fix32:
                        oneValue.Value = (Int32)Math.Round(Utilities.FIX32ToDouble(TwainFix32.FromInt32(raw)));
                        break;
                    case TwainType.Int8:
                        oneValue.Value = (SByte)raw;
                        break;
                    case TwainType.Int16:
                        oneValue.Value = (Int16)raw;
                        break;
                    case TwainType.UInt8:
                        oneValue.Value = (Byte)raw;
                        break;
                    case TwainType.UInt16:
                    case TwainType.Bool:
                        oneValue.Value = (UInt16)raw;
                        break;
                    default:
                        oneValue.Value = raw;
                        break;
                }
            }
            else if (value is TwainFix32)
            {
                TwainFix32 read = TwainFix32.FromInt32(Marshal.ReadInt32(p));
                ((TwainFix32)value).Whole = read.Whole;
                ((TwainFix32)value).Frac = read.Frac;
            }
            else
            {
                Marshal.Copy(p, ((TwainString128)value).StringValue, 0, TwainString128.Length);
            }
        }
    }

    /// <summary>
    /// TW_ONEVALUE: the item type and the value, as a 32-bit number.
    /// </summary>
    internal class CapabilityOneValue
    {
        /// <summary>
        /// Builds a one-value container of the given type.
        /// </summary>
        public CapabilityOneValue(TwainType twainType, Int32 value)
        {
            this.TwainType = twainType;
            this.Value = value;
        }

        /// <summary>
        /// Item type.
        /// </summary>
        public TwainType TwainType { get; set; }

        /// <summary>
        /// The value (a Fix32 value as its rounded whole number).
        /// </summary>
        public Int32 Value { get; set; }
    }

    /// <summary>
    /// TW_FIX32.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwainFix32
    {
        /// <summary>
        /// Whole part.
        /// </summary>
        public Int16 Whole;

        /// <summary>
        /// Fraction part in 1/65536.
        /// </summary>
        public UInt16 Frac;

        /// <summary>
        /// The 32 bits as TWAIN stores them (whole in the low word).
        /// </summary>
        public Int32 ToInt32()
        {
            return (UInt16)this.Whole | (this.Frac << 16);
        }

        /// <summary>
        /// Reads the 32 bits TWAIN stores.
        /// </summary>
        public static TwainFix32 FromInt32(Int32 raw)
        {
            return new TwainFix32() { Whole = (Int16)(raw & 0xFFFF), Frac = (UInt16)((raw >> 16) & 0xFFFF) };
        }
    }

    /// <summary>
    /// TW_STR128 as bytes.
    /// </summary>
    internal class TwainString128
    {
        /// <summary>
        /// Size of a TW_STR128.
        /// </summary>
        public const Int32 Length = 130;

        /// <summary>
        /// The bytes of the string.
        /// </summary>
        public Byte[] StringValue = new Byte[Length];
    }

    /// <summary>
    /// TW_ENUMERATION header.
    /// </summary>
    internal class TwainEnumeration
    {
        public UInt16 ItemType;
        public UInt32 NumItems;
        public UInt32 CurrentIndex;
        public UInt32 DefaultIndex;
    }

    /// <summary>
    /// Enumeration of the driver's setting file numbers.
    /// </summary>
    internal class TwainEnumerationDriverProfileIndex : TwainEnumeration
    {
    }

    /// <summary>
    /// Enumeration of the driver's setting file descriptions (130 bytes each).
    /// </summary>
    internal class TwainEnumerationDriverProfileDesc : TwainEnumeration
    {
        public Byte[] ItemList;
    }

    /// <summary>
    /// Result of reading a single capability value.
    /// </summary>
    internal class BasicCapabilityResult : CapabilityResult
    {
        /// <summary>
        /// The value read.
        /// </summary>
        public Int32 RawBasicValue { get; set; }

        /// <summary>
        /// The value read as a flag.
        /// </summary>
        public Boolean BoolValue
        {
            get { return this.RawBasicValue != 0; }
        }

        /// <summary>
        /// The value read as a number.
        /// </summary>
        public Int32 Int32Value
        {
            get { return this.RawBasicValue; }
        }
    }
}
