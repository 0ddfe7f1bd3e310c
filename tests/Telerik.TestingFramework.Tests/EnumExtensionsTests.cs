using System;
using Telerik.TestingFramework.Interop.Win32;
using Xunit;

namespace Telerik.TestingFramework.Tests
{
    /// <summary>The status-code rules that the native declarations' error handling rests on.</summary>
    public class EnumExtensionsTests
    {
        [Theory]
        [InlineData(0x00000001u, false)]
        [InlineData(0x80004005u, true)]
        public void SeverityBitDecidesFailure(uint code, bool failed)
        {
            var hr = (HRESULT)code;
            Assert.Equal(failed, hr.FAILED());
            Assert.Equal(!failed, hr.SUCCEEDED());
        }

        [Fact]
        public void HresultsAreBuiltFromWin32NtAndJetCodes()
        {
            HRESULT hr = Win32ErrorCode.ERROR_ACCESS_DENIED.HRESULT_FROM_WIN32();
            Assert.Equal(HRESULT.E_ACCESSDENIED, hr);
            Assert.Equal(HResultFacility.FACILITY_WIN32, hr.HRESULT_FACILITY());
            Assert.Equal(5, hr.HRESULT_CODE());
            Assert.True(Win32ErrorCode.ERROR_SUCCESS.HRESULT_FROM_WIN32().SUCCEEDED());
            Assert.Equal((HRESULT)0xD0000022u, NTSTATUS.STATUS_ACCESS_DENIED.HRESULT_FROM_NT());
            Assert.True(((JET_ERR)(-1)).HRESULT_FROM_JET_ERR().FAILED());
        }

        [Fact]
        public void LanguageIdsPackAndUnpack()
        {
            LANGID langId = EnumExtensions.MAKELANGID(PrimaryLanguageId.LANG_ENGLISH, SubLanguageId.SUBLANG_DEFAULT);
            Assert.Equal((LANGID)0x0409, langId);
            Assert.Equal(PrimaryLanguageId.LANG_ENGLISH, langId.PRIMARYLANGID());
            Assert.Equal(SubLanguageId.SUBLANG_DEFAULT, langId.SUBLANGID());
            Assert.Equal((LCID)0x0409, EnumExtensions.MAKELCID(langId, 0));
        }

        [Theory]
        [InlineData(0x00000000u, "success")]
        [InlineData(0x40000001u, "success")]
        [InlineData(0x80000005u, "warning")]
        [InlineData(0xC0000022u, "error")]
        public void NtStatusSeverity(uint code, string kind)
        {
            var status = (NTSTATUS)code;
            Assert.Equal(kind == "success", status.IsSuccessType());
            Assert.Equal(kind == "warning", status.IsWarningType());
            Assert.Equal(kind == "error", status.IsErrorType());
            Assert.Equal(kind == "error", status.ToNtException() != null);
        }

        [Fact]
        public void ErrorCodesThrowOnlyWhenTheyAreErrors()
        {
            Win32ErrorCode.ERROR_SUCCESS.TryThrowWin32Exception();
            var win32 = Assert.Throws<Telerik.TestingFramework.Interop.Win32.Win32Exception>(() => Win32ErrorCode.ERROR_FILE_NOT_FOUND.TryThrowWin32Exception("opening {0}", "x.txt"));
            Assert.Equal(Win32ErrorCode.ERROR_FILE_NOT_FOUND, win32.Win32ErrorCode);

            HRESULT.S_FALSE.TryThrowCOMException();
            var com = Assert.Throws<Telerik.TestingFramework.Interop.Win32.COMException>(() => HRESULT.E_FAIL.TryThrowCOMException("call"));
            Assert.Equal(HRESULT.E_FAIL, com.HRESULT);

            NTSTATUS.STATUS_BUFFER_OVERFLOW.TryThrowNtException();
            Assert.Throws<Exception>(() => NTSTATUS.STATUS_ACCESS_DENIED.TryThrowNtException());
        }

        [Fact]
        public void PdhStatusesThrowByTheirSeverity()
        {
            PDH_STATUS.ERROR_SUCCESS.TryThrowPdhException();
            PDH_STATUS.PDH_MORE_DATA.TryThrowPdhException();
            Assert.Throws<Exception>(() => PDH_STATUS.PDH_CSTATUS_NO_OBJECT.TryThrowPdhException());
            // A warning code that PDH does not define is taken for a Win32 error code.
            Assert.Throws<Telerik.TestingFramework.Interop.Win32.Win32Exception>(() => ((PDH_STATUS)0x800007FFu).TryThrowPdhException());
        }

        [Theory]
        [InlineData(0x0100u, true, false)]
        [InlineData(0x0108u, true, false)]
        [InlineData(0x0200u, false, true)]
        [InlineData(0x020Eu, false, true)]
        [InlineData(0x0400u, false, false)]
        public void MessageRanges(uint id, bool keyboard, bool mouse)
        {
            var message = (WindowMessageId)id;
            Assert.Equal(keyboard, message.IsKeyboardMessage());
            Assert.Equal(mouse, message.IsMouseMessage());
            Assert.Equal(id >= 0x0400, message.IsUserMessage());
        }
    }
}
