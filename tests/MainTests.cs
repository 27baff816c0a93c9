/*
 * Drives the Main form end to end through its named controls and checks the helper functions
 * directly. Each UI test opens a shown form, clicks buttons, and waits by pumping the message loop
 * before reading list items, text boxes or the status label. Search clicks search, waits for the
 * four cameras and selects one. Set fills the fields and credentials, clicks set, and waits for
 * the status to leave its sent state. Tests run one at a time because the forms share the cameras
 * on the network and the saved language file.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Singal_Form_Search_Tool.Tests
{
    // Runs inside stubs/lan.sh: the PC is 192.168.77.10, the stand-in cameras answer from 192.168.77.21.
    public class MainTests
    {
        // the stand-in cameras' first settings: IP, mask, gateway, DNS, port, DHCP
        static readonly string[][] standIns =
        {
            new[] { "HICHIP00001", "192.168.1.88", "255.255.255.0", "192.168.1.1", "192.168.1.1", "80", "False" },
            new[] { "OBJ2024000002", "10.0.0.50", "255.0.0.0", "10.0.0.1", "10.0.0.2", "8080", "False" },
            new[] { "RCM0000000003", "192.168.77.33", "255.255.255.0", "192.168.77.1", "192.168.77.1", "81", "True" },
            new[] { "RUNTOP00004", "172.16.5.20", "255.255.0.0", "172.16.0.1", "172.16.0.2", "8081", "False" },
        };
        /// <summary>
        /// The five text box names, in the same order as columns 1 to 5 of each row, so Fields and
        /// Set can pair them by index. The DHCP check box takes column 6 separately.
        /// </summary>
        static readonly string[] fields = { "textBoxIP", "textBoxSubnetMask", "textBoxGateway", "textBoxDNS", "textBoxPort" };

        static T Get<T>(Form form, string name) where T : Control
        {
            // Passing true searches nested controls too. Indexing [0] throws if the name is
            // missing, so a renamed control fails the test at once.
            return (T)form.Controls.Find(name, true)[0];
        }

        static void WaitFor(Func<bool> done)
        {
            // Gives up silently after five seconds even if the condition never holds, and lets the
            // following assertion report the failure.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < end)
            {
                // Runs the form's pending handlers and UI updates on this thread; without it the
                // condition could never change while the test thread sleeps.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        static void WithMain(Action<Main> job)
        {
            Main main = new Main();
            main.Show();
            try
            {
                job(main);
            }
            finally
            {
                // Closing in finally means a failed assertion still leaves no form open for the
                // next test.
                main.Close();
            }
        }

        static Camera Search(Main main, string sn)
        {
            ListBox list = Get<ListBox>(main, "listBoxCameras");
            Get<Button>(main, "buttonSearch").PerformClick();
            // Stops waiting at exactly four items; the next line then compares serials sorted on
            // both sides, so arrival order does not matter.
            WaitFor(() => list.Items.Count == 4);
            Assert.Equal(standIns.Select(c => c[0]).OrderBy(s => s), list.Items.Cast<Camera>().Select(c => c.SN).OrderBy(s => s));
            Camera camera = list.Items.Cast<Camera>().Single(c => c.SN == sn);
            // Selecting the item is what fills the form fields from that camera.
            list.SelectedItem = camera;
            return camera;
        }

        static string[] Fields(Main main)
        {
            // Returns six strings shaped like a row without its serial. The DHCP flag comes from
            // bool.ToString, giving "True" or "False", the same spelling the rows use.
            return fields.Select(name => Get<TextBox>(main, name).Text).Concat(new[] { Get<CheckBox>(main, "checkBoxDHCP").Checked.ToString() }).ToArray();
        }

        static string Set(Main main, string[] values, string password)
        {
            for (int i = 0; i < fields.Length; i++)
            {
                Get<TextBox>(main, fields[i]).Text = values[i];
            }
            Get<CheckBox>(main, "checkBoxDHCP").Checked = values[5] == "True";
            Get<TextBox>(main, "textBoxUsername").Text = "admin";
            Get<TextBox>(main, "textBoxPassword").Text = password;
            Label status = Get<Label>(main, "labelStatus");
            Get<Button>(main, "buttonSetIP").PerformClick();
            // Validation messages do not end in ": sent", so a rejected input returns at once. An
            // accepted one waits for the camera's answer.
            WaitFor(() => !status.Text.EndsWith(": sent"));
            return status.Text;
        }

        [Fact]
        public void StartShowsTitleAndLocalIP()
        {
            WithMain(main =>
            {
                Assert.StartsWith("IP Camera Search Tool", main.Text);
                // The local address list must preselect the PC's own address.
                Assert.Equal(IPAddress.Parse("192.168.77.10"), Get<ComboBox>(main, "comboBoxLocalIP").SelectedItem);
            });
        }

        [Fact]
        public void SearchListsEveryKindAndSelectionFillsFields()
        {
            WithMain(main =>
            {
                foreach (string[] standIn in standIns)
                {
                    Camera camera = Search(main, standIn[0]);
                    Assert.Contains(standIn[1] + ":" + standIn[5], camera.cameraShowInfo);
                    Assert.Equal(standIn.Skip(1), Fields(main));
                }
            });
        }

        [Theory]
        [InlineData(0, "Hichip", "192.168.77.51")]
        [InlineData(1, "Object", "192.168.77.52")]
        [InlineData(2, "Reecam", "192.168.77.53")]
        [InlineData(3, "RunTop", "192.168.77.54")]
        public void SetMovesCameraOnlyWithRightPassword(int index, string kind, string newIP)
        {
            string[] standIn = standIns[index];
            // The new settings put the camera into the PC's subnet on port 8554 and keep its
            // original DHCP flag.
            string[] moved = { newIP, "255.255.255.0", "192.168.77.1", "192.168.77.1", "8554", standIn[6] };
            WithMain(main =>
            {
                Assert.Equal(kind, Search(main, standIn[0]).CamType);
                Assert.EndsWith("setting failed", Set(main, moved, "wrong"));
                // Searching again proves the wrong password left the camera's address unchanged.
                Assert.Equal(IPAddress.Parse(standIn[1]), Search(main, standIn[0]).IP);

                Assert.EndsWith("settings changed", Set(main, moved, "admin"));
                Assert.Contains(newIP + ":8554", Search(main, standIn[0]).cameraShowInfo);

                // Restores the first settings so later tests find each camera where the rows say.
                Assert.EndsWith("settings changed", Set(main, standIn.Skip(1).ToArray(), "admin"));
            });
        }

        [Fact]
        public void BadFieldIsNamedAndNothingSent()
        {
            string[] standIn = standIns[1];
            WithMain(main =>
            {
                Search(main, standIn[0]);
                Assert.Equal("IP address is not valid", Set(main, new[] { "192.168.77.255", "255.255.255.0", "192.168.77.1", "192.168.77.1", "80", "False" }, "admin"));
                Assert.Equal("Gateway is not in the subnet of the IP address", Set(main, new[] { "192.168.77.40", "255.255.255.0", "10.0.0.1", "192.168.77.1", "80", "False" }, "admin"));
                Assert.Equal("Port is not a number", Set(main, new[] { "192.168.77.40", "255.255.255.0", "192.168.77.1", "192.168.77.1", "8o", "False" }, "admin"));
                // None of the three rejected inputs reached the camera.
                Assert.Equal(IPAddress.Parse(standIn[1]), Search(main, standIn[0]).IP);
            });
        }

        [Fact]
        public void FieldChecks()
        {
            Assert.True(MainHelper.IPCheck("192.168.77.10"));
            // Rejects a first octet of 0, a host part of 0, and an address with only three octets.
            Assert.False(MainHelper.IPCheck("0.168.77.10"));
            Assert.False(MainHelper.IPCheck("192.168.77.0"));
            Assert.False(MainHelper.IPCheck("192.168.77"));
            Assert.True(MainHelper.SubnetMaskCheck("255.255.255.0"));
            Assert.False(MainHelper.SubnetMaskCheck("255.255.256.0"));
            Assert.True(MainHelper.IsInTheSameSubnet(IPAddress.Parse("192.168.77.10"), IPAddress.Parse("255.255.255.0"), IPAddress.Parse("192.168.77.1")));
            Assert.False(MainHelper.IsInTheSameSubnet(IPAddress.Parse("192.168.77.10"), IPAddress.Parse("255.255.255.0"), IPAddress.Parse("192.168.78.1")));
        }

        [Fact]
        public void AutoIPSkipsLowAndTakenAddresses()
        {
            WithMain(main =>
            {
                Get<Button>(main, "buttonAutoIP").PerformClick();
                Assert.Equal(new[] { "192.168.77.22", "255.255.255.0", "192.168.77.1", "192.168.77.1" }, Fields(main).Take(4));
                Assert.False(Get<CheckBox>(main, "checkBoxDHCP").Checked);
            });
        }

        [Fact]
        public void AddressSteps()
        {
            Assert.Equal(IPAddress.Parse("192.168.77.11"), MainHelper.AddIPAddress(IPAddress.Parse("192.168.77.10"), 1));
            Assert.Equal(IPAddress.Parse("192.168.77.0"), MainHelper.AddIPAddress(IPAddress.Parse("192.168.77.255"), 1));
            // Pins the worked values: 20 becomes 21, 100 becomes 121, and 99 is returned
            // unchanged.
            Assert.Equal(IPAddress.Parse("192.168.77.21"), MainHelper.LowIPAddressCheck(IPAddress.Parse("192.168.77.20")));
            Assert.Equal(IPAddress.Parse("192.168.77.121"), MainHelper.LowIPAddressCheck(IPAddress.Parse("192.168.77.100")));
            Assert.Equal(IPAddress.Parse("192.168.77.99"), MainHelper.LowIPAddressCheck(IPAddress.Parse("192.168.77.99")));
        }

        [Fact]
        public void LanguageChoiceChangesTextsAndIsKept()
        {
            try
            {
                Action<Main> inChinese = main =>
                {
                    Assert.StartsWith("网络摄像机搜索工具", main.Text);
                    Assert.Equal("搜索", Get<Button>(main, "buttonSearch").Text);
                };
                WithMain(main =>
                {
                    Get<ComboBox>(main, "comboBoxLanguage").SelectedItem = "简体中文";
                    inChinese(main);
                });
                // The choice is written as zh-CN to Languages/DefaultLanguage.xml under the
                // working directory, and the second form reads it back at start.
                Assert.Contains("<SelectedLanguage>zh-CN</SelectedLanguage>", File.ReadAllText("Languages/DefaultLanguage.xml"));
                WithMain(main =>
                {
                    inChinese(main);
                    Assert.Equal("简体中文", Get<ComboBox>(main, "comboBoxLanguage").SelectedItem);
                });
            }
            finally
            {
                // Resets to English even if an assertion failed, since other tests expect the
                // English title and button texts.
                SelectLanguages.SetSelectedLanguage("en");
            }
        }
    }
}
