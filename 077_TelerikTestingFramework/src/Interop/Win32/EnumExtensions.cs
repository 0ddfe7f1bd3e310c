/*
 * Extension helpers that read and build Win32 status values (HRESULT, NTSTATUS, PDH_STATUS, Win32
 * error codes), language and locale identifiers, and window message ranges, by masking and
 * shifting their bits. The TryThrow methods turn those status values into exceptions, with
 * COMException and Win32Exception below adding the decoded code to the message. Registered window
 * message names are looked up through USER32 and cached in a static dictionary that is shared
 * across threads under a lock.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Diagnostics;
    using global::System.Globalization;

    using global::Telerik.TestingFramework.Extensions;

    /// <summary>
    /// The debugger steps over these helpers instead of entering them.
    /// </summary>
    [DebuggerStepThrough]
    public static class EnumExtensions
    {
        /// <summary>
        /// Bit 31 is the severity bit: after the unsigned cast, a right shift by 31 leaves only
        /// that bit, so 0x80070005 gives 1 (failed) and 0x00000001 gives 0.
        /// </summary>
        public static Boolean FAILED(this HRESULT result)
        {
            return (unchecked((UInt32)result) >> 31) == 1;
        }

        /// <summary>
        /// Maps an ESE column type to the CLR type that holds its values; Currency and LongLong
        /// both map to Int64, and any unlisted type gives null, so callers must check for it.
        /// </summary>
        public static Type GetManagedType(this JET_COLTYP columnType)
        {
            switch (columnType)
            {
                case JET_COLTYP.JET_coltypBit:
                    return typeof(Boolean);

                case JET_COLTYP.JET_coltypUnsignedByte:
                    return typeof(Byte);

                case JET_COLTYP.JET_coltypShort:
                    return typeof(Int16);

                case JET_COLTYP.JET_coltypLong:
                    return typeof(Int32);

                case JET_COLTYP.JET_coltypCurrency:
                    return typeof(Int64);

                case JET_COLTYP.JET_coltypIEEESingle:
                    return typeof(Single);

                case JET_COLTYP.JET_coltypIEEEDouble:
                    return typeof(Double);

                case JET_COLTYP.JET_coltypBinary:
                case JET_COLTYP.JET_coltypLongBinary:
                    return typeof(Byte[]);

                case JET_COLTYP.JET_coltypText:
                case JET_COLTYP.JET_coltypLongText:
                    return typeof(String);

                case JET_COLTYP.JET_coltypUnsignedLong:
                    return typeof(UInt32);

                case JET_COLTYP.JET_coltypLongLong:
                    return typeof(Int64);

                case JET_COLTYP.JET_coltypGUID:
                    return typeof(Guid);

                case JET_COLTYP.JET_coltypUnsignedShort:
                    return typeof(UInt16);
            }

            return null;
        }

        /// <summary>
        /// Returns the cached name when there is one; otherwise it asks
        /// USER32.GetClipboardFormatName for the name of the id.
        /// </summary>
        public static String GetRegisteredMessageName(this WindowMessageId eMessageId)
        {
            var strMessageName = default(String);

            // The lock serializes every read and write of the shared cache, so concurrent callers
            // cannot corrupt the dictionary.
            lock (s_registeredMessageNames)
            {
                if (!s_registeredMessageNames.TryGetValue(eMessageId, out strMessageName))
                {
                    strMessageName = USER32.GetClipboardFormatName((UInt32)eMessageId, 0x0100);
                    // A null result is not cached, so the next call for the same id asks USER32
                    // again.
                    if (strMessageName != null)
                    {
                        // Interning makes repeated lookups of one name return the same string
                        // instance.
                        strMessageName = String.Intern(strMessageName);
                        s_registeredMessageNames.Add(eMessageId, strMessageName);
                    }
                }
            }

            return strMessageName;
        }

        /// <summary>
        /// Keeps the low 16 bits: 0x80070005 gives 0x0005.
        /// </summary>
        public static UInt16 HRESULT_CODE(this HRESULT result)
        {
            return unchecked((UInt16)((UInt32)result & 0xFFFF));
        }

        /// <summary>
        /// Bits 16 to 28 hold the facility: 0x80070005 shifted right by 16 is 0x8007, and masking
        /// with 0x1FFF leaves 7.
        /// </summary>
        public static HResultFacility HRESULT_FACILITY(this HRESULT result)
        {
            return (HResultFacility)(((UInt32)result >> 16) & 0x1FFF);
        }

        /// <summary>
        /// A negative JET error sets the severity bit, and only its low 16 bits are kept as the
        /// code, so -1 becomes code 0xFFFF.
        /// </summary>
        public static HRESULT HRESULT_FROM_JET_ERR(this JET_ERR error)
        {
            return MAKE_HRESULT(unchecked((Int32)error < 0), HResultFacility.FACILITY_JET_ERR, unchecked((UInt16)(Int32)error));
        }

        /// <summary>
        /// Sets bit 28 of the status and keeps all its other bits as they are.
        /// </summary>
        public static HRESULT HRESULT_FROM_NT(this NTSTATUS x)
        {
            return unchecked((HRESULT)((UInt32)x | 0x10000000));
        }

        /// <summary>
        /// Only ERROR_SUCCESS leaves the severity bit clear; any other code is marked as an error,
        /// and its low 16 bits become the code under the Win32 facility.
        /// </summary>
        public static HRESULT HRESULT_FROM_WIN32(this Win32ErrorCode x)
        {
            return MAKE_HRESULT(x != Win32ErrorCode.ERROR_SUCCESS, HResultFacility.FACILITY_WIN32, unchecked((UInt16)x));
        }

        public static Boolean IsKeyboardMessage(this WindowMessageId eMessageId)
        {
            return ((UInt32)Constants.WM_KEYFIRST <= (UInt32)eMessageId && (UInt32)eMessageId <= (UInt32)Constants.WM_KEYLAST);
        }

        public static Boolean IsMouseMessage(this WindowMessageId eMessageId)
        {
            return ((UInt32)Constants.WM_MOUSEFIRST <= (UInt32)eMessageId && (UInt32)eMessageId <= (UInt32)Constants.WM_MOUSELAST);
        }

        public static Boolean IsUserMessage(this WindowMessageId eMessageId)
        {
            // Covers WM_USER through 0x7FFF; the range that follows, 0x8000 to 0xBFFF, is tested
            // by IsAppMessage.
            return ((UInt32)WindowMessageId.WM_USER <= (UInt32)eMessageId && (UInt32)eMessageId <= 0x7FFF);
        }

        public static Boolean IsAppMessage(this WindowMessageId eMessageId)
        {
            return (0x8000 <= (UInt32)eMessageId && (UInt32)eMessageId <= 0xBFFF);
        }

        /// <summary>
        /// The top two bits of an NTSTATUS give its severity: 00 success, 01 informational, 10
        /// warning, 11 error. This test matches 01.
        /// </summary>
        public static Boolean IsInformationType(this NTSTATUS status)
        {
            var dwStatus = unchecked((UInt32)status);
            return (0x40000000 <= dwStatus && dwStatus <= 0x7FFFFFFF);
        }

        public static Boolean IsRegisteredMessage(this WindowMessageId eMessageId)
        {
            return ((UInt32)Constants.RegisteredMessageIds.First <= (UInt32)eMessageId && (UInt32)eMessageId <= (UInt32)Constants.RegisteredMessageIds.Last);
        }

        /// <summary>
        /// Both the success range and the informational range count here, so any status below
        /// 0x80000000 is a success.
        /// </summary>
        public static Boolean IsSuccessType(this NTSTATUS status)
        {
            var dwStatus = unchecked((UInt32)status);
            return ((0x00000000 <= dwStatus && dwStatus <= 0x3FFFFFFF) || (0x40000000 <= dwStatus && dwStatus <= 0x7FFFFFFF));
        }

        public static Boolean IsWarningType(this NTSTATUS status)
        {
            var dwStatus = unchecked((UInt32)status);
            return (0x80000000 <= dwStatus && dwStatus <= 0xBFFFFFFF);
        }

        public static Boolean IsErrorType(this NTSTATUS status)
        {
            var dwStatus = unchecked((UInt32)status);
            return (0xC0000000 <= dwStatus && dwStatus <= 0xFFFFFFFF);
        }

        /// <summary>
        /// Each severity test compares the bits selected by ErrorMask with the mask for that level;
        /// zero there means success.
        /// </summary>
        public static Boolean IsSuccessSeverity(this PDH_STATUS status)
        {
            return ((status & PDH_STATUS.ErrorMask) == 0);
        }

        public static Boolean IsInformationalSeverity(this PDH_STATUS status)
        {
            return ((status & PDH_STATUS.ErrorMask) == PDH_STATUS.InformationalMask);
        }

        public static Boolean IsWarningSeverity(this PDH_STATUS status)
        {
            return ((status & PDH_STATUS.ErrorMask) == PDH_STATUS.WarningMask);
        }

        public static Boolean IsErrorSeverity(this PDH_STATUS status)
        {
            return ((status & PDH_STATUS.ErrorMask) == PDH_STATUS.ErrorMask);
        }

        /// <summary>
        /// Builds the value as code in the low 16 bits, facility from bit 16, and bit 31 for
        /// errors; the severity bit is OR'd in after the shift so a large facility cannot clear it.
        /// </summary>
        public static HRESULT MAKE_HRESULT(Boolean bIsError, HResultFacility fac, UInt16 code)
        {
            UInt32 result = code;
            result |= (UInt32)fac << 16;
            if (bIsError)
            {
                result |= 0x80000000;
            }

            return (HRESULT)result;
        }

        public static LANGID MAKELANGID(PrimaryLanguageId usPrimaryLanguage, SubLanguageId usSubLanguage)
        {
            // The sublanguage goes in bits 10 and up, above the primary language: primary 0x09 and
            // sublanguage 0x01 give (1 << 10) | 9 = 0x0409.
            return unchecked((LANGID)(((Byte)usSubLanguage << 10) | (Byte)usPrimaryLanguage));
        }

        public static LCID MAKELCID(LANGID languageId, SortLanguageId wSortID)
        {
            // The sort id goes in bits 16 and up, with the 16-bit LANGID in the low half.
            return (LCID)(((Byte)wSortID << 16) | (UInt16)languageId);
        }

        public static PrimaryLanguageId PRIMARYLANGID(this LANGID languageId)
        {
            // The reverse of MAKELANGID: 0x0409 & 0x03FF gives primary 9.
            return (PrimaryLanguageId)((UInt16)languageId & 0x03FF);
        }

        public static SubLanguageId SUBLANGID(this LANGID languageId)
        {
            // 0x0409 >> 10 gives sublanguage 1.
            return (SubLanguageId)((UInt16)languageId >> 10);
        }

        public static Boolean SUCCEEDED(this HRESULT result)
        {
            // The signed shift spreads bit 31 across all bits, so a failure gives -1 and a success
            // gives 0.
            return (unchecked((Int32)(UInt32)result) >> 31) == 0;
        }

        public static COMException ToCOMException(this HRESULT hResult, String strMessage = "")
        {
            return new COMException(strMessage, hResult);
        }

        /// <summary>
        /// Returns null unless the status is in the error range, so the caller decides whether to
        /// throw.
        /// </summary>
        public static Exception ToNtException(this NTSTATUS status)
        {
            if (!IsErrorType(status))
            {
                return null;
            }

            return new Exception(string.Format("NTSTATUS = {0}", status));
        }

        public static void TryThrowCOMException(this HRESULT hResult, String strMessage = "")
        {
            if (hResult.FAILED())
            {
                throw new COMException(strMessage, hResult);
            }
        }

        /// <summary>
        /// Error-severity statuses throw with the enum's text. Other nonzero values that the
        /// PDH_STATUS enum does not define are passed on as Win32 error codes, and defined
        /// non-error statuses return without throwing.
        /// </summary>
        public static void TryThrowPdhException(this PDH_STATUS status, String strMessage = "", params Object[] args)
        {
            if (status != 0)
            {
                if (status.IsErrorSeverity())
                {
                    throw new Exception(status.ToString());
                }

                if (!Enum.IsDefined(typeof(PDH_STATUS), status))
                {
                    TryThrowWin32Exception((Win32ErrorCode)status, strMessage, args);
                }
            }
        }

        public static void TryThrowNtException(this NTSTATUS status, String strMessage = "", params Object[] args)
        {
            if (status.IsErrorType())
            {
                var exception = status.ToNtException();
                if (exception != null)
                {
                    throw exception;
                }
            }
        }

        /// <summary>
        /// The message is formatted with args through FormatWith before being passed to the
        /// exception.
        /// </summary>
        public static void TryThrowWin32Exception(this Win32ErrorCode errorCode, String strMessage = "", params Object[] args)
        {
            if (errorCode != Win32ErrorCode.ERROR_SUCCESS)
            {
                throw new Win32Exception(errorCode, strMessage.FormatWith(args));
            }
        }

        /// <summary>
        /// Maps registered message ids to interned names; it is guarded by the lock in
        /// GetRegisteredMessageName.
        /// </summary>
        private static Dictionary<WindowMessageId, String> s_registeredMessageNames = new Dictionary<WindowMessageId, String>();
    }

    [DebuggerStepThrough]
    public class COMException : System.Runtime.InteropServices.COMException
    {
        public COMException(String message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// The HRESULT is reinterpreted as a signed Int32 without an overflow check, because the
        /// base class stores ErrorCode as Int32.
        /// </summary>
        public COMException(String message, HRESULT errorCode) : base(message, unchecked((Int32)(UInt32)errorCode))
        {
        }

        public HRESULT HRESULT
        {
            get
            {
                // Reinterprets the stored Int32 bits as an HRESULT again, so 0x80070005 comes back
                // unchanged.
                return (HRESULT)unchecked((UInt32)this.ErrorCode);
            }
        }

        public override String Message
        {
            get
            {
                return string.Format("{0} (0x{1:8x}) : {2}", (HRESULT)unchecked((UInt32)this.ErrorCode), this.ErrorCode, base.Message);
            }
        }
    }

    [DebuggerStepThrough]
    public class Win32Exception : System.ComponentModel.Win32Exception
    {
        public Win32Exception()
        {
        }

        public Win32Exception(Win32ErrorCode error, String message = null) : base(unchecked((Int32)error), message)
        {
        }

        public Win32Exception(String message) : base(message)
        {
        }

        public Win32Exception(String message, Exception innerException) : base(message, innerException)
        {
        }

        public Win32ErrorCode Win32ErrorCode
        {
            get
            {
                return (Win32ErrorCode)this.NativeErrorCode;
            }
        }

        public override String Message
        {
            get
            {
                // Puts the Win32ErrorCode name and its numeric value before the base message text.
                return string.Format("{0} ({1}) : {2}", (Win32ErrorCode)this.NativeErrorCode, (Int32)this.NativeErrorCode, base.Message);
            }
        }
    }
}
