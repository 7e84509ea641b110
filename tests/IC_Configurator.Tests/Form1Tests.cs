/*
 * Drives the main window against the DT32 device, then checks the version label, a settings field
 * and the sensor table it shows. A second test checks that clINI returns a written key and an
 * empty string for a missing one.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static IC_Configurator.Tests.DeviceStandIn;

namespace IC_Configurator.Tests
{
    public class Form1Tests
    {
        [Fact]
        public void Window_ConnectsAndShowsSettingsAndReadings()
        {
            using (var device = new DeviceStandIn())
            using (var form = new Form1())
            {
                form.Show();
                // Searches all nested controls; indexing [0] throws if no control has the name.
                Control Find(string name) => form.Controls.Find(name, true)[0];
                var list = (ListView)Find("listViewSensors");
                Find("comboBoxPort").Text = device.Port;
                ((Button)Find("buttonConnect")).PerformClick();
                WaitUntil(() =>
                {
                    // The test thread owns the form, so DoEvents lets the form handle its queued
                    // messages between polls.
                    Application.DoEvents();
                    return list.Items.Count == 4 && list.Items[0].SubItems[1].Text == "1250";
                });
                ((Button)Find("buttonConnect")).PerformClick();

                Assert.Equal("Версия: аппаратная 2, прошивка 3", Find("labelVersion").Text);
                Assert.Equal(512, ((NumericUpDown)Find("numericUpDownPorogADC")).Value);
                Assert.Equal(12, ((NumericUpDown)Find("numericUpDownNetAddr2")).Value);
                // The second row holds the second sensor's values. clOprosTests reads the same
                // values as level 830, state 1, voltage 2390, input state 0 and temperature −5.
                Assert.Equal(new[] { "2", "830", "1", "2390", "0", "-5" }, new[] { 0, 1, 2, 3, 4, 5 }.Select(i => list.Items[1].SubItems[i].Text));
            }
        }

        [Fact]
        public void clINI_ReadsBackAWrittenKeyAndEmptyForAMissingOne()
        {
            var ini = new clINI(Path.GetTempFileName());
            ini.WritePrivateString("Port", "Name", "/tmp/ttyDT32");
            Assert.Equal("/tmp/ttyDT32", ini.GetPrivateString("Port", "Name"));
            Assert.Equal("", ini.GetPrivateString("Port", "BaudRate"));
        }
    }
}
