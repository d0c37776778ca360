using System;
using TELDANEX.AlnoRix.Capture.TWAIN;
using System.Reflection;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// The capability description.
    /// </summary>
    internal class Capability
    {
        #region Private Fields

        /// <summary>
        /// The application identifier.
        /// </summary>
        private Identity m_applicationId;

        /// <summary>
        /// The data source identifier.
        /// </summary>
        private Identity m_sourceId;

        /// <summary>
        /// The capability.
        /// </summary>
        private Capabilities m_capability;

        /// <summary>
        /// The type of the twain.
        /// </summary>
        private TwainType m_twainType;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Capability"/> class.
        /// </summary>
        /// <param name="capability">
        /// The capability.
        /// </param>
        /// <param name="twainType">
        /// The input Twain pixel type.
        /// </param>
        ///<param name="applicationId">
        /// The application Identity.
        /// </param>
        /// <param name="sourceId">
        /// The source Identity.
        /// </param>
        public Capability(Capabilities capability, TwainType twainType, Identity applicationId, Identity sourceId)
        {
            Logger.Default.Debug(string.Format("Capability.cs Start:{0}", System.Reflection.MethodBase.GetCurrentMethod()));

            // The constructor only stores its arguments; nothing is checked until the driver call.
            // The static helpers build a fresh instance for each call.
            this.m_capability = capability;
            this.m_applicationId = applicationId;
            this.m_sourceId = sourceId;
            this.m_twainType = twainType;

            Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region capability

        /// <summary>
        /// Get bool capability.
        /// </summary>
        /// <param name="capability">
        /// The capability.
        /// </param>
        /// <param name="applicationId">
        /// The application identifier.
        /// </param>
        /// <param name="sourceId">
        /// The source identifie.
        /// </param>
        /// <param name="isCurrent">
        /// Is current value.
        /// </param>
        /// <param name="checkSupport">
        /// Determines whether to check syppost.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/> value.
        /// </returns>
        /// <exception cref="TwainException">
        /// When operation failed.
        /// </exception>
        public static bool GetBoolCapability(Capabilities capability, Identity applicationId, Identity sourceId, bool isCurrent, bool checkSupport = false)
        {
            Logger.Default.Debug(string.Format("Capability.cs Start:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
            // The read uses an Int16 container, while SetCapability(bool) writes with
            // TwainType.Bool.
            Capability cap = new Capability(capability, TwainType.Int16, applicationId, sourceId);
            BasicCapabilityResult result = cap.GetBasicValue(isCurrent, checkSupport);
            if (result.TwainErrorCode != TwainErrorCode.Success &&
                (checkSupport || result.TwainErrorCode != TwainErrorCode.CapabilityUnsupported))
            {
                TwainException twainException = new TwainException(ErrorCode.Error, DetailErrorCode.GetCapError, result.TwainErrorCode);
                Logger.Default.Error(string.Format("GetBoolCapability Error.TwainErrorCode:{0}", result.TwainErrorCode.ToString()));
                Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
                throw twainException;
            }

            Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
            return result.BoolValue;
        }

        /// <summary>
        /// Get UInt16 capability.
        /// </summary>
        /// <param name="capability">
        /// The capability.
        /// </param>
        /// <param name="applicationId">
        /// The application identifier.
        /// </param>
        /// <param name="sourceId">
        /// The source identifie.
        /// </param>
        /// <param name="isCurrent">
        /// Is current value.
        /// </param>
        /// <param name="checkSupport">
        /// Determines whether to check syppost.
        /// </param>
        /// <returns></returns>
        /// <exception cref="TwainException">
        /// When operation failed.
        /// </exception>
        public static ushort GetUInt16Capability(Capabilities capability, Identity applicationId, Identity sourceId, bool isCurrent, bool checkSupport = false)
        {
            Logger.Default.Debug(string.Format("Capability.cs Start:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
            Capability cap = new Capability(capability, TwainType.UInt16, applicationId, sourceId);
            // GetBasicValue is called with the caller's checkSupport, so it reports
            // CapabilityUnsupported as an error only when checkSupport is set. Otherwise it returns
            // the read-back value instead of an error code.
            BasicCapabilityResult result = cap.GetBasicValue(isCurrent, checkSupport);
            if (result.TwainErrorCode != TwainErrorCode.Success &&
                (checkSupport || result.TwainErrorCode != TwainErrorCode.CapabilityUnsupported))
            {
                TwainException twainException = new TwainException(ErrorCode.Error, DetailErrorCode.GetCapError, result.TwainErrorCode);
                Logger.Default.Error(string.Format("GetUInt16Capability Error.TwainErrorCode:{0}", result.TwainErrorCode.ToString()));
                Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
                throw twainException;
            }

            Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
            // In an unchecked context the cast keeps only the low 16 bits, so 70000 becomes 4464
            // and -1 becomes 65535.
            return (ushort)result.Int32Value;
        }


        /// <summary>
        /// Get Int32 capability.
        /// </summary>
        /// <param name="capability">
        /// The capability.
        /// </param>
        /// <param name="applicationId">
        /// The application identifier.
        /// </param>
        /// <param name="sourceId">
        /// The source identifie.
        /// </param>
        /// <param name="isCurrent">
        /// Is current value.
        /// </param>
        /// <param name="checkSupport">
        /// Determines whether to check syppost.
        /// </param>
        /// <returns></returns>
        /// <exception cref="TwainException">
        /// When operation failed.
        /// </exception>
        public static Int32 GetInt32Capability(Capabilities capability, Identity applicationId, Identity sourceId, bool isCurrent, bool checkSupport = false)
        {
            Logger.Default.Debug(string.Format("Capability.cs Start:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
            Capability cap = new Capability(capability, TwainType.Int32, applicationId, sourceId);
            BasicCapabilityResult result = cap.GetBasicValue(isCurrent, checkSupport);
            if (result.TwainErrorCode != TwainErrorCode.Success &&
                (checkSupport || result.TwainErrorCode != TwainErrorCode.CapabilityUnsupported))
            {
                TwainException twainException = new TwainException(ErrorCode.Error, DetailErrorCode.GetCapError, result.TwainErrorCode);
                Logger.Default.Error(string.Format("GetInt32Capability Error.TwainErrorCode:{0}", result.TwainErrorCode.ToString()));
                Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
                throw twainException;
            }

            Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
            return result.Int32Value;
        }

        /// <summary>
        /// Get the basic value.
        /// </summary>
        /// <param name="isCurrent">
        /// Determines whether to get current value.
        /// </param>
        /// <param name="checkSupport">
        /// check driver spport capability.
        /// </param>
        /// <returns>
        /// The basic value.
        /// </returns>
        public BasicCapabilityResult GetBasicValue(bool isCurrent, bool checkSupport = false)
        {
            Logger.Default.Debug(string.Format("Capability.cs Start:{0}", System.Reflection.MethodBase.GetCurrentMethod()));

            // The 0 only seeds the container for the get request. The value returned comes from
            // ReadBackValue.
            CapabilityOneValue capabilityOneValue = new CapabilityOneValue(this.m_twainType, 0);
            TwainCapability twainCapability = TwainCapability.From(this.m_capability, capabilityOneValue);
            TwainErrorCode errorCode = TwainNative.GetTwainNative().DsCapabilityExp(
                this.m_applicationId,
                this.m_sourceId,
                DataGroup.Control,
                DataArgumentType.Capability,
                isCurrent ? Message.GetCurrent : Message.Get,
                twainCapability);

            // With checkSupport false, CapabilityUnsupported falls through to the success path.
            // The caller then gets whatever the container holds after ReadBackValue, and no error
            // code.
            if (errorCode != TwainErrorCode.Success && (checkSupport || errorCode != TwainErrorCode.CapabilityUnsupported))
            {
                Logger.Default.Error(string.Format("GetBasicValue Error.ErrorCode:{0}", errorCode.ToString()));
                Logger.Default.Debug(string.Format("Capability.cs End:{0}",System.Reflection.MethodBase.GetCurrentMethod()));

                // On a failed read only the error code is set; nothing is read back.
                return new BasicCapabilityResult() { TwainErrorCode = errorCode };
            }

            // This must run after the driver call and before capabilityOneValue.Value is read,
            // because the returned value is taken from that container.
            twainCapability.ReadBackValue(true);

            Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
            return new BasicCapabilityResult() { RawBasicValue = capabilityOneValue.Value };
        }


        /// <summary>
        /// Get the handle value.
        /// </summary>
        /// <param name="checkSupport">
        /// check driver spport capability.
        /// </param>
        /// <returns>
        /// The basic value.
        /// </returns>
        public BasicHandleCapabilityResult GetHandleValue(bool checkSupport = false)
        {
            Logger.Default.Debug(string.Format("Capability.cs Start:{0}", System.Reflection.MethodBase.GetCurrentMethod()));

            ContainerType containType = ContainerType.One;
            // TwainType.UInt8 shares the value 3 with TwainType.Array, and UInt16 shares 4 with
            // Enumeration, so an instance built with Array or Enumeration also lands in these
            // cases. Every other type asks for a one-value container.
            switch (this.m_twainType)
            {
                case TwainType.UInt8:
                    containType = ContainerType.Array;
                    break;
                case TwainType.UInt16:
                    containType = ContainerType.Enum;
                    break;
                default:
                    break;
            }

            // DSにTwain値の取得を要求する。
            TwainCapability twainCapability = new TwainCapability(this.m_capability, containType, IntPtr.Zero);
            // Message.Get is always used here, so the handle form cannot ask for the current value
            // alone. IntPtr.Zero is passed so that the driver supplies the container.
            TwainErrorCode errorCode = TwainNative.GetTwainNative().DsCapabilityExp(
                this.m_applicationId,
                this.m_sourceId,
                DataGroup.Control,
                DataArgumentType.Capability,
                Message.Get,
                twainCapability);

            if (errorCode != TwainErrorCode.Success && (checkSupport || errorCode != TwainErrorCode.CapabilityUnsupported))
            {
                Logger.Default.Error(string.Format("GetHandleValue Error.ErrorCode:{0}", errorCode.ToString()));
                Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));

                return new BasicHandleCapabilityResult() { TwainErrorCode = errorCode };
            }

            Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
            // There is no ReadBackValue here. The caller gets the TwainCapability itself with the
            // driver-supplied container, also when the capability was unsupported and checkSupport
            // was false.
            return new BasicHandleCapabilityResult() { HandleTwainCapability = twainCapability };
        }

        /// <summary>
        /// Get the object value.
        /// </summary>
        /// <param name="objectValue">
        /// The object value.
        /// </param>
        /// <param name="isCurrent">
        /// Determines whether to get current value.
        /// </param>
        /// <param name="checkSupport">
        /// Determines whether to check syppost.
        /// </param>
        /// <returns>
        /// The error code.
        /// </returns>
        public BasicObjectCapabilityResult GetObjectValue(object objectValue, bool isCurrent, bool checkSupport = false)
        {
            Logger.Default.Debug(string.Format("Capability.cs Start:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
            TwainCapability twainCapability = TwainCapability.From(this.m_capability, objectValue);
            TwainErrorCode errorCode = TwainNative.GetTwainNative().DsCapabilityExp(
                this.m_applicationId,
                this.m_sourceId,
                DataGroup.Control,
                DataArgumentType.Capability,
                isCurrent ? Message.GetCurrent : Message.Get,
                twainCapability);

            if (errorCode != TwainErrorCode.Success && (checkSupport || errorCode != TwainErrorCode.CapabilityUnsupported))
            {
                Logger.Default.Error(string.Format("GetObjectValue Error.TwainErrorCode:{0}", errorCode.ToString()));
                Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));

                return new BasicObjectCapabilityResult() { TwainErrorCode = errorCode };
            }

            twainCapability.ReadBackValue(true);

            Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
            // The object passed in is the one returned, so the read value reaches the caller only
            // through it.
            return new BasicObjectCapabilityResult() { ObjectValue = objectValue };
        }

        /// <summary>
        /// Set the handle value.
        /// </summary>
        /// <param name="handle">
        /// The handle value.
        /// </param>
        /// <param name="checkSupport">
        /// Determines whether to check syppost.
        /// </param>
        /// <returns>
        /// The error code.
        /// </returns>
        public BasicHandleCapabilityResult SeHandleValue(IntPtr handle, bool checkSupport = false)
        {
            Logger.Default.Debug(string.Format("Capability.cs Start:{0}", System.Reflection.MethodBase.GetCurrentMethod()));

            ContainerType containType = ContainerType.One;
            // Same type-to-container mapping as in GetHandleValue; the two switches must stay in
            // step.
            switch (this.m_twainType)
            {
                case TwainType.UInt8:
                    containType = ContainerType.Array;
                    break;
                case TwainType.UInt16:
                    containType = ContainerType.Enum;
                    break;
                default:
                    break;
            }

            // DSにTwainを設定する
            TwainCapability twainCapability = new TwainCapability(this.m_capability, containType, handle);
            TwainErrorCode errorCode = TwainNative.GetTwainNative().DsCapabilityExp(
                this.m_applicationId,
                this.m_sourceId,
                DataGroup.Control,
                DataArgumentType.Capability,
                Message.Set,
                twainCapability);

            if (errorCode != TwainErrorCode.Success && (checkSupport || errorCode != TwainErrorCode.CapabilityUnsupported))
            {
                Logger.Default.Error(string.Format("SeHandleValue Error.TwainErrorCode:{0}", errorCode.ToString()));
                Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));

                return new BasicHandleCapabilityResult() { TwainErrorCode = errorCode };
            }

            Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
            // The success result sets TwainErrorCode explicitly and carries the TwainCapability
            // built over the caller's handle.
            return new BasicHandleCapabilityResult() { HandleTwainCapability = twainCapability, TwainErrorCode = TwainErrorCode.Success };
        }

        /// <summary>
        /// Set the object value.
        /// </summary>
        /// <param name="objectValue">
        /// The err of object.
        /// </param>
        /// <param name="checkSupport">
        /// Determines whether to check syppost.
        /// </param>
        /// <returns>
        /// The error code.
        /// </returns>
        public BasicObjectCapabilityResult SetObjectValue(object objectValue, bool checkSupport = false)
        {
            Logger.Default.Debug(string.Format("Capability.cs Start:{0}", System.Reflection.MethodBase.GetCurrentMethod()));

            // DSにTwainを設定する
            TwainCapability twainCapability = TwainCapability.From(this.m_capability, objectValue);
            TwainErrorCode errorCode = TwainNative.GetTwainNative().DsCapabilityExp(
                this.m_applicationId,
                this.m_sourceId,
                DataGroup.Control,
                DataArgumentType.Capability,
                Message.Set,
                twainCapability);

            if (errorCode != TwainErrorCode.Success && (checkSupport || errorCode != TwainErrorCode.CapabilityUnsupported))
            {
                Logger.Default.Error(string.Format("SetObjectValue Error.TwainErrorCode:{0}", errorCode.ToString()));
                Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));

                return new BasicObjectCapabilityResult() { TwainErrorCode = errorCode };
            }

            Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
            return new BasicObjectCapabilityResult() { TwainErrorCode = TwainErrorCode.Success };
        }

        /// <summary>
        /// Set Int16 capability.
        /// </summary>
        /// <param name="capability">
        /// The capability.
        /// </param>
        /// <param name="value">
        /// Value of the capability.
        /// </param>
        /// <param name="applicationId">
        /// The application identifier.
        /// </param>
        /// <param name="sourceId">
        /// The source identifie.
        /// </param>
        /// <param name="checkSupport">
        /// Determines whether to check syppost.
        /// </param>
        /// <exception cref="TwainException">
        /// When operation failed.
        /// </exception>
        public static void SetCapability(Capabilities capability, Int16 value, Identity applicationId, Identity sourceId, bool checkSupport = false)
        {
            Logger.Default.Debug(string.Format("Capability.cs Start:{0}", System.Reflection.MethodBase.GetCurrentMethod()));

            // The Int16 value is widened to int and written as TwainType.Int16 through
            // SetBasicCapability.
            Capability.SetBasicCapability(capability, value, TwainType.Int16, applicationId, sourceId, checkSupport);

            Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
        }


        /// <summary>
        /// Set Boolean capability.
        /// </summary>
        /// <param name="capability">
        /// The capability.
        /// </param>
        /// <param name="value">
        /// Value of the capability.
        /// </param>
        /// <param name="applicationId">
        /// The application identifier.
        /// </param>
        /// <param name="sourceId">
        /// The source identifie.
        /// </param>       
        /// <param name="checkSupport">
        /// Determines whether to check syppost.
        /// </param>
        /// <exception cref="TwainException">
        /// When operation failed.
        /// </exception>
        public static void SetCapability(Capabilities capability, bool value, Identity applicationId, Identity sourceId, bool checkSupport = false)
        {
            Logger.Default.Debug(string.Format("Capability.cs Start:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
            Capability cap = new Capability(capability, TwainType.Bool, applicationId, sourceId);
            cap.SetValue(value, checkSupport);

            Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set capability.
        /// </summary>
        /// <param name="capability">
        /// The capability.
        /// </param>
        /// <param name="rawValue">
        /// Value of the capability.
        /// </param>
        /// <param name="twainType">
        /// The input twain pixel type.
        /// </param>
        /// <param name="applicationId">
        /// The application identifier.
        /// </param>
        /// <param name="sourceId">
        /// The source identifie.
        /// </param>    
        /// <param name="checkSupport">
        /// Determines whether to check syppost.
        /// </param>
        /// <exception cref="TwainException">
        /// When operation failed.
        /// </exception>
        public static void SetBasicCapability(Capabilities capability, int rawValue, TwainType twainType, Identity applicationId, Identity sourceId, bool checkSupport = false)
        {
            Logger.Default.Debug(string.Format("Capability.cs Start:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
            Capability cap = new Capability(capability, twainType, applicationId, sourceId);
            // Throws TwainException with SetCapError on failure. The instance serves this one call
            // only.
            cap.SetValue(rawValue, checkSupport);

            Logger.Default.Debug(string.Format("Capability.cs End:{0}", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set the Basic value.
        /// </summary>
        /// <param name="value">
        /// The value to set.
        /// </param>
        /// <param name="checkSupport">
        /// Determines whether to check syppost.
        /// </param>
        /// <exception cref="TwainException">
        /// When operation failed.
        /// </exception>
        protected void SetValue<T>(T value, bool checkSupport)
        {
            // valueのBoxingコストがあるが、汎用性のためとして、この使用方法とする。
            int setValue = System.Convert.ToInt32(value);
            // setValue comes from Convert.ToInt32, which maps true to 1 and false to 0 and widens
            // Int16. A value outside the Int32 range throws OverflowException there, before the
            // driver is called.
            CapabilityOneValue capabilityOneValue = new CapabilityOneValue(this.m_twainType, setValue);
            TwainCapability twainCapability = TwainCapability.From(this.m_capability, capabilityOneValue);
            TwainErrorCode errorCode = TwainNative.GetTwainNative().DsCapabilityExp(
                this.m_applicationId,
                this.m_sourceId,
                DataGroup.Control,
                DataArgumentType.Capability,
                Message.Set,
                twainCapability);

            // A failed set is ignored outright when the source's product name contains
            // "AlnoRix IP Import" and the capability is CameraEnabled, whatever checkSupport
            // says. The name test is a culture-sensitive, case-sensitive IndexOf and runs only
            // after a failure.
            if (errorCode != TwainErrorCode.Success && 
                !(this.m_sourceId.ProductName.IndexOf("AlnoRix IP Import") >= 0 && this.m_capability == Capabilities.CameraEnabled))
            {
                // Otherwise CapabilityUnsupported is tolerated unless checkSupport is set, and any
                // other failure throws SetCapError with the driver code. Unlike the get and handle
                // methods, this one throws instead of returning a result, and it logs nothing.
                if (checkSupport || errorCode != TwainErrorCode.CapabilityUnsupported)
                {
                    throw new TwainException(ErrorCode.Error, DetailErrorCode.SetCapError, errorCode);
                }
            }
        }

        #endregion
    }
}
