/*
 * Keeps named pens in a sorted list and serves them with a one-entry cache of the last pen handed
 * out. Unknown names are handled in three ways. GetPen with a brush creates a zero-width pen from
 * that brush, and names starting with P are decoded into colour, dash, width and alignment. Other
 * names give null, which the OrDef and OrLast variants replace with pen P1 or the cached pen.
 * AddPen also records the NoPen when a width is below Module1.MinPenWidth, and SetPenAtt changes
 * stored pens for every holder.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;

namespace GSys
{
    [DefaultMember("Item")]
    public class GPens : SortedList
    {
        /// <summary>
        /// Last pen served and a copy of its name; the name is compared by reference, not by
        /// content.
        /// </summary>
        private Pen _ActivePen;

        private GSysString _ActivePenName;

        /// <summary>
        /// Null until AddPen is called with a width below Module1.MinPenWidth.
        /// </summary>
        private Pen _NoPen;

        public void SetPenAtt(GSysString pna, float wdt, GSysString dstyle, GSysString aln)
        {
            int penIndex = IndexOfKey(pna);
            // An unknown name leaves everything unchanged.
            if (penIndex >= 0)
            {
                Pen penAt = GetPenAt(penIndex);
                penAt.Width = wdt;
                penAt.DashStyle = GetDashStyle(dstyle);
                penAt.Alignment = GetPenAln(aln);
            }
        }

        public unsafe void AddPen(KString* pna, KString* brsh, float wdt)
        {
            byte* brshText = *(byte**)((byte*)brsh + 16);
            byte* pnaText = *(byte**)((byte*)pna + 16);
            AddPen(new GSysString(pnaText), new GSysString(brshText), wdt);
        }

        public void AddPen(GSysString pna, GSysString brsh, float wdt)
        {
            int penIndex = IndexOfKey(pna);
            if (penIndex < 0)
            {
                SolidBrush solidBrush = Module1.GetBrushes().GetSolidBrush(brsh);
                // The width is made positive, but the original signed wdt is what is compared
                // below. So -2 builds a 2-wide pen that still becomes NoPen whenever MinPenWidth
                // is above -2.
                Pen pen = new Pen(solidBrush, (float)Math.Abs((double)wdt));
                AddNew(pna, pen);
                penIndex = IndexOfKey(pna);
            }
            // This also applies to an existing name, whose pen is not otherwise changed.
            if (wdt < Module1.MinPenWidth)
            {
                _NoPen = GetPenAt(penIndex);
            }
        }

        private Pen GetPen(GSysString pna)
        {
            Pen result = null;
            // An empty name returns null and leaves the cache alone.
            if (pna.Len() != 0u && !ReferenceEquals(_ActivePenName, pna))
            {
                int penIndex = IndexOfKey(pna);
                if (penIndex >= 0)
                {
                    result = GetPenAt(penIndex);
                    _ActivePen = result;
                    _ActivePenName = new GSysString(pna);
                }
                else if (pna.FirstChar() == 80u)
                {
                    GSysString colorName = new GSysString();
                    // The colour id is the raw character code, not its digit value.
                    int colorId = (int)pna.NthChar(2u);
                    Module1.GetColors().GetColorNameFromId(colorId, colorName);
                    Color color = Module1.GetColors().GetColor(colorName);
                    DashStyle dashStyle = DashStyle.Solid;
                    // Only the characters 2 to 5 change the style; any other keeps Solid.
                    switch ((int)pna.NthChar(3u) - 50)
                    {
                        case 0:
                            dashStyle = DashStyle.Dash;
                            break;
                        case 1:
                            dashStyle = DashStyle.DashDot;
                            break;
                        case 2:
                            dashStyle = DashStyle.DashDotDot;
                            break;
                        case 3:
                            dashStyle = DashStyle.Dot;
                            break;
                    }
                    float width = 0f;
                    // The characters 1 to 9 select the widths below; anything else leaves 0.
                    switch ((int)pna.NthChar(4u) - 49)
                    {
                        case 0:
                            width = 0.001f;
                            break;
                        case 1:
                            width = 0.15f;
                            break;
                        case 2:
                            width = 0.325f;
                            break;
                        case 3:
                            width = 0.5f;
                            break;
                        case 4:
                            width = 0.75f;
                            break;
                        case 5:
                            width = 1f;
                            break;
                        case 6:
                            width = 1.5f;
                            break;
                        case 7:
                            width = 2f;
                            break;
                        case 8:
                            width = 2.5f;
                            break;
                    }
                    PenAlignment alignment = PenAlignment.Center;
                    // Only the characters 2 to 5 change the alignment; any other keeps Center.
                    switch ((int)pna.NthChar(5u) - 50)
                    {
                        case 0:
                            alignment = PenAlignment.Inset;
                            break;
                        case 1:
                            alignment = PenAlignment.Left;
                            break;
                        case 2:
                            alignment = PenAlignment.Outset;
                            break;
                        case 3:
                            alignment = PenAlignment.Right;
                            break;
                    }
                    Pen pen = new Pen(color, width);
                    pen.DashStyle = dashStyle;
                    pen.Alignment = alignment;
                    // The new pen is stored, so later lookups of the same name find it in the
                    // table instead of decoding it again.
                    AddNew(pna, pen);
                    int index = IndexOfKey(pna);
                    result = GetPenAt(index);
                    _ActivePen = result;
                    // A copy of the caller's object is cached here, so later changes to that string
                    // do not affect the cached key.
                    _ActivePenName = new GSysString(pna);
                }
            }
            else
            {
                result = _ActivePen;
            }
            return result;
        }

        public Pen GetPen()
        {
            // P1 goes through the private lookup: it is found if registered, otherwise decoded as
            // a P name.
            GSysString pna = new GSysString("P1");
            return GetPen(pna);
        }

        public Pen GetPen(GSysString pna, GSysString brsh)
        {
            Pen result;
            if (ReferenceEquals(_ActivePenName, pna))
            {
                result = _ActivePen;
            }
            else
            {
                int penIndex = IndexOfKey(pna);
                // Unlike the private GetPen, an unknown name here always gets a new width-0 pen
                // from the brush, and empty or P names get no special handling.
                if (penIndex < 0)
                {
                    Pen pen = new Pen(Module1.GetBrushes().GetSolidBrush(brsh), 0f);
                    AddNew(pna, pen);
                    penIndex = IndexOfKey(pna);
                }
                result = GetPenAt(penIndex);
                _ActivePen = result;
                _ActivePenName = new GSysString(pna);
            }
            return result;
        }

        public unsafe Pen GetPenOrNil(KString* pna)
        {
            // Uses the same offset-16 text pointer read as the other KString overloads.
            byte* text = *(byte**)((byte*)pna + 16);
            return GetPenOrNil(new GSysString(text));
        }

        public Pen GetPenOrNil(GSysString pna)
        {
            Pen result = null;
            if (pna.Len() != 0u)
            {
                result = GetPen(pna);
            }
            return result;
        }

        public unsafe Pen GetPenOrDef(KString* pna)
        {
            byte* text = *(byte**)((byte*)pna + 16);
            return GetPenOrDef(new GSysString(text));
        }

        public Pen GetPenOrDef(GSysString pna)
        {
            Pen pen = GetPenOrNil(pna);
            if (pen == null)
            {
                pen = GetPen();
            }
            return pen;
        }

        public unsafe Pen GetPenOrLast(KString* pna)
        {
            byte* text = *(byte**)((byte*)pna + 16);
            return GetPenOrLast(new GSysString(text));
        }

        public Pen GetPenOrLast(GSysString pna)
        {
            Pen pen = GetPenOrNil(pna);
            if (pen == null)
            {
                // May be null if no pen has been served yet.
                pen = _ActivePen;
            }
            return pen;
        }

        public Pen NoPen()
        {
            return _NoPen;
        }

        public static unsafe DashStyle GetDashStyle(KString* dstyle)
        {
            byte* text = *(byte**)((byte*)dstyle + 16);
            return GPens.GetDashStyle(new GSysString(text));
        }

        public static DashStyle GetDashStyle(GSysString dstyle)
        {
            // Keywords sit in 11-character slots, and positions 1 to 4 map to the styles below; no
            // match gives Solid.
            GSysString names = new GSysString("DASHDOTDOT DASHDOT    DASH       DOT        ");
            DashStyle dashStyle = DashStyle.Solid;
            switch ((int)names.Index(dstyle, 0u, 1u))
            {
                case 1:
                    dashStyle = DashStyle.DashDotDot;
                    break;
                case 2:
                    dashStyle = DashStyle.DashDot;
                    break;
                case 3:
                    dashStyle = DashStyle.Dash;
                    break;
                case 4:
                    dashStyle = DashStyle.Dot;
                    break;
            }
            return dashStyle;
        }

        public static unsafe PenAlignment GetPenAln(KString* aln)
        {
            byte* text = *(byte**)((byte*)aln + 16);
            return GPens.GetPenAln(new GSysString(text));
        }

        public static PenAlignment GetPenAln(GSysString aln)
        {
            // Keywords sit in 7-character slots at positions 1 to 5; both no match and CENTER give
            // Center.
            GSysString names = new GSysString("CENTER INSET  LEFT   OUTSET RIGHT  ");
            PenAlignment penAlignment = PenAlignment.Center;
            switch ((int)names.Index(aln, 0u, 1u))
            {
                case 1:
                    penAlignment = PenAlignment.Center;
                    break;
                case 2:
                    penAlignment = PenAlignment.Inset;
                    break;
                case 3:
                    penAlignment = PenAlignment.Left;
                    break;
                case 4:
                    penAlignment = PenAlignment.Outset;
                    break;
                case 5:
                    penAlignment = PenAlignment.Right;
                    break;
            }
            return penAlignment;
        }

        private Pen GetPenAt(int at)
        {
            // A value that is not a Pen comes back as null.
            return GetByIndex(at) as Pen;
        }

        private void AddNew(GSysString pna, Pen pen)
        {
            // The key is copied, so a caller who later changes its string cannot alter a stored
            // key and upset the list's sort order.
            Add(new GSysString(pna), pen);
        }
    }
}
