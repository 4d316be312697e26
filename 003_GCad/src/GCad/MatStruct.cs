using System;
using GSys;

namespace GCad
{
	/// <summary>
	/// Zusammenfassung für MatStruct.
	/// </summary>
	class MatStruct
	{
		private string _name;
		private int    _index;
		private IdLan  _locale;
		
		public MatStruct( int i, string n, IdLan lan )
		{
			
			_name  = n;
			_index = i;
			_locale = lan;
		}

		public MatStruct()
		{
			
			_name  = "?";
			_index = -1;
			_locale = IdLan.English;
		}

		/// <summary>
		/// Name of the material
		/// </summary>
		public  String Name 
		{
			get
			{ return _name;}
		} // prop

		/// <summary>
		/// Index of the material
		/// </summary>
		public  Int32 Index 
		{
			get
			{ return _index;}
		} // prop

		/// <summary>
		/// Locale of the material
		/// </summary>
		public  IdLan Locale
		{
			get
			{ return _locale;}
		} // prop

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current 
		/// <see cref="Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="String"/> that represents the current <see cref=
		 /// "Object"/>.
		 /// </returns>
		public override string ToString()
		{
			// Returns only the name, so lists and combo boxes holding this record display the
			// material name.
			return(_name);

		}
	}
}
