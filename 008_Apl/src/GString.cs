/*
 * Extends the system string wrapper with conversions between the managed text S and native
 * KString, KQName and byte buffers. It also has helpers that move that text through the clipboard
 * and through whole text files.
 */
using System.IO;
using System.Windows.Forms;

using GSys;
using DBs;

using static DBs.DBsDefs;

using static Q6.Module;

// ReSharper disable CheckNamespace

public class GString : GSysString
// ReSharper restore CheckNamespace
    {
    public GString(string b, bool xml): base(b, xml) {}

    public GString(string b): base(b) {}

    public GString(GString b): base(b) {}

    public GString(GSysString b)    {S = b.S;    }

    /// <summary>
    /// With box set, the conversion is left to TranslateBoxChars. Otherwise the KString's
    /// characters are read as a zero-terminated byte string into S.
    /// </summary>
    public unsafe GString(KString * s, bool box)
        {if (box) TranslateBoxChars(s);
        else S = new string((sbyte *)KString.Str(s));
        }

    public unsafe GString(byte * s)	{S = new string((sbyte *)s);	}

    public GString() {}

    /// <summary>
    /// Returns null, not an empty GString, when the clipboard holds no text.
    /// </summary>
    public static GString FromClipBoard()
        {GString s = null;

        IDataObject iData = Clipboard.GetDataObject();

        if (iData.GetDataPresent(DataFormats.Text))
            {s = new GString(iData.GetData(DataFormats.Text).ToString());
            }

        return s;
        }

    public unsafe bool ToKQName(KQName* kn)			{return ToKQName(S, kn);}
    public unsafe bool ToKQWldName(KQWldName * kn)	{return ToKQWldName(S, kn);}

    /// <summary>
    /// A null GString converts to a null string rather than throwing.
    /// </summary>
    public static implicit operator string(GString val)
        {string s = null;
        if (val != null) s = val.S;
        return s;
        }

    /// <summary>
    /// StreamWriter replaces any existing content of the file. ReadFromFile below loads the whole
    /// file into S.
    /// </summary>
    public void WriteToFile(string fna)
        {StreamWriter sw = new StreamWriter(fna);
        sw.Write(S);
        sw.Close();
        }

    public void ReadFromFile(string fna)
        {StreamReader sr  = new StreamReader(fna);
        S = sr.ReadToEnd();
        sr.Close();
        }

    public unsafe uint ToAscii(KString * ks)
        {return ToKString(S, ks);
        }
    }
