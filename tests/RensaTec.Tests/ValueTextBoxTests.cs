/*
 * Checks that ValueTextBox reads and writes a dot decimal separator under a comma culture, and
 * restores the thread culture in finally.
 */
using System.Globalization;
using System.Threading;
using Xunit;

namespace RensaTec.Tests
{
    public class ValueTextBoxTests
    {
        [Fact]
        public void ValueReadsAndWritesADotUnderACommaCulture()
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                ValueTextBox b = new ValueTextBox { Minimum = -100, Maximum = 100 };
                b.Text = "12.5";
                Assert.Equal(12.5, b.Value);
                b.Value = 2.25;
                // The value is written with three decimals.
                Assert.Equal("2.250", b.Text);
            }
            finally { Thread.CurrentThread.CurrentCulture = old; }
        }
    }
}
