/*
 * Finds devices on the local networks by broadcasting the ASCII text "HBDISCOVERY" on UDP port
 * 9031 to the broadcast address of each IPv4 address on each network interface. It sends once at
 * startup and then every five seconds from a timer. A background task receives JSON replies on the
 * same socket and keeps only those carrying a valid IPv4 address. Each accepted reply is
 * marshalled to the UI thread, where AddItem merges it into the sorted list shown by the ListBox
 * and keeps the current selection. The selected entry fills the detail labels, and the buttons
 * open that device's web pages in the browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Text.Json;
using System.Timers;
using System.Diagnostics;


namespace WinFormsApp1
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// One socket both sends the broadcasts and receives the replies, so replies sent back to
        /// the probe's source port reach the receive loop.
        /// </summary>
        private UdpClient udpClient;

        /// <summary>
        /// Holds at most one entry per IP address, kept in IP-string order by AddItem.
        /// </summary>
        private List<ModuleData> ListBoxItems; // The underlying collection for the ListBox
        private System.Timers.Timer myTimer = null;

        public static IPAddress GetBroadcastAddress(UnicastIPAddressInformation unicastAddress)
        {
            return GetBroadcastAddress(unicastAddress.Address, unicastAddress.IPv4Mask);
        }

        public static IPAddress GetBroadcastAddress(IPAddress address, IPAddress mask)
        {
            uint ipAddress = BitConverter.ToUInt32(address.GetAddressBytes(), 0);
            uint ipMaskV4 = BitConverter.ToUInt32(mask.GetAddressBytes(), 0);
            uint broadCastIpAddress = ipAddress | ~ipMaskV4;

            return new IPAddress(BitConverter.GetBytes(broadCastIpAddress));
        }

        int PORT=9031;

        /// <summary>
        /// A plain List raises no change events, so the list box only sees edits after
        /// ListBs.ResetBindings is called.
        /// </summary>
        BindingSource ListBs = new BindingSource();  // This binds directly to the Listbox underlying collection

        public frmMain()
        {
            InitializeComponent();

            // Create a UDP client

            udpClient = new UdpClient();
            udpClient.EnableBroadcast = true;  // Linux refuses subnet broadcasts without SO_BROADCAST
            // Binding to port 0 gives the socket a local port before the receive loop starts, and
            // the broadcasts then leave from that same port.
            udpClient.Client.Bind(new IPEndPoint(IPAddress.Any, 0));  // The OS will allocate an available port

            // Each Receive overwrites this with the sender's endpoint.
            var remoteIpEndPoint = new IPEndPoint(IPAddress.Any, 0);  // We will receive from any sender

            // Creates the list's handle before the first answer can arrive, so that AddItem always sees
            // InvokeRequired on the receive thread and waits for the UI thread's message loop.
            _ = listBox1.Handle;

            // Any exception in one pass, such as malformed JSON or a socket error, is swallowed
            // and the loop simply waits for the next packet.
            Task.Run(async () =>
            {

                // Listen for incoming packets
                
                while (true)
                {
                    try
                    {
                        byte[] receivedBytes = udpClient.Receive(ref remoteIpEndPoint);

                        if (Encoding.ASCII.GetString(receivedBytes) != null)
                        {
                            var d = JsonSerializer.Deserialize<ModuleData>(Encoding.ASCII.GetString(receivedBytes));
                            // A reply is dropped unless it deserializes and its IP_ADDRESS parses
                            // as IPv4. JSON property names must match the ModuleData property
                            // names.
                            if (d != null
                                && IPAddress.TryParse(d.IP_ADDRESS, out IPAddress? moduleAddress)
                                && moduleAddress.AddressFamily == AddressFamily.InterNetwork)
                            {
                                // Storing the canonical text form lets RemoveAll in AddItem
                                // recognise the same device across replies and keeps the sort
                                // comparing uniform strings.
                                d.IP_ADDRESS = moduleAddress.ToString();
                                AddItem(d);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Just ignore if not valid.
                    }
                }
            });

            // Clear the ListBox, and set it to use our own "database" for display

            ListBoxItems = new List<ModuleData>(); // the underlying collection
            ListBs.DataSource = ListBoxItems; // don't set the DataSource every time, just the initial

            // Also resets the detail labels to their placeholder text before anything is shown.
            ClearDiscoveredItems();
            listBox1.DataSource = ListBs; // re attach the Data source 

            // Immediately issue a UDP broadcast.

            SendDiscovery(this, EventArgs.Empty);

            // Create a timer with a five second interval.

            myTimer = new System.Timers.Timer();

            // Hook up the Elapsed event for the timer. 

            myTimer.Elapsed += tmrDiscover;
            // Elapsed fires on a thread-pool thread, so later broadcasts run off the UI thread
            // while the receive loop uses the same socket.
            myTimer.Interval = 5000; // 5000 ms is five second
            myTimer.Enabled = true;
        }

        private void tmrDiscover(Object source, ElapsedEventArgs e)
        {
            SendDiscovery(source, e);
        }


        /// <summary>
        /// When called from the receive thread, it re-invokes itself on the UI thread through
        /// Invoke. The receive loop stays blocked until the merge has finished, so replies are
        /// applied one at a time.
        /// </summary>
        private void AddItem(ModuleData data)
        {
            // must invoke onto the main thread.
            if (ControlInvokeRequired(listBox1, () =>
            {
                this.AddItem(data);
                return;
            }))
            {
                return;
            }

            string? SelectedIpAddress = null;

            // The selection is remembered by IP address because removing, adding and sorting can
            // shift every index.
            ModuleData? currentItem = (ModuleData?)listBox1.SelectedItem;
            if (currentItem != null)
            {
                if( currentItem.IP_ADDRESS != null)
                {
                    SelectedIpAddress = currentItem.IP_ADDRESS;
                }
            }


            // A newer reply from the same address replaces the older one, so values such as RSSI
            // refresh on each discovery round.
            ListBoxItems.RemoveAll(o => o.IP_ADDRESS == data.IP_ADDRESS);
            ListBoxItems.Add(data);

            // Sort

            ListBoxItems.Sort((x,y) => x.IP_ADDRESS.CompareTo(y.IP_ADDRESS));

            // This will cause a ListChanged event to fire, which will propagate the changes to the Listbox
            ListBs.ResetBindings(false); // keep old cursor position

            if (SelectedIpAddress != null)
            {
                var index = ListBoxItems.FindIndex(o => o.IP_ADDRESS == SelectedIpAddress);
                listBox1.ClearSelected();
                listBox1.SetSelected(index, true);

                listBox1_SelectedIndexChanged(null, null);
            }

        }



        /// <summary>
        /// The RSSI label keeps its unit so the layout matches a filled-in value.
        /// </summary>
        public void ClearModuleData()
        {
            lblFwVersion.Text = "-";
            lblIpAddress.Text = "-";
            lblNodeName.Text = "-";
            lblRSSI.Text = "- dB";


        }

        public void ClearDiscoveredItems()
        {
            ListBoxItems.Clear();

            ClearModuleData();
        }

        private void frmMain_FormClosed(object sender, EventArgs e)
        {
            // Ending the process stops the endless receive task and the timer.
            Environment.Exit(0);
        }

 
        /// <summary>
        /// Returns true when the action was run on the control's thread through Invoke, which waits
        /// for it to finish, and false when the caller is already on that thread and should carry
        /// on itself.
        /// </summary>
        public bool ControlInvokeRequired(Control c, Action a)
        {
            if (c.InvokeRequired) c.Invoke(new MethodInvoker(delegate { a(); }));
            else return false;

            return true;
        }

        /// <summary>
        /// Starts the URL through the shell, and if that throws Win32Exception, hands the URL to
        /// xdg-open.
        /// </summary>
        private static void OpenUrl(ProcessStartInfo info)
        {
            try
            {
                Process.Start(info);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // Mono finds xdg-open for a URL but does not start it, so it is started directly.
                Process.Start("xdg-open", info.FileName);
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrl(new ProcessStartInfo
            {
                FileName = "https://www.vendor-shop.example/webshop",
                UseShellExecute = true
            });
        }

        /// <summary>
        /// Also called directly by AddItem with null arguments after re-selecting an entry.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ModuleData? item = (ModuleData?) listBox1.SelectedItem;
            if( item != null)
            {
                lblFwVersion.Text = item.FW_VERSION;
                lblIpAddress.Text = item.IP_ADDRESS;
                lblNodeName.Text = item.NODE_NAME;
                lblRSSI.Text = item.RSSI + " dB";
            }
            else
            {
                ClearModuleData();
            }

        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            ModuleData? item = (ModuleData?) listBox1.SelectedItem;
            if( item != null && item.IP_ADDRESS != null)
            {
                OpenUrl(new ProcessStartInfo
                {
                    FileName = item.getURL(),
                    UseShellExecute = true
                });
            } else
            {
                MessageBox.Show("Select a module first.", "Error", MessageBoxButtons.OK, 
                    MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Interfaces are enumerated on each call, so networks that appear later are probed too. A
        /// send failure on one address is ignored so the remaining subnets still get the probe.
        /// </summary>
        private void SendDiscovery(object sender, EventArgs e)
        {
            // Send UDP broadcast to every IPv4 subnet on port 9031

            byte[] broadcastBytes = Encoding.ASCII.GetBytes("HBDISCOVERY");

            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (UnicastIPAddressInformation ip in ni.GetIPProperties().UnicastAddresses.Where(addr => addr.Address.AddressFamily == AddressFamily.InterNetwork))
                {
                    if (ip != null && GetBroadcastAddress(ip) != null)
                    {
                        try
                        {
                            udpClient.Send(broadcastBytes, broadcastBytes.Length, GetBroadcastAddress(ip).ToString(), PORT);
                        } catch(Exception)
                        {

                        }
                    }
                }
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // Open web interface popup

            listBox1_DoubleClick(sender, e);
        }

        /// <summary>
        /// The configuration page is the device base URL followed by /configuration.html.
        /// </summary>
        private void btnConfiguration_Click(object sender, EventArgs e)
        {
            // open configuration url

            ModuleData? item = (ModuleData?)listBox1.SelectedItem;
            if (item != null && item.IP_ADDRESS != null)
            {
                OpenUrl(new ProcessStartInfo
                {
                    FileName = item.getURL() + "/configuration.html",
                    UseShellExecute = true
                });
            }
            else
            {
                MessageBox.Show("Select a module first.", "Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The firmware page is the device base URL followed by /fwupdate.
        /// </summary>
        private void btnFirmware_Click(object sender, EventArgs e)
        {

            // Open firmware interface

            ModuleData? item = (ModuleData?)listBox1.SelectedItem;
            if (item != null && item.IP_ADDRESS != null)
            {
                OpenUrl(new ProcessStartInfo
                {
                    FileName = item.getURL() + "/fwupdate",
                    UseShellExecute = true
                });
            }
            else
            {
                MessageBox.Show("Select a module first.", "Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            // Replaces the designer's placeholder title with the assembly's major and minor
            // version, for example v1.2.
            this.Text = $"HeatBooster Discovery v{version.Major}.{version.Minor}";

        }

        /// <summary>
        /// Mirrors the JSON reply from a device. ToString supplies the list box text in the form
        /// "NODE_NAME (IP_ADDRESS)".
        /// </summary>
        public class ModuleData
        {
            public string IP_ADDRESS { get; set; }
            public string RSSI { get; set; }

            public string NODE_NAME { get; set; }

            public int? CONFIGURED { get; set; }
            public string FW_VERSION { get; set; }

            public override string ToString()
            {
                return NODE_NAME + " (" + IP_ADDRESS + ")";
            }

            public string getURL()
            {
                // Base URL that the open, configuration and firmware actions build on.
                return "http://" + IP_ADDRESS;
            }
        }
    }

 
}
