using System.Runtime.InteropServices;
using Telerik.TestingFramework.Interop;
using Xunit;

namespace Telerik.TestingFramework.Tests
{
    public class UniversalConverterTests
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct Pair
        {
            public int A;
            public short B;
        }

        [Fact]
        public void ValuesRoundTripThroughStringsAndBytes()
        {
            Assert.Equal("002A", UniversalConverter.ToString(42, "X4"));
            int parsed;
            Assert.True(UniversalConverter.TryParse("-17", out parsed));
            Assert.Equal(-17, parsed);

            byte[] bytes = new[] { 1, 2, 3 }.GetArrayBytes();
            Assert.Equal(12, bytes.Length);
            Assert.Equal(new[] { 2, 3 }, bytes.ArrayFromBytes<int>(4));

            Assert.Equal("héllo", "héllo".GetBytes().FromBytes<string>());
        }

        [Fact]
        public void UnregisteredStructsAreMarshaledAtTheGivenOffset()
        {
            var pair = new Pair { A = 0x01020304, B = -2 };
            byte[] bytes = pair.GetBytes();
            byte[] shifted = new byte[3 + bytes.Length];
            bytes.CopyTo(shifted, 3);

            Pair read = shifted.FromBytes<Pair>((Telerik.TestingFramework.Interop.Win32.UINT_PTR)3);
            Assert.Equal(pair.A, read.A);
            Assert.Equal(pair.B, read.B);
        }

        [Fact]
        public void BoxedValuesAndEnumsUseTheirUnderlyingConverter()
        {
            Assert.Equal(new byte[] { 4, 0, 0, 0 }, UniversalConverter.GetBytesFromBoxedType(System.DayOfWeek.Thursday));
            Assert.Null(UniversalConverter.GetBytesFromBoxedType(null));
            Assert.Equal(7L, UniversalConverter.GetBoxedTypeFromBytes(typeof(long), 7L.GetBytes()));
            Assert.Same(UniversalConverter.EmptyByteArray, new int[0].GetArrayBytes());
        }
    }
}
