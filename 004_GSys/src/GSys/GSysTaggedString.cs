/*
 * String that carries an integer tag and orders by the tag alone, ignoring the text. Every
 * constructor except the one taking a tag starts with tag 0.
 */
#pragma warning disable 28

using System;
using System.Windows.Forms;

namespace GSys
{
	public unsafe class GSysTaggedString : GSysString
	{
		private int _Tag;

		public GSysTaggedString(GSysString b) : base(b)
		{
			_Tag = 0;
		}
		
		public GSysTaggedString(String b, int tag) : base(b)
		{
			_Tag = tag;
		}
		
		public GSysTaggedString(String b) : base(b)
		{
			_Tag = 0;
		}
		
		public GSysTaggedString(Byte* b) : base(b)
		{
			_Tag = 0;
		}
		
		public GSysTaggedString()
		{
			_Tag = 0;
		}
		
		public virtual int Tag
		{
			get
			{
				return(_Tag);
			}
			set
			{
				_Tag = value;
			}
		}
		
		public override int CompareTo(Object obj)
		{
			int res, ttt, ttto;
			GSysTaggedString b = obj as GSysTaggedString;
			if(b == null) {
				// A comparand that is not a GSysTaggedString, including null, is reported through
				// LogFatalError.
				Module1.LogFatalError((DrareNoClassId)0xe501, 7, 0);
			}
			res = 0; ttt = _Tag; ttto = b._Tag;
			// Example: tags 3 and 7 give -1; equal tags give 0 even when the texts differ.
			if(ttt > ttto) {
				res = 1;
			} else if(ttt < ttto) {
				res = -1;
			}
			return(res);
		}
	}
}
