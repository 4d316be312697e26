/*
 * Checks a Caret attached to a plain Control subclass on a shown form: positions are clamped and
 * raise PositionChanged, and key events switch between insert and overwrite mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Drareno.Tests
{
    public class CaretTests
    {
        /// <summary>
        /// Bare control whose Key method passes a key straight to OnKeyDown, which raises KeyDown
        /// as a real key press would but needs no keyboard message.
        /// </summary>
        class Editor : Control
        {
            public void Key(Keys k) { OnKeyDown(new KeyEventArgs(k)); }
        }

        // The caret of an owner-drawn editor follows its control: positions stay inside it,
        // moves are announced, and Insert toggles insert/overwrite mode.
        [Fact]
        public void CaretFollowsItsControl()
        {
            var ed = new Editor { Size = new Size(200, 100) };
            using (var form = new Form())
            using (var caret = new Caret(ed))
            {
                form.Controls.Add(ed);
                form.Show();
                ed.Focus();
                int moves = 0;
                caret.PositionChanged += delegate { moves++; };
                // Both coordinates are out of range: x -5 clamps to 0 and y 1000 clamps to 100,
                // the editor's height rather than height minus one.
                caret.Position = new Point(-5, 1000);
                Assert.Equal(new Point(0, 100), caret.Position);
                caret.ChangePos(30, 40);
                Assert.Equal(new Point(30, 40), caret.Position);
                Assert.Equal(2, moves);

                caret.ObserveKeyDown = true;
                ed.Key(Keys.Insert);
                Assert.Equal(CaretMode.OverwriteMode, caret.CaretMode);
                // With Shift held, Insert leaves the mode unchanged; only the plain key toggles
                // it.
                ed.Key(Keys.Insert | Keys.Shift);
                Assert.Equal(CaretMode.OverwriteMode, caret.CaretMode);
                ed.Key(Keys.Insert);
                Assert.Equal(CaretMode.InsertMode, caret.CaretMode);
            }
        }
    }
}
