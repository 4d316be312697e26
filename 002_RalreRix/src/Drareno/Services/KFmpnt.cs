using System;

namespace Drareno.Services {
	#region - CKD3 Class
	/// <summary>
	/// Utility class to calculate 3 dimensional direction components, the I,J and K unit vector.
	/// </summary>
	public class CKD3{
		double _i;
		double _j;
		double _k;

		#region - Static Methods

		/// <summary>
		/// Parses "(i, j, k)" or "i, j, k". Returns null unless there are exactly three
		/// comma-separated parts and each converts with the current culture. A null string throws.
		/// </summary>
		public static CKD3 FromString(string s) {
			CKD3 p = null;
			if (s.StartsWith("(") && s.EndsWith(")")) {
				s = s.Substring(1, s.Length-2);
			}
			string str = s;
			char [] delimiterChars = { ','};
			string [] words = str.Split(delimiterChars);
			if (words.Length == 3) {
				try{
					double i = Convert.ToDouble(words[0]);
					double j = Convert.ToDouble(words[1]);
					double k = Convert.ToDouble(words[2]);
					p = new CKD3(i, j, k);
				}
				catch(Exception){
				}
			}
			return p;
		}
			
		#endregion

		#region - Constructor

		public CKD3(){}

		public CKD3(double i, double j, double k){
			_i = i;
			_j = j;
			_k = k;
		}

		#endregion

		#region - Properties

		public double I{
			get{ return _i; }
			set{ _i = value; }
		}
		public double J{
			get{ return _j; }
			set{ _j = value; }
		}
		public double K{
			get{ return _k; }
			set{ _k = value; }
		}

		#endregion

		/// <summary>
		/// Copies the three components from p. A null p throws.
		/// </summary>
		public void Set(CKD3 p){
			_i = p._i;
			_j = p._j;
			_k = p._k;
		}

		#region - Formatting the Class

		/// <summary>
		/// Three decimals, e.g. "(0.600, 0.800, 0.000)".
		/// </summary>
		public override string ToString() {
			return ToString("F3");
		}

		public string ToString(string format){
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append('(');
			sb.Append(_i.ToString(format));
			sb.Append(", ");
			sb.Append(_j.ToString(format));
			sb.Append(", ");
			sb.Append(_k.ToString(format));
			sb.Append(')');
			return sb.ToString();
		}

		#endregion

		#region - Normalization

		/// <summary>
		/// Scales to unit length, e.g. (3, 4, 0) has length 5 and becomes (0.6, 0.8, 0). A zero
		/// vector is left untouched and returns false.
		/// </summary>
		public bool DoNorm() {
			bool norm = false;
			double Betrag=Math.Sqrt(Math.Pow(_i, 2.0) + Math.Pow(_j, 2.0) + Math.Pow(_k, 2.0));
			if (Betrag!=0.0) {
				_i=_i/Betrag;
				_j=_j/Betrag;
				_k=_k/Betrag;
				norm = true;
			}
			return norm;
		}

		#endregion
	}
	#endregion
	#region - CKAB Class
	/// <summary>
	/// Utility class to hold 2 dimensional values.
	/// </summary>

	public class CKAB{
		double _a;
		double _b;

		public CKAB(){}

		public CKAB(double a, double b){
			_a = a;
			_b = b;
		}
		#region - Properties

		public double A{
			get{ return _a; }
			set{ _a = value; }
		}
		public double B{
			get{ return _b; }
			set{ _b = value; }
		}

		#endregion
	
	}
	#endregion
	#region - CKQName Class
	/// <summary>
	/// Class to break up qualified element names to name and index.  I.e. PartDetail(2)
	/// into PartDetail and 2.  Used to access same element names with different
	/// text or attributes.
	/// </summary>
	public class CKQName
	{
		private string _name;
		private int _index;
		private bool _changed;
			
		/// <summary>
		/// Constructor with a qualified name (xml schema/element name(index))
		/// as argument.
		/// </summary>
		/// <param name="name">Qualified name (xmlSchema:elementName(index))</param>
		public CKQName(string name)
		{
			// Drops everything up to and including the first colon, so "xs:PartDetail(2)" gives
			// Name "PartDetail" and Index 2.
			int cln = name.IndexOf(":");
			if(cln>=0)
				name = name.Substring(cln+1,name.Length-cln-1);
			int lpar = name.IndexOf("(");
			int rpar = name.IndexOf(")");
			
			// Needs at least one character before "(", so "(2)" stays a plain name with index 0.
			// Non-integer text between the parentheses, or ")" before "(", throws.
			if(lpar>0 && rpar>0)
			{ // Qualified Name
				_name = name.Substring(0,lpar); // name without index
				_index = Convert.ToInt32(name.Substring(lpar+1,rpar-lpar-1)); // index int
			}
			else
			{ // Normal Name
				_name = name;
				_index = 0;
			}
		
			// Only the Name and Index setters raise this flag, and only when the value really
			// differs.
			_changed = false;
		}
		
		/// <summary>
		/// Constructor with a name and an int (xmlElementName, index) as
		/// arguments.
		/// </summary>
		/// <param name="name">Element name</param>
		/// <param name="index">Index integer</param>
		public CKQName(string name, int index)
		{
			_name = name;
			_index = index;
			_changed = false;
		}

		/// <summary>
		/// Name property of a CKQName class.
		/// </summary>
		public string Name
		{
			get{
				return _name;
			}

			set{ 
				if(_name != value)
				{
					_name = value;
					_changed = true;
				}
			}
		}
		
		/// <summary>
		/// Index property of a CKQName class.
		/// </summary>
		public int Index
		{
			get{
				return _index;
			}

			set{ 
				if(_index != value)
				{
					_index = value;
					_changed = true;
				}
			}
		}
		
		/// <summary>
		/// Changed property of a CKQName class.  Indicates if an internal value
		/// changed after initialization.
		/// </summary>
		public bool Changed
		{
			get{
				return _changed;
			}
		}
		
		/// <summary>
		/// ToString method of a CKQName class.  Display method of a CKQName Class.
		/// </summary>
		/// <returns>Returns a formatted string with Name(index)</returns>
		public override string ToString()
		{
			// The index is always printed, so a plain name yields "Name(0)".
			return _name + "(" + _index + ")";
		}
	}
#endregion
}
