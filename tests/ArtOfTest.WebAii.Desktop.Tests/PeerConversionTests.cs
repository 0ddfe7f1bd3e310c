using ArtOfTest.WebAii.Silverlight;
using Xunit;

namespace ArtOfTest.WebAii.Desktop.Tests
{
    /// <summary>
    /// A XAML peer made from its real object and back, where the peer's enum is its own type of the real one's;
    /// a peer outside the application holds its properties itself.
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

        [Fact]
        public void An_unset_text_of_a_peer_outside_the_application_is_null()
        {
            Assert.Null(new DayPeer().GetProperty(new AutomationProperty("Text", typeof(string))));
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
