/*
 * Tests the GSys global services, the string, XML and byte-array helpers, and GFifo. The class
 * joins the "UI" collection, so it never runs in parallel with the other UI tests and shares their
 * fixture. Each test builds its own objects, but the font, colour and brush tables come from the
 * static GSysDllStatic.Static and are shared by every test.
 */
using System.Threading;
using GSys;
using Xunit;

namespace GSys.Tests
{
    [Collection("UI")]
    public class ServicesTests
    {
        public ServicesTests(UiFixture f) { }

        // The global services hand out fonts, colours, fill brushes and number formats by name.
        [Fact]
        public void GlobalServicesResolveNames()
        {
            GSysStatic st = GSysDllStatic.Static;
            // A negative size still gives a font of 12 points, and the test expects it to be bold.
            System.Drawing.Font f = st.Fonts.GetFontOrDef(new GSysString("AB"), -12f);
            Assert.True(f.Bold);
            Assert.Equal(12f, f.Size);
            // The colour is given as comma-separated red, green and blue values, and is later
            // looked up by its name "Warn".
            st.Colors.AddColor(new GSysString("Warn"), new GSysString("255,128,0"));
            Assert.Equal(System.Drawing.Color.FromArgb(255, 128, 0).ToArgb(), st.Colors.GetColor(new GSysString("Warn")).ToArgb());
            NumberFormat fmt = new NumberFormat(new GSysString("P2"));
            fmt.RealPrecision = 2;
            fmt.RealWidth = 8;
            // "-1.50" has five characters and is right-aligned in a width of 8, so three leading
            // blanks come first.
            Assert.Equal("   -1.50", fmt.FormatR8(-1.5));
            st.Brushes.DfnFillBrush(1u, new GSysString("Horizontal"), new GSysString("Warn"), new GSysString(""));
            // An empty second-colour name still gives a hatch brush with the named style.
            Assert.Equal(System.Drawing.Drawing2D.HatchStyle.Horizontal, st.Brushes.GetHillBrush().HatchStyle);
            // A second colour is looked up by name in the colour table too.
            st.Brushes.DfnFillBrush(1u, new GSysString("Horizontal"), new GSysString("Warn"), new GSysString("Warn"));
            Assert.Equal(System.Drawing.Color.FromArgb(255, 128, 0).ToArgb(), st.Brushes.GetHillBrush().BackgroundColor.ToArgb());
        }

        // Strings, XML attributes and byte arrays (zip and the password hash).
        [Fact]
        public void StringsXmlAndByteArrays()
        {
            GSysString s = new GSysString("ab");
            // The value 2.5 is written three characters wide from the fourth column, so "ab" is
            // padded with one blank and becomes "ab 2.5".
            s.FormatAt(4u, 2.5, 0u, 3u, true);
            Assert.Equal("ab 2.5", s.Value);
            // The search ignores case. The 2 it returns is the place of "INSET" among the
            // blank-separated words, not its character offset.
            Assert.Equal(2u, new GSysString("CENTER INSET  LEFT   ").Index(new GSysString("inset"), 0u, 1u));
            GXmlElement x = GXmlElement.TopFromString("<Box Rows=\"6\" Size=\"2.5\">x</Box>");
            Assert.Equal(6, x.GetI4Attr("Rows", 0));
            Assert.Equal(9, x.GetI4Attr("Cols", 9));
            GSysByteArray a = new GSysByteArray();
            string text = new string('q', 500);
            // Zip returns the compressed size. 500 copies of one character shrink below 100 bytes,
            // and unzipping gives the same text back.
            Assert.True(a.Zip(text) < 100u);
            Assert.Equal(text, a.UnZipToString());
            // The hash is written as 64 hex digits.
            Assert.Equal(64, new GSysByteArray().ToHashedHexString("pwd").Length);
        }

        // A fifo hands items from one thread to another in order.
        [Fact]
        public void FifoPassesItemsBetweenThreads()
        {
            GFifo q = new GFifo();
            // The producer thread enqueues while the test thread is already blocked in Dequeue,
            // each call waiting with a timeout of 5000.
            Thread t = new Thread(() => { q.Enqueue("a"); q.Enqueue("b"); });
            t.Start();
            Assert.Equal("a", q.Dequeue(5000));
            Assert.Equal("b", q.Dequeue(5000));
            t.Join();
            Assert.True(q.Empty());
        }
    }
}
