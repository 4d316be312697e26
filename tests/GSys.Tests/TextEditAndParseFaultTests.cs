using System.Windows.Forms;
using GSys;
using Xunit;

namespace GSys.Tests
{
    [Collection("UI")]
    public class TextEditAndParseFaultTests
    {
        public TextEditAndParseFaultTests(UiFixture f) { }

        private class ValueBox : GSysValueBox
        {
            public void Key(Keys k) { OnKeyDown(new KeyEventArgs(k)); }
        }

        // Replace takes the match at the caret, also at the very start of the text.
        [Fact]
        public void ReplaceTakesTheMatchAtTheCaret()
        {
            using (GSysFRTextBox box = new GSysFRTextBox())
            {
                box.Text = "ab cd ab";
                box.SelectionStart = 0;
                box.Replace("ab", "X");
                Assert.Equal("X cd ab", box.Text);
            }
        }

        // F3 rounds the value just typed, not the one stored before.
        [Fact]
        public void F3RoundsTheTypedValue()
        {
            using (ValueBox box = new ValueBox())
            {
                box.Key(Keys.F8);
                box.Text = "5.37";
                box.Key(Keys.F3);
                Assert.Equal(5.4, box.Value, 6);
                box.Key(Keys.F4);
            }
        }

        // A number-like text that does not parse gives ok false instead of throwing.
        [Fact]
        public unsafe void MalformedRealAttributeIsNotOk()
        {
            GXmlElement x = GXmlElement.TopFromString("<Box Size=\"1.2.3\"/>");
            bool ok = true;
            x.NthAttrR4Value(1, &ok);
            Assert.False(ok);
        }
    }
}
