using System.Collections.Generic;
using System.Windows.Forms;
using GDef;
using GSys;
using Xunit;

namespace GSys.Tests
{
    /// <summary>A data record with text fields by descriptor code, as a kernel object offers them.</summary>
    public class DemoRecord : GLogItem
    {
        public readonly Dictionary<int, string> Fields = new Dictionary<int, string>();
        public override GSysDscData Clone() { return this; }
        public override void SetIconName() { }
        public override string FormatToString() { return ""; }
        public override uint NumOfString() { return (uint)Fields.Count; }
        public override int GetNthSDsc(uint n) { return 0; }
        public override GSysString GetGSVal(int dsc) { string s; return new GSysString(Fields.TryGetValue(dsc, out s) ? s : ""); }
        public override bool StringToAnyFld(int dsc, NumberFormat fmt, string s) { Fields[dsc] = s; return true; }
    }

    [Collection("UI")]
    public class DialogPageTests
    {
        private readonly UiFixture _f;
        public DialogPageTests(UiFixture f) { _f = f; }

        // On the window thread: shows the dialog XML as a page and binds its first control to rec.
        internal static IBindable BindFirst(DemoMW mw, string xml, string name, DemoRecord rec, out GDialogPage page)
        {
            page = new GDialogPage(xml);
            mw.AddToContainer(name, page, ContainerIndex.MainWIdx);
            page.DsgData.AttachBindInfo(page.XmlDsgDoc.PageRoot);
            IBindable b = page.DsgData[1].BaseCtrl as IBindable;
            b.DscObj = rec;
            b.UseBindInfo(b.BindInfo.SetDscAndPosition());
            return b;
        }

        // A dialog XML renders into bound controls on the page; their values load from
        // and save to the bound data object.
        [Fact]
        public void DialogXmlRendersBoundControls()
        {
            const string xml = "<Root><Dialog><TabLabel>Part</TabLabel>" +
                "<TextBox DsgName=\"PartName\" Dsc=\"$N\"><BindTo/></TextBox><ListBox DsgName=\"Parts\"/></Dialog></Root>";
            DemoMW mw = _f.UI.MW;
            int dsc = new GSysString("$N").IntDsc();
            DemoRecord rec = new DemoRecord();
            rec.Fields[dsc] = "Gear";
            GDialogPage page = null;
            TextBox box = null;
            mw.Invoke(new MethodInvoker(() => box = (TextBox)BindFirst(mw, xml, "Part", rec, out page)));
            Assert.Equal("Part", page.TabLabel);
            Assert.Same(page, box.Parent);
            GListBox list = Assert.IsType<GListBox>(page.DsgData[2].BaseCtrl);
            Assert.Equal("Parts", list.DsgNameS);
            Assert.Equal("Gear", mw.Invoke(new System.Func<string>(() => box.Text)));
            mw.Invoke(new MethodInvoker(() =>
            {
                box.Text = "Shaft";
                ((IBindable)box).SaveBoundData();
            }));
            Assert.Equal("Shaft", rec.Fields[dsc]);
        }
    }
}
