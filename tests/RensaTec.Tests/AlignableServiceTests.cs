/*
 * Checks the alignable service found through ServiceUtil and its two modal dialogs. A test loads
 * values into the service and shows the dialog through WhileShown, whose timer fills in controls
 * and clicks buttons once the dialog is up. The test then reads back each value by name as a
 * string. The Dme class answers position, angle, direction and coordinate-system queries with
 * fixed values and throws on everything else.
 */
using System;
using System.Windows.Forms;
using Drareno.Services;
using Xunit;

namespace RensaTec.Tests
{
    public class AlignableServiceTests
    {
        // Device stand-in: keeps the machine's position, coordinate system and tool directions.
        class Dme : IDMEService
        {
            public CKPos Pos = new CKPos(5, 6, 7, 90);
            /// <summary>
            /// Returned for any A and B angle, so Actual in the tool-align dialog always yields
            /// these two directions.
            /// </summary>
            public CKD3[] Dirs = { new CKD3(0, 0, -1), new CKD3(1, 0, 0) };
            public CKPos GetXYZR() { return Pos; }
            public CKAB GetAB() { return new CKAB(0, 0); }
            public CKD3[] ConvertToolABToToolAln(double a, double b) { return Dirs; }
            public CKQName GetActiveCsyName() { return new CKQName("PCS"); }
            /// <summary>
            /// The remaining members throw, so any call to them ends the test with an exception.
            /// </summary>
            public void ClearAllErrors() { throw new NotSupportedException(); }
            public CKPos GetXYZRAB() { throw new NotSupportedException(); }
            public string GetActiveToolName() { throw new NotSupportedException(); }
            public void ChangeActiveCsy(CKQName name) { throw new NotSupportedException(); }
            public void ExecAlignTool(CKD3 cpdi, CKD3 csdi) { throw new NotSupportedException(); }
            public void ExecGoToAlign(CKP3 pos, double r, CKD3 cpdi, CKD3 csdi) { throw new NotSupportedException(); }
            public void ExecGoToAlign(CKP3 pos, double r) { throw new NotSupportedException(); }
            public void ExecGoToAlign(CKValidR8 x, CKValidR8 y, CKValidR8 z, CKValidR8 r) { throw new NotSupportedException(); }
            public CKAB ConvertToolAlnToToolAB(CKD3 cpdi, CKD3 csdi) { throw new NotSupportedException(); }
        }

        // Runs act on the dialog once it is up, then returns what ShowDialog gave.
        static DialogResult WhileShown(Func<DialogResult> show, Action<Form> act)
        {
            // A WinForms timer ticks on the UI thread, so it fires inside ShowDialog's message
            // loop; it stops at its first tick so act runs only once.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                timer.Stop();
                // Falls back to the most recently opened form when no form is active.
                act(Form.ActiveForm ?? Application.OpenForms[Application.OpenForms.Count - 1]);
            };
            timer.Start();
            return show();
        }

        /// <summary>
        /// Searches all nested controls by name and takes the first match; a missing name throws.
        /// </summary>
        static void Click(Form f, string name) { ((Button)f.Controls.Find(name, true)[0]).PerformClick(); }

        // The registrator found in the program folder provides the service.
        [Fact]
        public void AlignableServiceIsRegistered()
        {
            // The same instance is expected both ways, so the service is one shared object.
            Assert.Same(RensaTecs.Instance, ServiceUtil.GetAlignableService());
        }

        // The move-and-align dialog shows the given values and returns those entered.
        [Fact]
        public void MoveAndAlignDialogReturnsEnteredValues()
        {
            IAlignableService svc = ServiceUtil.GetAlignableService();
            svc.SetToolMoveAndAlignDialog(new Dme(), null);
            // The combo box only supplies an item collection with MCS and PCS for the dialog's
            // coordinate-system list.
            svc.ToolMoveAndAlignDialogCsyList = new ComboBox { Items = { "MCS", "PCS" } }.Items;
            svc.ToolMoveAndAlignDialogSetForTable();
            svc.ToolMoveAndAlignDialogSetValues(new CKPos(1, 2, 3, 4), new CKD3(0, 0, 1), new CKD3(1, 0, 0));
            // Set after SetValues, so Z reads back 30 while R keeps the 4 from the position.
            svc.ToolMoveAndAlignDialogSetValue("Z", "", 30);

            DialogResult r = WhileShown(svc.ShowToolMoveAndAlignDialog, f =>
            {
                f.Controls.Find("X", true)[0].Text = "10.5";
                ((ComboBox)f.Controls.Find("CSY", true)[0]).SelectedItem = "PCS";
                f.Controls.Find("SA", true)[0].Text = "0, 2, 0";
                Click(f, "btnOK");
            });

            Assert.Equal(DialogResult.OK, r);
            Assert.Equal("10.5", svc.ToolMoveAndAlignDialogGetValue("X"));
            // Numbers come back with three decimals in the current culture, hence the comparison
            // against ToString("F3") rather than a literal.
            Assert.Equal(30.0.ToString("F3"), svc.ToolMoveAndAlignDialogGetValue("Z"));
            Assert.Equal(4.0.ToString("F3"), svc.ToolMoveAndAlignDialogGetValue("R"));
            Assert.Equal("PCS", svc.ToolMoveAndAlignDialogGetValue("CSY"));
            // The secondary axis typed as 0, 2, 0 comes back as 0, 1, 0, scaled to length 1.
            Assert.Equal(new CKD3(0, 1, 0).ToString(), svc.ToolMoveAndAlignDialogGetValue("SA"));
        }

        // The tool-align dialog takes the machine's directions (Actual) and returns them.
        [Fact]
        public void ToolAlignDialogTakesActualDirections()
        {
            IAlignableService svc = ServiceUtil.GetAlignableService();
            var dme = new Dme();
            svc.SetToolAlignDialog(dme, null);
            svc.ToolAlignDialogSetValues(new CKD3(0, 0, 1), new CKD3(0, 1, 0));

            // Actual replaces the directions given above with those from Dme, which the assertions
            // then expect under PA and SA.
            DialogResult r = WhileShown(svc.ShowToolAlignDialog, f => { Click(f, "btnActual"); Click(f, "btnOK"); });

            Assert.Equal(DialogResult.OK, r);
            Assert.Equal(dme.Dirs[0].ToString(), svc.ToolAlignDialogGetValue("PA"));
            Assert.Equal(dme.Dirs[1].ToString(), svc.ToolAlignDialogGetValue("SA"));
        }
    }
}
