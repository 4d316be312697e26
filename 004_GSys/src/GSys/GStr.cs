/*
 * Walks a cursor over the characters of a GSysString for parsing. The cursor _p visits positions 1
 * to Len(); reading methods return the character there as a uint, and 0 once _p passes Len(), so 0
 * doubles as the end marker. Moving methods usually return the new current character, so callers
 * can test and advance in one call. _erc records the last failed expectation for IsOk to report
 * until SetOk, ReSize or Init clears it. Negative moves that would reach position 0 or below go to
 * Module1.LogFatalError.
 */
namespace GSys
{
    using System.Diagnostics.CodeAnalysis;

    public class GStr : GSysString
    {
        /// <summary>
        /// Error code, where 0 means ok. VfyNotAtEoL sets 1, SkipChr and SkipChrSpa set 2,
        /// FlagZeroLen sets 9 and VfyAtEoL sets 10.
        /// </summary>
        private int _erc;

        /// <summary>
        /// Cursor position; any value above Len() means the end of the text.
        /// </summary>
        private uint _p;

        public GStr(GSysString b)
            : base(b)
        {
            this._erc = 0;
            this._p = 0;
            // Puts the cursor on position 1, the first character.
            this.Advance(1);
        }

        public GStr(GStr b)
            : base((GSysString)b)
        {
            this._erc = 0;
            this._p = 0;
            this.Advance(1);
        }

        public unsafe GStr(byte* b)
            : base(b)
        {
            this._erc = 0;
            this._p = 0;
            this.Advance(1);
        }

        /// <summary>
        /// Unlike the other constructors, this one leaves the cursor at 0 rather than on the first
        /// character.
        /// </summary>
        public GStr()
            : base()
        {
            this._erc = 0;
            this._p = 0;
        }

        public virtual int P
        {
            get { return (int)this._p; }
            set { this._p = (uint)value; }
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool IsOk()
        {
            return this._erc == 0;
        }

        public void SetOk()
        {
            this._erc = 0;
        }

        public void SetError(int err)
        {
            this._erc = err;
        }

        /// <summary>
        /// Cursor and error are reset before the base resize, so no stale position outlives the new
        /// length.
        /// </summary>
        public void ReSize(uint l)
        {
            this._p = 0;
            this._erc = 0;
            base.ReSize(l);
        }

        /// <summary>
        /// Returns this so the cleared string can be used in the same expression.
        /// </summary>
        public GStr Init()
        {
            this._p = 0;
            this.ClearChars();
            this._erc = 0;
            return this;
        }

        public uint FirstChar()
        {
            this._p = 0;
            return this.Advance(1);
        }

        /// <summary>
        /// Rewinds to position 1 and returns the first character above code 32, or 0 for a blank
        /// line.
        /// </summary>
        public uint InitParse()
        {
            this._p = 0;
            this.Advance(1);
            return this.SkipSpaces();
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool AtEndOfLine()
        {
            // Tests the same condition as VfyAtEoL without touching _erc.
            return this._p > this.Len();
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool VfyNotAtEoL()
        {
            bool f = this._p <= this.Len();
            if (!f)
            {
                this._erc = 1;
            }
            return f;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool VfyAtEoL()
        {
            bool f = this._p > this.Len();
            if (!f)
            {
                this._erc = 10;
            }
            return f;
        }

        /// <summary>
        /// Skips trailing spaces and treats anything left on the line as fatal.
        /// </summary>
        public unsafe void AssAtEoL()
        {
            if (this.SkipSpaces() != 0)
            {
                Module1.LogFatalError(DrareNoClassId.clsid_GStr, 1, null);
            }
        }

        /// <summary>
        /// Moves the cursor to i and returns the character there; an i above Len() is kept and
        /// reads as 0.
        /// </summary>
        public uint Pos(uint i)
        {
            this._p = i;
            uint t, n = this._p;
            return (uint)(t = n > this.Len() ? 0 : this.Val(n));
        }

        public uint Pos()
        {
            return this._p;
        }

        private uint Get(uint at)
        {
            return at > this.Len() ? 0u : this.Val(at);
        }

        public uint Get()
        {
            uint t, n = this._p;
            return (uint)(t = n > this.Len() ? 0 : this.Val(n));
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool NextCharIs(int o, uint ic)
        {
            // The test adds a uint and an int as a long, so it sees the true signed sum. The uint
            // addition below then wraps in the default unchecked context, so _p 5 with o -2 reads
            // position 3 without moving the cursor.
            if (o < 0)
            {
                if (this._p + o <= 0)
                {
                    Module1.LogFatalError(DrareNoClassId.clsid_GStr, 1, null);
                }
            }
            uint n = this._p + (uint)o;
            uint t = (n <= this.Len()) ? this.Val(n) : 0;
            return (t == ic);
        }

        public unsafe uint NextCharIs(int o)
        {
            if (o < 0)
            {
                if (this._p + o <= 0)
                {
                    Module1.LogFatalError(DrareNoClassId.clsid_GStr, 1, null);
                }
            }
            uint n = this._p + (uint)o;
            return (n <= this.Len()) ? this.Val(n) : 0;
        }

        /// <summary>
        /// Advances by i but clamps at Len()+1, one past the end. With Len() 10 and _p 8, MoveP(5)
        /// stops at 11 and returns true.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool MoveP(uint i)
        {
            uint b, a;
            this._p = this._p + i;
            a = this._p;
            b = a < (this.Len() + 1) ? a : this.Len() + 1;
            this._p = b;
            return this._p > this.Len();
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool StrIs(GSysString b)
        {
            uint t = this._p;
            return this.EqualTo(b, t);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool StrIs(byte* b)
        {
            GSysString a;
            uint t = this._p;
            a = new GSysString(b);
            return (this.EqualTo(a, t));
        }

        /// <summary>
        /// Compares at the cursor and, on a match, moves past b.Len() characters.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool StrIsSkip(GSysString b)
        {
            uint t;
            bool f;
            t = this._p;
            f = this.EqualTo(b, t);
            if (f)
            {
                this.MoveP(b.Len());
            }
            return f;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool StrIsSkip(byte* b)
        {
            byte* p;
            uint i;
            uint t;
            bool f;
            GSysString a;
            t = this._p;
            a = new GSysString(b);
            f = this.EqualTo(a, t);
            if (f)
            {
                // Counts bytes up to the zero terminator to get the match length; a null b gives 0
                // and leaves the cursor in place.
                i = 0;
                if (b != null)
                {
                    p = b;
                    if (*p != 0)
                    {
                        do
                        {
                            ++p;
                        }
                        while (*p != 0);
                    }
                    i = (uint)(int)(p - b);
                }
                this.MoveP(i);
            }
            return f;
        }

        /// <summary>
        /// Does the same match and skip as StrIsSkip(byte*).
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SkipString(byte* b)
        {
            byte* p;
            uint i;
            uint t;
            bool f;
            GSysString a;
            t = this._p;
            a = new GSysString(b);
            f = this.EqualTo(a, t);
            if (f)
            {
                i = 0;
                if (b != null)
                {
                    p = b;
                    if (*p != 0)
                    {
                        do
                        {
                            ++p;
                        }
                        while (*p != 0);
                    }
                    i = (uint)(int)(p - b);
                }
                this.MoveP(i);
            }
            return f;
        }

        /// <summary>
        /// Treats every code up to 32 as a space and stops on the first higher code or on 0. If the
        /// cursor already reads 0, it returns 0 without moving.
        /// </summary>
        public uint SkipSpaces()
        {
            uint a, t;
            uint n = this._p;
            t = n > this.Len() ? 0 : this.Val(n);
            a = t;
            if (t != 0)
            {
                while (a <= 32)
                {
                    a = this.Advance(1);
                    if (a == 0)
                        break;
                }
            }
            return a;
        }

        /// <summary>
        /// On a mismatch, sets _erc to 2, leaves the cursor and returns the current character. On a
        /// match, moves one step and returns the next character.
        /// </summary>
        public uint SkipChr(uint chr)
        {
            uint r, t, n;
            n = this._p;
            t = n > this.Len() ? 0u : (uint)this.Val(n);
            r = t;
            n = this._p;
            this._erc = 0;
            if ((n > this.Len() ? 0 : (uint)this.Val(n)) != chr)
            {
                this._erc = 2;
            }
            else
            {
                r = this.SkipChr();
            }
            return r;
        }

        public uint SkipChr()
        {
            uint n = ++this._p;
            return n > this.Len() ? 0 : this.Val(n);
        }

        /// <summary>
        /// Works like SkipChr(chr), but after a match it also skips the spaces that follow.
        /// </summary>
        public uint SkipChrSpa(uint chr)
        {
            uint r, t, n;
            n = this._p;
            t = n > this.Len() ? 0 : this.Val(n);
            r = t;
            n = this._p;
            this._erc = 0;
            if ((n > this.Len() ? 0 : this.Val(n)) != chr)
            {
                this._erc = 2;
            }
            else
            {
                ++this._p;
                r = this.SkipSpaces();
            }
            return r;
        }

        public uint SkipChrSpa()
        {
            ++this._p;
            return this.SkipSpaces();
        }

        /// <summary>
        /// Skips leading spaces first, then returns the value from SkipChrSpa. A mismatch therefore
        /// still sets _erc to 2, with the cursor on the unexpected character.
        /// </summary>
        public uint SkipSpaChrSpa(uint chr)
        {
            uint a;
            a = this.SkipSpaces();
            return this.SkipChrSpa(chr);
        }

        /// <summary>
        /// Steps over whatever character follows the spaces, without checking it.
        /// </summary>
        public uint SkipSpaChrSpa()
        {
            uint a;
            a = this.SkipSpaces();
            ++this._p;
            return this.SkipSpaces();
        }

        /// <summary>
        /// Expects 0x2C between optional spaces, with the same error rule as SkipChrSpa.
        /// </summary>
        public uint SkipSpaCmaSpa()
        {
            uint a;
            a = this.SkipSpaces();
            return this.SkipChrSpa(0x2C);
        }

        public uint SkipSpaEqlSpa()
        {
            uint a;
            a = this.SkipSpaces();
            return this.SkipChrSpa(0x3D);
        }

        /// <summary>
        /// Consumes a pair of ':' characters when present and returns 1, otherwise 0. Spaces after
        /// the cursor are skipped either way.
        /// </summary>
        public uint Skip2ddtSpa()
        {
            bool f;
            uint n;
            n = this._p;
            f = (n <= this.Len()) && (this.Val(n) == ':') && ((byte)this.Val(n + 1) == ':');
            if (f)
            {
                this._p += 2;
            }
            this.SkipSpaces();
            return f ? 1u : 0u;
        }

        /// <summary>
        /// Unlike SkipChrSpa, a mismatch sets no error; the cursor is left on the first non-space
        /// character.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool ChrSkipped(uint ch)
        {
            bool f = false;
            uint n;
            this.SkipSpaces();
            n = this._p;
            if ((n <= this.Len()) && (this.Val(n) == ch))
            {
                this._p = this._p + 1;
                this.SkipSpaces();
                f = true;
            }
            return f;
        }

        /// <summary>
        /// Moves the cursor past spaces but does not consume the 0x2C.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool TestCma()
        {
            return this.SkipSpaces() == 0x2C;
        }

        /// <summary>
        /// Returns 2 on a mismatch, the same code SkipChr would store, but leaves _erc unchanged.
        /// </summary>
        public int TestChar(uint ic)
        {
            uint t, n = this._p;
            t = n > this.Len() ? 0 : this.Val(n);
            return t != ic ? 2 : 0;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool CharIs(uint ic)
        {
            uint t, n = this._p;
            t = n > this.Len() ? 0 : this.Val(n);
            return (t == ic);
        }

        public uint NextChar()
        {
            return this.Advance(1);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public unsafe uint Advance(int i)
        {
            uint n;
            // Negative steps are checked with signed arithmetic before the uint addition wraps
            // back, so Advance(-1) at _p 1 reaches LogFatalError.
            if (i < 0)
            {
                if (this._p + i <= 0)
                {
                    Module1.LogFatalError(DrareNoClassId.clsid_GStr, 1, null);
                }
            }
            n = this._p = this._p + (uint)i;
            return n > this.Len() ? 0 : this.Val(n);
        }

        /// <summary>
        /// Reads one position ahead without moving and keeps only the low byte.
        /// </summary>
        public uint Peek()
        {
            uint n = this._p + 1;
            return (byte)this.Val(n);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public unsafe uint Peek(int i)
        {
            if (i < 0)
            {
                if (this._p + i <= 0)
                {
                    Module1.LogFatalError(DrareNoClassId.clsid_GStr, 1, null);
                }
            }
            uint n = this._p + (uint)i;
            return (byte)this.Val(n);
        }

        /// <summary>
        /// Looks ahead i positions and past any spaces, then restores the cursor, so only the
        /// returned character shows the result.
        /// </summary>
        public uint PeekNoSpa(int i)
        {
            uint t;
            t = this._p;
            this.Advance(i);
            uint r = this.SkipSpaces();
            this._p = t;
            return r;
        }

        /// <summary>
        /// Leaves _erc untouched for a non-empty string.
        /// </summary>
        public void FlagZeroLen()
        {
            if (this.Len() == 0)
            {
                this._erc = 9;
            }
        }

        /// <summary>
        /// Stops with the cursor on the first chr at or after the cursor and returns chr, or
        /// returns 0 at the end. A cursor already past the end returns 0 at once.
        /// </summary>
        public uint FindNxtChr(uint chr)
        {
            uint a, t, n;
            n = this._p;
            t = n > this.Len() ? 0 : this.Val(n);
            a = t;
            if (t != 0)
            {
                while (a != chr)
                {
                    a = this.Advance(1);
                    if (a == 0)
                        break;
                }
            }
            return a;
        }

        public uint FindNxtCma()
        {
            return this.FindNxtChr(44);
        }

        /// <summary>
        /// A line counts as a comment when TrimCharLen(32) returns 0. Otherwise the cursor is
        /// rewound and the first non-space code must be 33, so the cursor moves as a side effect.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool IsComment()
        {
            uint t = 0;
            t = this.TrimCharLen(32);
            if (t == 0)
            {
                return true;
            }
            else
            {
                this._p = 0;
                this.Advance(1);
                return this.SkipSpaces() == 33;
            }
        }

        /// <summary>
        /// Applies the same guard against negative moves that Advance uses.
        /// </summary>
        private unsafe void Check(int i)
        {
            if (i < 0)
            {
                if (this._p + i <= 0)
                {
                    Module1.LogFatalError(DrareNoClassId.clsid_GStr, 1, null);
                }
            }
        }
    }
}
