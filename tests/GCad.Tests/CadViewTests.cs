using System.Runtime.InteropServices;
using System.Xml;
using Apl;
using GCad;
using OCAS;
using Xunit;
using static GCadJobTests;

// The CAD session's XML and the section lines, through the GCad classes as the views use them.
public unsafe class CadViewTests
{
    static CadViewTests() { KernelStart.SetInstDir(); GQ6Static.InitInst("Apl"); }


    // The session's XML lists each document with its name and file.
    [Fact]
    public void SessionXml_ListsDocumentsWithNameAndFile()
    {
        GSession s = GCadStatic.Session();
        s.AddDoc(K("XmlDoc"), K("xml.step"));
        XmlDocument x = GSessionXmlFormat.Format(s);
        XmlElement d = (XmlElement)x.SelectSingleNode("/Root/Doc[@Name='XmlDoc']");
        Assert.NotNull(d);
        Assert.Equal("xml.step", d.GetAttribute("File"));
    }

    // The file name stored in a group's XML is read back from it.
    [Fact]
    public void GroupXml_FileNameIsReadBack()
    {
        XmlDocument x = GGroupXmlFormat.Format(GCadStatic.Session().AddDoc(K("GrpDoc"), K("grp.step")));
        KFileName f = default(KFileName);
        f.Buffer = (char*)Marshal.StringToHGlobalUni("grp.step");
        GGroupXmlFormat.SetFile(x, &f);
        Marshal.FreeHGlobal((System.IntPtr)f.Buffer);
        string file = null;
        GGroupXmlFormat.GetFile(x, ref file);
        Assert.Equal("grp.step", file);
    }

    // A section line is built and shown in the viewer with the line pool.
    [Fact]
    public void SectionLine_IsBuiltAndShown()
    {
        GPrsSecLine sec = new GPrsSecLine();
        GCadLinAry pool = new GCadLinAry();
        pool.AddSecLine(sec);
        GViewer v = new GViewer();
        v.VisuDisplayLnAry(pool);
        Assert.True(v.IsDisplayed(pool.GetObjToDsp()));
    }
}
