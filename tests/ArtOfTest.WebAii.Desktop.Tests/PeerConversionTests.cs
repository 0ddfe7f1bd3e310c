using ArtOfTest.WebAii.Silverlight;
using Xunit;

namespace ArtOfTest.WebAii.Desktop.Tests
{
    /// <summary>
    /// A XAML peer made from its real object and back, where the peer's enum is its own type of the real one's.
    /// </summary>
    public class PeerConversionTests
    {
        [Fact]
        public void A_peers_enum_is_read_from_and_written_to_the_real_objects_enum_of_another_type()
        {
            var peer = new DayPeer();

            peer.FromRealObject(new RealDay { Day = System.DayOfWeek.Friday });

            Assert.Equal(Silverlight.UI.DayOfWeek.Friday, peer.Day);
            Assert.Equal(System.DayOfWeek.Friday, ((RealDay)peer.ToRealObject()).Day);
        }

        public class RealDay
        {
            public System.DayOfWeek Day { get; set; }
        }

        public class DayPeer : AutomationObject<DayPeer>
        {
            public Silverlight.UI.DayOfWeek Day { get; set; }

            public override string GetRealType() { return typeof(RealDay).AssemblyQualifiedName; }
        }
    }
}
