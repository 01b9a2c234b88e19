/*
 * Opens the main window through the test harness and checks the default rows of the channel, zone
 * and FM lists. It also checks that startup shows no message.
 */
using System.Windows.Forms;
using Xunit;

namespace DM550_NOLCD.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowStartsWithTheDefaults()
        {
            using (Harness h = new Harness())
            {
                // The channel list has 1026 rows. Row 0 starts with an empty frequency, while the
                // last two rows, 1024 and 1025, start at 145.00000 and 435.00000.
                Assert.Equal(1026, h.Get<ListView>("listChannel").Items.Count);
                Assert.Equal("", h.Row("listChannel", 0).SubItems[2].Text);
                Assert.Equal("VFO-A", h.Row("listChannel", 1024).SubItems[1].Text);
                Assert.Equal("145.00000", h.Row("listChannel", 1024).SubItems[2].Text);
                Assert.Equal("435.00000", h.Row("listChannel", 1025).SubItems[2].Text);
                Assert.Equal("Zone-001", h.Row("listZone", 0).SubItems[2].Text);
                Assert.Equal("Zone-256", h.Row("listZone", 255).SubItems[2].Text);
                Assert.Equal("064.0", h.Row("listFM", 0).SubItems[2].Text);
                Assert.Equal("02.300", h.Row("listFM", 31).SubItems[3].Text);
                Assert.Empty(h.Messages);
            }
        }
    }
}
