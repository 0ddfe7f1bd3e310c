using System;
using Telerik.Windows.Base;
using Xunit;

namespace Telerik.Windows.Documents.Tests
{
    public class RadDependencyPropertyTests
    {
        [Theory]
        [InlineData(typeof(int), 0)]
        [InlineData(typeof(string), null)]
        public void PropertyRegisteredWithoutMetadataReadsItsTypesDefault(Type propertyType, object expected)
        {
            var property = RadDependencyProperty.Register(propertyType.Name, propertyType, typeof(Owner));

            Assert.Equal(expected, new Owner().GetValue(property));
        }

        private class Owner : RadDependencyObject
        {
        }
    }
}
