/*
 * Splits a string into a list of items and joins the list back into text. Split can strip one
 * enclosing pair each of quotes, apostrophes and parentheses. It then splits on any character of
 * Delimiter, or into single characters when there is no delimiter, and trims spaces from every
 * item. All members share the list in _Strings: Split appends to it, Add, Remove and ReplaceAtn
 * edit it, and ToString rebuilds text from it with the wrappers added back. With no delimiter,
 * lookups and edits use only the first character of a string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;

namespace GSys
{
    public class GSysStringSplit
    {
        /// <summary>
        /// Created once in InitInst and never replaced, so it keeps growing across Split calls
        /// until Clear empties it.
        /// </summary>
        private StringCollection _Strings;
        private bool _Brackets;
        private bool _Quotes;
        private bool _Apostrophes;
        private bool _AposIfFirstIsSpa;
        /// <summary>
        /// Can be set only through the five-argument constructor. When true, ToString sorts the
        /// list in place.
        /// </summary>
        private bool _Sort;
        private string _Delimiter;
        private static string _Spa = " ";

        public GSysStringSplit(string d, bool b, bool q, bool a, bool s)
        {
            InitInst(d, b, q, a, s);
        }
        public GSysStringSplit(string d, bool b, bool q, bool a)
        {
            InitInst(d, b, q, a, false);
        }
        /// <summary>
        /// Defaults: a comma delimiter with brackets on, and quotes, apostrophes and sorting off.
        /// </summary>
        public GSysStringSplit()
        {
            InitInst(",", true, false, false, false);
        }

        public bool Brackets
        {
            get { return _Brackets; }
            set { _Brackets = value; }
        }
        public bool Quotes
        {
            get { return _Quotes; }
            set { _Quotes = value; }
        }
        public bool Apostrophes
        {
            get { return _Apostrophes; }
            set { _Apostrophes = value; }
        }
        public bool AposIfFirstIsSpa
        {
            get { return _AposIfFirstIsSpa; }
            set { _AposIfFirstIsSpa = value; }
        }
        public string Delimiter
        {
            get { return _Delimiter; }
            set { _Delimiter = value; }
        }
        public int Count
        {
            get {
                StringCollection sc = _Strings;
                return (sc == null) ? 0 : sc.Count; 
            }
        }
        public bool HasDelimiter
        {
            get { return (_Delimiter != null && _Delimiter.Length > 0); }
        }

        /// <summary>
        /// Does not clear earlier items, so the returned count includes them. Wrappers come off in
        /// the order quote, apostrophe, bracket. For example, (a, b) inside double quotes, with
        /// Quotes and Brackets set, becomes a, b; it splits on the comma into a and " b", and
        /// trimming leaves a and b.
        /// </summary>
        public int Split(string tosplit)
        {
            int i;
            int j;
            string stemp = tosplit;

            //remove brackets and quotes
            if (_Quotes  &&  tosplit.Length >= 2  &&  tosplit[0] == '\"'  &&  tosplit[tosplit.Length - 1] == '\"')
                stemp = tosplit.Substring(1, tosplit.Length - 2);
            if ((_Apostrophes || _AposIfFirstIsSpa)  &&  stemp.Length >= 2  &&  stemp[0] == '\''  &&  stemp[stemp.Length - 1] == '\'')
                stemp = stemp.Substring(1, stemp.Length - 2);
            if (_Brackets  &&  stemp.Length >= 2  &&  stemp[0] == '('  &&  stemp[stemp.Length - 1] == ')')
                stemp = stemp.Substring(1, stemp.Length - 2);

            if (HasDelimiter)
            {
                string ds = _Delimiter;
                // Each character of the delimiter acts as a separator on its own, and adjacent
                // separators give empty items.
                _Strings.AddRange(stemp.Split(ds.ToCharArray()));
            }
            else
            {
                for (i=0, j=stemp.Length;   i<j;   i++)
                    _Strings.Add(stemp.Substring(i, 1));
            }

            return TrimS();
        }
        /// <summary>
        /// A null argument empties the list instead of adding to it.
        /// </summary>
        public int Split(GSysString tosplit)
        {
            if (tosplit == null)
                _Strings.Clear();
            else
                Split(tosplit.Value);
            return (_Strings == null) ? 0 : _Strings.Count;
        }

        public override string ToString()
        {
            return ToString(false);
        }
        /// <summary>
        /// A single item is returned without any wrappers. Two or more items are joined between the
        /// opening quote, apostrophe and bracket, and the closing ones are added in reverse order.
        /// </summary>
        public string ToString(bool keepSpa)
        {
            StringBuilder sb;
            int i;
            int cnt;
            string stemp;
            StringCollection sc = _Strings;

            if (sc == null  ||  (cnt=sc.Count) == 0)
                return "";

            if (cnt == 1)
                stemp = _Strings[0];
            else
            {
                sb = new StringBuilder();
                stemp = "";

                if (_Quotes)
                    sb.Append( "\"" );
                if (_Apostrophes)
                    sb.Append( "\'" );
                if (_Brackets)
                    sb.Append( "(" );
                // Sorting replaces the contents of _Strings, so the new order stays after the
                // call.
                if (_Sort)
                { //ソートする
                    System.Collections.ArrayList sa = new System.Collections.ArrayList(_Strings);
                    sa.Sort();
                    _Strings.Clear();
                    for (i=0; i<sa.Count; i++)
                        _Strings.Add(sa[i].ToString());
                }
                sc = _Strings;
                int cnt1 = (sc==null)? 0: sc.Count;
                for (i=0;  i<cnt1 - 1;  i++)
                { 
                    // With keepSpa and no delimiter, an empty item is written as a space, which
                    // keeps positions in the output.
                    if (!HasDelimiter  &&  keepSpa  &&  _Strings[i].Length == 0) 
                        sb.Append(" ");
                    else
                        sb.Append(_Strings[i]);
                    if (HasDelimiter) 
                        sb.Append(_Delimiter);
                }
                //最後の文字列の終端の区切りの除去
                if (_Strings[cnt1 - 1].Length > 0) 
                    sb.Append(_Strings[cnt1 - 1]);
                else  if (HasDelimiter)
                {
                    // When the last item is empty, trailing delimiter and space characters are cut
                    // back, comparing only the first character of the delimiter. If every
                    // character matches, i reaches -1 and the builder is emptied.
                    for (i=sb.Length - 1;   i>=0;   i--)
                    {
                        string s = _Delimiter;
                        if (sb[i] != s[0]  &&  sb[i] != ' ')
                            break;
                    }
                    sb.Length = i + 1;
                }

                if (_Brackets) 
                    sb.Append(")");
                if (_Apostrophes) 
                    sb.Append("\'");
                if (_Quotes) 
                    sb.Append("\"");
                // A bracketed list with nothing inside gives an empty string rather than ().
                if (sb.Length == 2  &&  sb[0] == '('  &&  sb[1] == ')')
                    sb.Length = 0;

                stemp = sb.ToString();

                // Brackets are dropped when only the first item's text lies inside them. For
                // example, the items ab and an empty string give (ab, which trims to (ab and
                // becomes (ab); its length of 4 equals 2 + 2, so the result is ab.
                if (HasDelimiter  &&  _Brackets)
                {
                    if (stemp.Length == (_Strings[0].Length + 2))
                    {
                        if ( stemp.Length >= 2  &&  stemp[0] == '('  &&  stemp[stemp.Length - 1] == ')' )
                            stemp = stemp.Substring(1, stemp.Length - 2);
                    }
                }
            }

            // A result that is not blank and starts with a space is wrapped in apostrophes, which
            // Split removes again when Apostrophes or AposIfFirstIsSpa is set.
            if (_AposIfFirstIsSpa  &&  stemp.Trim().Length > 0  &&  string.Compare(stemp.Substring(0, 1), " ") == 0)
            { 
                stemp = "'" + stemp + "'";
            }
            return stemp;

        }

        public bool StringFound(GSysString s)
        {
            return StringFound(s.Value);
        }
        public bool StringFound(string s)
        {
            // Without a delimiter only the first character of s is looked up, matching how Add
            // stores items.
            return (!HasDelimiter)  ?  _Strings.Contains(s.Substring(0, 1))  :  _Strings.Contains(s);
        }
        /// <summary>
        /// Positions are 1-based. An n of 0 or less, or one beyond Count, returns null.
        /// </summary>
        public string StringAtn(int n)
        {
            string sret = null;
            StringCollection sc;

            if (  !( n <= 0  ||  (sc = _Strings)==null  ||  sc.Count<n )  )
                sret = _Strings[n - 1];
            return sret;
        }
        /// <summary>
        /// Pads with empty items so that position n exists: with 2 items and n = 5, three are added
        /// before item 5 is set. Without a delimiter only the first character of s is stored.
        /// </summary>
        public void ReplaceAtn(int n, string s)
        {
            uint i;
            StringCollection sc;

            if (n > 0)
            {
                if ( (sc=_Strings) == null  ||  sc.Count < n )
                {
                    for (i=(uint)(n - ((sc == null) ? 0 : sc.Count));   i>0;   i--)
                        _Strings.Add("");
                }

                if (HasDelimiter)
                    _Strings[n - 1]	=	s;
                else  if (s.Length > 0)
                    _Strings[n - 1]	=	s.Substring(0, 1);
                else
                    _Strings[n - 1]	=	"";
            }
        }
        /// <summary>
        /// Removes the first matching item only. Without a delimiter the match uses the first
        /// character of s.
        /// </summary>
        public void Remove(string s)
        {
            _Strings.Remove(HasDelimiter ? s : s.Substring(0, 1));
        }
        /// <summary>
        /// Skips strings already present, so items added here stay unique, unlike the items from
        /// Split.
        /// </summary>
        public void Add(string s)
        {
            if (HasDelimiter)
            { 
                if (!StringFound(s))
                    _Strings.Add(s);
            }
            else
            { 
                if ( !StringFound(s) )
                    _Strings.Add(s.Substring(0, 1));
            }
        }

        /// <summary>
        /// Counts the items that are not empty once GSysString has trimmed the space character from
        /// them.
        /// </summary>
        public int CountNotEmpty()
        {
            GSysString gs;
            int k=0;
            StringCollection scs;
            int  w;
            int i;

            scs = _Strings;
            w = (scs == null) ? 0 : scs.Count;
            for (i=0;   i<w;   i++)
            {
                gs = new GSysString(_Strings[i]);
                gs.NewLen( gs.TrimCharLen(' ') );
                if (gs.Len() != 0)
                    k++;
            }
            return k;
        }

        public void Clear()
        {
            _Strings.Clear();
        }

        /// <summary>
        /// Returns the item count. Only spaces are trimmed, so tabs and other whitespace stay in
        /// the items.
        /// </summary>
        private int TrimS()
        {
            StringCollection sc;
            int i;
            int cnt = 0;

            if ((sc=_Strings)==null  || (cnt=sc.Count) == 0)
                _Strings.Clear();
            else
            {
                for (i=0;  i<cnt;  i++)
                    _Strings[i] = _Strings[i].Trim(_Spa.ToCharArray());
            }

            return cnt;
        }
        /// <summary>
        /// _AposIfFirstIsSpa always starts false and changes only through its property. The list is
        /// created only if it does not exist yet.
        /// </summary>
        private void InitInst(string d, bool b, bool q, bool a, bool s)
        {
            _Delimiter	=	d;
            _Brackets	=	b;
            _Quotes	=	q;
            _Apostrophes	=	a;
            _Sort		=	s;
            _AposIfFirstIsSpa = false;
            if (_Strings == null)
                _Strings = new StringCollection();
        }
    }
}
