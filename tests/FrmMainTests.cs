using System;
using System.Linq;
using System.Windows.Forms;
using WinFormsApp1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HBDiscovery.Tests
{
    public class FrmMainTests
    {
        static FrmMainTests() => ApplicationConfiguration.Initialize();

        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        static string[] Labels(Form form) =>
            new[] { "lblNodeName", "lblIpAddress", "lblFwVersion", "lblRSSI" }.Select(n => Find<Label>(form, n).Text).ToArray();

        static string[] Items(Form form) => Find<ListBox>(form, "listBox1").Items.Cast<object>().Select(o => o.ToString()).ToArray();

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
    }
}
