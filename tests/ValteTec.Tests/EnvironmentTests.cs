/*
 * Drives the environment start form through its advanced panel and checks what it writes to the
 * registry. Each test opens the form with a machine resolver that returns null, clicks
 * btmAdvanced, fills fields found by name and clicks buttons. Environments are read back through
 * EnvCollection under RegPath in HKEY_CURRENT_USER. Tests that create an environment give it a
 * fresh GUID-based name and remove its key tree in finally, so a failed assertion leaves nothing
 * behind.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ValteTec.Tests
{
    public class EnvironmentTests
    {
        class NoMachine : IMachineResolver
        {
            /// <summary>
            /// Always null, so no machine class or serial is resolved for any server.
            /// </summary>
            public string[] GetMachineClassAndSerial(string thirdPartyIpp, string address) { return null; }
        }

        /// <summary>
        /// Finds by name through all nested controls and takes the first match; a missing name
        /// throws.
        /// </summary>
        static Control Find(Control c, string name) { return c.Controls.Find(name, true)[0]; }
        static void Click(Control c, string name) { ((Button)Find(c, name)).PerformClick(); }
        /// <summary>
        /// Read from a new EnvCollection each time, so it is whatever path the collection uses.
        /// </summary>
        static string RegPath { get { return new EnvCollection().RegPathEnv; } }

        static StartForm Open()
        {
            var form = new StartForm(new NoMachine());
            form.Show();
            Click(form, "btmAdvanced");
            return form;
        }

        static void Remove(string name)
        {
            // The false argument makes deleting a key that is already gone a no-op.
            Registry.CurrentUser.DeleteSubKeyTree(RegPath + "\\" + name, false);
        }

        // A new virtual-machine environment is written and selected in the list.
        [Fact]
        public void AdvancedCreatesVirtualMachineEnvironment()
        {
            // A GUID suffix keeps the name unique, so it cannot clash with an existing
            // environment.
            string name = "T" + Guid.NewGuid().ToString("N");
            try
            {
                using (StartForm form = Open())
                {
                    var adv = (Advanced)Find(form, "ucAdvanced");
                    Find(form, "tbxNewEnvName").Text = name;
                    // rbtVIM and tbxDriverExecutable are reached as members of Advanced; the other
                    // inputs are looked up by name.
                    adv.rbtVIM.Checked = true;
                    Find(form, "cbxMachTyp").Text = "PMM";
                    Find(form, "tbxSerial").Text = "4711";
                    adv.tbxDriverExecutable.Text = "/opt/vim/driver.exe";
                    Click(form, "btnPnlNewOK");

                    Assert.Equal(name, ((ListView)Find(form, "lvEnv")).SelectedItems[0].Text);
                    QDSEnvironment env = new EnvCollection().GetEnvByName(name);
                    Assert.Equal("PMM", env.MachineType);
                    // The test never enters an address, so this value comes from the form itself
                    // for a virtual machine.
                    Assert.Equal("127.0.0.1 2001", env.MachineAddress);
                    Assert.True(env.DriverRunExecutable);
                }
            }
            finally { Remove(name); }
        }

        // For a third-party server, choosing the machine class as the last input enables OK.
        [Fact]
        public void ThirdPartyOkEnabledWhenClassChosenLast()
        {
            using (StartForm form = Open())
            {
                // The class is set last, so OK must become enabled from that change alone.
                Find(form, "tbxNewEnvName").Text = "TPEnv";
                ((RadioButton)Find(form, "rbtOnline")).Checked = true;
                ((RadioButton)Find(form, "rbtThirdPartyServer")).Checked = true;
                ((CheckBox)Find(form, "chbStartServer")).Checked = false;
                Find(form, "tbxTPMachineSerial").Text = "4711";
                Find(form, "cbxIppServerAdr").Text = "127.0.0.1 1294";
                ((ComboBox)Find(form, "cbxTPMachineClass")).SelectedIndex = 0;

                Assert.True(Find(form, "btnPnlNewOK").Enabled);
            }
        }

        // Choosing a listed environment (double-click) gives its name and writes LastUsed.
        [Fact]
        public void ChoosingAnEnvironmentWritesLastUsed()
        {
            string name = "T" + Guid.NewGuid().ToString("N");
            // Setting MachineType writes the environment under RegPath, and the form then lists
            // it.
            new QDSEnvironment(RegPath, name).MachineType = "RMT";
            try
            {
                using (StartForm form = Open())
                {
                    var lv = (ListView)Find(form, "lvEnv");
                    // Selects exactly the new item, since other environments may already be
                    // listed.
                    foreach (ListViewItem item in lv.Items)
                        item.Selected = item.Text == name;
                    // OnDoubleClick is protected, so it is invoked by reflection with empty event
                    // data.
                    typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(lv, new object[] { EventArgs.Empty });

                    Assert.Equal(name, form.SelectedEnvName);
                    Assert.NotEqual("", new EnvCollection().GetEnvByName(name).LastUsed);
                }
            }
            finally { Remove(name); }
        }

        // Delete removes the environment from HKCU and HKLM and from the list.
        [Fact]
        public void AdvancedDeletesEnvironment()
        {
            string name = "T" + Guid.NewGuid().ToString("N");
            new QDSEnvironment(RegPath, name).MachineType = "RMT";
            // Also creates the name under HKEY_LOCAL_MACHINE with IsEnforced set, so the delete
            // has to remove both keys.
            Registry.LocalMachine.CreateSubKey(RegPath + "\\" + name).SetValue("IsEnforced", 1);
            using (StartForm form = Open())
            {
                ((TabControl)Find(form, "ftcAdvanced")).SelectedIndex = 2;
                // The name goes into cbxEnvToDelete on tab 2 of ftcAdvanced, selected just above.
                Find(form, "cbxEnvToDelete").Text = name;
                Click(form, "btnDelete");

                Assert.False(new EnvCollection().Contains(name));
                Assert.Null(Registry.LocalMachine.OpenSubKey(RegPath + "\\" + name));
                foreach (ListViewItem item in ((ListView)Find(form, "lvEnv")).Items)
                    Assert.NotEqual(name, item.Text);
            }
        }
    }
}
