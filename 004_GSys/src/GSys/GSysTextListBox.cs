/*
 * A list box meant to sit inside a GSysPopupForm: typed characters and double-clicks end the
 * parent dialog with a DialogResult, and the last typed character is kept as TermChar. Items are
 * plain strings or GStrValPair objects, depending on UsePairs. A private second ListBox records
 * selected items in the order they were picked, so the "Nth selected" accessors count by pick
 * order, not list position. Mouse-down and most preview keys prune or clear that record before the
 * base handlers update the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GSys
{
    public class GSysTextListBox :  System.Windows.Forms.ListBox
    {
        /// <summary>
        /// Id passed to Module1.LogFatalError when a pair or string accessor is used in the wrong
        /// UsePairs mode.
        /// </summary>
        private const DrareNoClassId kFuncClaId = (DrareNoClassId)58749;

        public GSysTextListBox() : base()
        {
            InitInst();
        }

        /// <summary>
        /// Character code of the last key seen by OnKeyPress, or 0 after NoTermChar, which the
        /// constructor calls.
        /// </summary>
        public int TermChar { get { return _TermChar; } }

        /// <summary>
        /// Setting this clears both lists first, since each mode's accessors use "as" casts to the
        /// other item type and would only return null for leftover items; true binds display and
        /// value to GStrValPair's DispMbr and Val.
        /// </summary>
        public bool UsePairs
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return _UsePairs; }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                ClearItems();
                _UsePairs = value;
                if (value)
                {
                    DisplayMember = "DispMbr";
                    ValueMember = "Val";
                }
                else
                {
                    DisplayMember = "";
                    ValueMember = "";
                }
            }
        }

        public void AddString(String s)
        {
            Items.Add(s);
        }

        public void AddStrObjPair(String s, Object o)
        {
            Items.Add(new GStrValPair(s, o));
        }
        public void AddStrI4Pair(String s, int i)
        {
            Items.Add(new GStrValPair(s, i));
        }

        /// <summary>
        /// The selection record is cleared too, otherwise Nth-selected lookups could return items
        /// no longer in the list.
        /// </summary>
        public void ClearItems()
        {
            Items.Clear();
            _SelectionListBox.Items.Clear();
        }

        public void NoTermChar()
        {
            _TermChar = 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetSelI4Val(int* v)
        {
            return GetNthSelI4Val(1, v);
        }

        /// <summary>
        /// n is 1-based in pick order; *v is written only when a pair is found and is left
        /// untouched otherwise. In string mode the error is logged, and if logging returns, the
        /// cast in GetNthSelPair yields null, so the result is false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetNthSelI4Val(uint n, int* v)
        {
            if (!_UsePairs)
            {
                Module1.LogFatalError(kFuncClaId, 1, 0);
                // implicit fall to end
            }
            Boolean retVal;
            GStrValPair pair = GetNthSelPair(n);
            if (pair == null)
                retVal = false;
            else
                retVal = true;
            if (retVal) v[0] = pair.I4Val;
            return retVal;
        }

        public String GetFirstSelStrVal()
        {
            return GetNthSelStrVal(1);
        }

        /// <summary>
        /// Example: items A, B, C with B picked and then A; n = 2 returns A's value, and n = 3
        /// returns null.
        /// </summary>
        public String GetNthSelStrVal(uint n)
        {
            String s = null;

            if (_UsePairs)
            {
                GStrValPair pair = GetNthSelPair(n);

                if (pair != null)
                    s = pair.StringVal;
            }
            else
            {
                s = GetNthSelString(n);
                // implicit fall to end
            }
            return s;
        }

        /// <summary>
        /// Depends only on the list holding exactly one item, not on the selection; any other count
        /// gives null.
        /// </summary>
        public String GetDispMbrOne()
        {
            String s = null;
            GStrValPair pair;
            
            if (Items.Count == 1)
            {
                if (_UsePairs)
                {
                    pair = Items[0] as GStrValPair;
                    if (pair != null)
                        s = pair.DispMbr;
                    // implicit fall to end
                }
                else
                {
                    s = Items[0] as String;
                    // implicit fall to end
                }
            }
            return s;
        }

        public String GetFirstSelDispMbr()
        {
            return GetNthSelDispMbr(1);
        }

        public String GetNthSelDispMbr(uint n)
        {
            String s = null;

            if (_UsePairs)
            {
                GStrValPair pair = GetNthSelPair(n);

                if (pair != null)
                    s = pair.DispMbr;
            }
            else
            {
                s = GetNthSelString(n);
                // implicit fall to end
            }
            return s;
        }

        /// <summary>
        /// Handled is set first, so a character passes through this switch once. TermChar is
        /// recorded before mapping: char 2 or Esc gives Cancel, Enter gives OK, Space gives Yes,
        /// Backspace gives No, and any other character gives Abort.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs ea)
        {
            char keyChar;

            if (!ea.Handled)
            {
                ea.Handled = true;
                keyChar = ea.KeyChar;
                _TermChar = (int)ea.KeyChar;
                switch (keyChar)
                {
                    case '\x02':
                    case (char)Keys.Escape:
                        TryExit(DialogResult.Cancel);
                        break;
                    case (char)Keys.Enter:
                        TryExit(DialogResult.OK);
                        break;
                    case (char)Keys.Space:
                        TryExit(DialogResult.Yes);
                        break;
                    case (char)Keys.Back:
                        TryExit(DialogResult.No);
                        break;
                    default:
                        TryExit(DialogResult.Abort);
                        break;
                }
            }
            base.OnKeyPress(ea);
        }

        /// <summary>
        /// Same result as Space.
        /// </summary>
        protected override void OnDoubleClick(EventArgs ea)
        {
            TryExit(DialogResult.Yes);
            base.OnDoubleClick(ea);
        }

        /// <summary>
        /// Appends only items not yet recorded, so the record keeps first-pick order; selecting A
        /// and then extending to C gives [A, C]. Contains uses Equals, so equal items are recorded
        /// once. _backwards, false from InitInst, would walk SelectedItems from the end.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs ea)
        {
            int i;
            Object o;

            if (_backwards)
            {
                i = SelectedItems.Count - 1;
                while (i >= 0)
                {
                    o = SelectedItems[i];
                    if (!_SelectionListBox.Items.Contains(o))
                        _SelectionListBox.Items.Add(o);
                    --i;
                }
            }
            else
            {
                for (i = 0; i < SelectedItems.Count; ++i)
                {
                    o = SelectedItems[i];
                    if (!_SelectionListBox.Items.Contains(o))
                        _SelectionListBox.Items.Add(o);
                }
            }
            base.OnSelectedIndexChanged(ea);
        }

        /// <summary>
        /// GetSelected still reflects the state before this click, so this drops items that earlier
        /// actions deselected, keeping the record in step with the selection.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs ea)
        {
            int i;
            Object o;

            _mPos = ea.Location;
            for (i = 0; i < Items.Count; ++i)
            {
                o = Items[i];
                if (GetSelected(i) == false && _SelectionListBox.Items.Contains(o))
                {
                    _SelectionListBox.Items.Remove(o);
                }
            }
            base.OnMouseDown(ea);
        }

        /// <summary>
        /// The record survives Space, Backspace and Enter, which OnKeyPress turns into exits, and
        /// lone Shift or Ctrl. It also survives Shift+Up/Down, which extend the selection, and Up
        /// on the first or Down on the last item, which do not move it. Any other key, such as
        /// plain Down mid-list, clears it, and OnSelectedIndexChanged rebuilds it from the new
        /// selection.
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs ea)
        {
            if (ea.KeyCode != Keys.Space && ea.KeyCode != Keys.Back
                    && ea.KeyCode != Keys.Return
                    && ea.KeyCode != Keys.ShiftKey && ea.KeyCode != Keys.ControlKey
                    && (ea.KeyCode != Keys.Up || !ea.Shift)
                    && (ea.KeyCode != Keys.Down || !ea.Shift)
                    && (ea.KeyCode != Keys.Up || this.SelectedIndex != 0)
                    && (ea.KeyCode != Keys.Down
                    || this.SelectedIndex != (Items.Count - 1)))
            {
                _SelectionListBox.Items.Clear();
            }
            base.OnPreviewKeyDown(ea);
        }

        /// <summary>
        /// _SelectionListBox must exist before UsePairs is set, because the setter's ClearItems
        /// clears it.
        /// </summary>
        private void InitInst()
        {
            this.Text = "TextListBox";
            _backwards = false;
            _SelectionListBox = new System.Windows.Forms.ListBox();
            _mPos = new System.Drawing.Point();
            this.Font = Module1.GetFonts().GetFontOrDef(new GSysString("B"), -9.0f);
            this.UsePairs = true;
            this.NoTermChar();
        }

        /// <summary>
        /// Only a direct GSysPopupForm parent is ended; under any other parent, keys just update
        /// TermChar.
        /// </summary>
        private void TryExit(DialogResult drs)
        {
            GSysPopupForm ppFrm;

            ppFrm = Parent as GSysPopupForm;
            if (ppFrm != null)
                ppFrm.EndDialog(drs);
        }

        /// <summary>
        /// Reads record slot n - 1. Returns null when the record is empty, n exceeds its count, or
        /// the item is not a GStrValPair.
        /// </summary>
        private unsafe GStrValPair GetNthSelPair(uint n)
        {
            Boolean retVal;
            uint cnt;
            GStrValPair pair = null;

            if (!_UsePairs)
            {
                Module1.LogFatalError(kFuncClaId, 1, 0);
                // implicit fall to end
            }
            cnt = (uint)_SelectionListBox.Items.Count;
            if (cnt > 0 && n <= cnt)
                retVal = true;
            else
                retVal = false;
            if (retVal)
            {
                pair = _SelectionListBox.Items[(int)n - 1] as GStrValPair;
                // implicit fall to return
            }
            return pair;
        }

        /// <summary>
        /// String-mode counterpart of GetNthSelPair, with the same bounds check and a String cast.
        /// </summary>
        private unsafe String GetNthSelString(uint n)
        {
            Boolean retVal;
            uint cnt;
            String s = null;

            if (_UsePairs)
            {
                Module1.LogFatalError(kFuncClaId, 1, 0);
                // implicit fall to end
            }
            cnt = (uint)_SelectionListBox.Items.Count;
            if (cnt > 0 && n <= cnt)
                retVal = true;
            else
                retVal = false;
            if (retVal)
            {
                s = _SelectionListBox.Items[(int)n - 1] as String;
                // implicit fall to return
            }
            return s;
        }

        private bool _UsePairs;
        private int _TermChar;
        /// <summary>
        /// Holds selected items in pick order; only its Items collection is used.
        /// </summary>
        private ListBox _SelectionListBox;
        private bool _backwards;
        private Point _mPos;
    }
}
