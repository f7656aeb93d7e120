/*
 * Tests the main window by acting as network modules on UDP port 9031. A Modules instance binds
 * the port before showing a frmMain, collects the discovery datagrams that showing it sends, and
 * replies with JSON packets to each sender. Each test then pumps messages with Until until the
 * list or the detail labels reach the expected state, and asserts on them. Opening pages is
 * checked through a log file whose path the test passes in the XDG_OPEN_LOG environment variable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WinFormsApp1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HBDiscovery.Tests
{
    public class FrmMainTests
    {
        /// <summary>
        /// Runs once, before any test creates a form.
        /// </summary>
        static FrmMainTests() => ApplicationConfiguration.Initialize();

        /// <summary>Pumps the form's messages, so the receive thread's Invoke runs, until done or 10 s.</summary>
        static void Until(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            // Returns silently on timeout, so callers assert afterwards to get a readable failure.
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Single throws unless exactly one control with that name exists anywhere in the nested
        /// controls.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        static string[] Labels(Form form) =>
            new[] { "lblNodeName", "lblIpAddress", "lblFwVersion", "lblRSSI" }.Select(n => Find<Label>(form, n).Text).ToArray();

        static string[] Items(Form form) => Find<ListBox>(form, "listBox1").Items.Cast<object>().Select(o => o.ToString()).ToArray();

        /// <summary>
        /// Firmware is always 2.1, and the default RSSI appears as "-60 dB" in the labels.
        /// </summary>
        static string Packet(string name, string ip, string rssi = "-60") =>
            $"{{\"IP_ADDRESS\":\"{ip}\",\"RSSI\":\"{rssi}\",\"NODE_NAME\":\"{name}\",\"FW_VERSION\":\"2.1\",\"CONFIGURED\":1}}";

        /// <summary>
        /// Plays modules on UDP 9031: starts the form, then answers the discovery broadcasts that it
        /// and the earlier tests' forms have sent.
        /// </summary>
        sealed class Modules : IDisposable
        {
            /// <summary>
            /// Bound before the form is shown, so the form's discovery broadcast is already queued
            /// when the constructor reads it.
            /// </summary>
            readonly UdpClient socket = new UdpClient(9031);
            readonly List<IPEndPoint> senders = new List<IPEndPoint>();
            public readonly frmMain Form = new frmMain();

            public Modules()
            {
                Form.Show();
                // Drains only the datagrams queued at this moment, and each one must be the
                // discovery request; NotEmpty then requires at least one sender.
                while (socket.Available > 0)
                {
                    var sender = new IPEndPoint(IPAddress.Any, 0);
                    Assert.Equal("HBDISCOVERY", Encoding.ASCII.GetString(socket.Receive(ref sender)));
                    senders.Add(sender);
                }
                Assert.NotEmpty(senders);
            }

            public void Answer(params string[] packets)
            {
                foreach (var sender in senders)
                    foreach (var packet in packets) socket.Send(Encoding.ASCII.GetBytes(packet), packet.Length, sender);
            }

            public void Dispose() => socket.Dispose();
        }

        [Fact]
        public void Start()
        {
            var form = new frmMain();
            form.Show();
            Application.DoEvents();

            Assert.EndsWith(" v1.0", form.Text);
            Assert.Equal(new[] { "-", "-", "-", "- dB" }, Labels(form));
            Assert.Empty(Items(form));
        }

        [Fact]
        public void DiscoveryListsEachModuleOnceSortedByIp()
        {
            using (var modules = new Modules())
            {
                modules.Answer(Packet("Hall", "127.0.0.3"), Packet("Kitchen", "127.0.0.2"), "not json",
                    Packet("Six", "::1"), Packet("Word", "kitchen"), Packet("Attic", "127.0.0.3"));
                var expected = new[] { "Kitchen (127.0.0.2)", "Attic (127.0.0.3)" };
                Until(() => Items(modules.Form).SequenceEqual(expected));

                Assert.Equal(expected, Items(modules.Form));
            }
        }

        [Fact]
        public void DetailsFollowTheSelectedModuleAndItsNewerPackets()
        {
            using (var modules = new Modules())
            {
                var list = Find<ListBox>(modules.Form, "listBox1");
                modules.Answer(Packet("Kitchen", "127.0.0.2"), Packet("Hall", "127.0.0.3"));
                Until(() => list.Items.Count == 2);
                list.SelectedIndex = 1;
                Assert.Equal(new[] { "Hall", "127.0.0.3", "2.1", "-60 dB" }, Labels(modules.Form));

                // A module that sorts first moves the selected one down the list.
                modules.Answer(Packet("Attic", "127.0.0.1"), Packet("Hall", "127.0.0.3", "-45"));
                Until(() => Labels(modules.Form)[3] == "-45 dB");

                Assert.Equal(new[] { "Hall", "127.0.0.3", "2.1", "-45 dB" }, Labels(modules.Form));
                Assert.Equal("Hall (127.0.0.3)", list.SelectedItem.ToString());
            }
        }

        [Fact]
        public void PagesAndShopLinkAreHandedToTheOpener()
        {
            var log = Path.GetTempFileName();
            var stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
            // The stubs directory comes first on PATH, so the form's opener is resolved there and
            // writes each URL it receives to the log.
            Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", log);
            using (var modules = new Modules())
            {
                var list = Find<ListBox>(modules.Form, "listBox1");
                var link = Find<LinkLabel>(modules.Form, "linkLabel1");
                modules.Answer(Packet("Kitchen", "127.0.0.2"));
                Until(() => list.Items.Count == 1);
                list.SelectedIndex = 0;

                var opens = new (Action Do, string Url)[]
                {
                    (() => Find<Button>(modules.Form, "btnOpen").PerformClick(), "http://127.0.0.2"),
                    (() => Raise(list, "OnDoubleClick", EventArgs.Empty), "http://127.0.0.2"),
                    (() => Find<Button>(modules.Form, "btnConfiguration").PerformClick(), "http://127.0.0.2/configuration.html"),
                    (() => Find<Button>(modules.Form, "btnFirmware").PerformClick(), "http://127.0.0.2/fwupdate"),
                    (() => Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0])), "https://www.vendor-shop.example/webshop"),
                };
                // The lambda reads i while Until runs synchronously inside the same iteration, so
                // it waits for line i to exist and then compares exactly that line.
                for (int i = 0; i < opens.Length; i++)
                {
                    opens[i].Do();
                    Until(() => File.ReadAllLines(log).Length > i);
                    Assert.Equal(opens[i].Url, File.ReadAllLines(log).ElementAtOrDefault(i));
                }
            }
        }

        /// <summary>
        /// Calls the protected On* method through reflection, which raises the event the way a real
        /// double-click or link click would.
        /// </summary>
        static void Raise(Control control, string method, EventArgs e) =>
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
    }
}
