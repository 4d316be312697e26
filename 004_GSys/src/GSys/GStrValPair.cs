/*
 * Pairs a display string with a value of any type. The value can be read as an object, as a string
 * when it is one, or as an int. The int constructor boxes its argument, so I4Val returns it
 * unchanged.
 */
namespace GSys
{
    public class GStrValPair
    {
        private string _str;

        private object _val;

        public string DispMbr
        {
            get
            {
                return _str;
            }
        }

        public object Val
        {
            get
            {
                return _val;
            }
        }

        public string StringVal
        {
            get
            {
                // Null when the value is not a string.
                return _val as string;
            }
        }

        /// <summary>
        /// The value as an int; 0 when it is not one.
        /// </summary>
        public int I4Val
        {
            get
            {
                return (_val is int) ? (int)_val : 0;
            }
        }

        public GStrValPair(string s, int v)
        {
            _str = s;
            _val = v;
        }

        public GStrValPair(string s, object o)
        {
            _str = s;
            _val = o;
        }
    }
}
