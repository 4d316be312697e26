/*
 * Reads bytes from a KStr buffer through its 1-based cursor i4Pos, and reports the current
 * modifier keys and screen size. ReadCharAt sets the cursor, SkipWhitespace advances it, and
 * IsPipeAtCursor only reads at it. Any position past sbytes reads as 0, which these helpers treat
 * as end of text.
 */
using System.Windows.Forms;

internal static partial class Module1
{
    internal static unsafe uint ReadCharAt(KStr* a, uint i)
    {
        uint functionReturnValue = 0;
        char c = '\0';
        // The cursor is stored before the range check, so it moves even when the position is past
        // the end.
        a->i4Pos = (int)i;
        // Positions are 1-based: with sbytes 5, position 5 reads mbytes[4] and position 6 gives 0.
        if (i > (uint)a->sbytes)
        {
            c = (char)0;
        }
        else
        {
            c = (char)a->mbytes[(int)i - 1];
        };
        functionReturnValue = (uint)c;
        return functionReturnValue;
    } // ReadCharAt


    internal static unsafe uint SkipWhitespace(KStr* a)
    {
        uint functionReturnValue = 0;
        uint c = 0;
        {
            int i = 0;
            // The length is cached in c so the loop below compares against it without reloading.
            c = (uint)a->sbytes;
            if ((uint)a->i4Pos > c)
            {
                i = 0;
            }
            else
            {
                i = a->mbytes[a->i4Pos - 1];
            };
            functionReturnValue = (uint)i;
        };
        // A 0 at the start means end of text, so the cursor stays put and 0 is returned.
        if (functionReturnValue != 0)
        {
            // Bytes up to 32 count as whitespace; for "  a" from position 1 the cursor stops at 3
            // and returns 97.
            while (functionReturnValue <= 32)
            {
                a->i4Pos = a->i4Pos + 1;
                int i = 0;
                if ((uint)a->i4Pos > c)
                {
                    i = 0;
                }
                else
                {
                    i = a->mbytes[a->i4Pos - 1];
                };
                functionReturnValue = (uint)i;
                // A 0 byte stops the loop, whether it comes from the end of text or from the
                // buffer itself.
                if (i == 0)
                {
                    break;
                };
            };
        };
        return functionReturnValue;
    } // SkipWhitespace


    internal static unsafe int IsPipeAtCursor(GSys.GR8Intrvals* iar, KStr* s)
    {
        uint prmcodes = 0;
        uint i = 0;

        int PStrPdsubs2 = 0;
        prmcodes = 0;
        i = (uint)s->i4Pos;
        if (i <= (uint)s->sbytes)
        {
            // Returns 1 only when the byte under the cursor is 124 ('|'), and leaves the cursor
            // where it is.
            if (s->mbytes[(int)i - 1] == 124)
            {
                prmcodes = 1;
            };
        };
        PStrPdsubs2 = (int)prmcodes;
        return PStrPdsubs2;
    } // IsPipeAtCursor

    internal static bool IsAltKeyDown()
    {
        bool functionReturnValue = false;

        // ModifierKeys gives the key state at the moment of the call, not at the time of any
        // queued event.
        functionReturnValue = (Control.ModifierKeys & Keys.Alt) != 0;
        return functionReturnValue;
    }

    internal static bool IsCtrlKeyDown()
    {
        bool functionReturnValue = false;

        functionReturnValue = (Control.ModifierKeys & Keys.Control) != 0;
        return functionReturnValue;
    }

    internal static bool IsShiftKeyDown()
    {
        bool functionReturnValue = false;

        functionReturnValue = (Control.ModifierKeys & Keys.Shift) != 0;
        return functionReturnValue;
    }

    internal static int GetScreenWidthWithMargin()
    {
        int functionReturnValue = 0;

        System.Drawing.Rectangle bounds;
        bounds = GSys.GSysMainWindow.ScreenBounds;

        // Adds a fixed 8 pixels to the bounds width; the height below gets the same margin.
        functionReturnValue = bounds.Width + 8;
        return functionReturnValue;
    } // GetScreenWidthWithMargin


    internal static int GetScreenHeightWithMargin()
    {
        int functionReturnValue = 0;

        System.Drawing.Rectangle bounds;
        bounds = GSys.GSysMainWindow.ScreenBounds;

        functionReturnValue = bounds.Height + 8;
        return functionReturnValue;
    } // GetScreenHeightWithMargin

}
