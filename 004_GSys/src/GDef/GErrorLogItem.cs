/*
 * Holds one error log entry of four strings, read by descriptor code from a GXmlLVItemElement or
 * passed in directly. The first character of ErrPosId sets a severity code, which SetIconName
 * turns into an icon name. FormatToString lays the fields out in fixed columns after TimeMark, and
 * NumOfString, GetNthSDsc and GetGSVal expose the same five strings by descriptor code.
 */
namespace GDef
{
	using System;
	using System.Text;
	using System.Windows.Forms;
	using System.Diagnostics.CodeAnalysis;

	using GSys;

	#pragma warning disable
	public partial class GErrorLogItem : GLogItem
	{
		/// <summary>
		/// Character code of ErrPosId's first character, or 0x53 when ErrPosId is empty. Only the
		/// two filling constructors set it, so assigning ErrPosId later leaves the severity and the
		/// icon as they were.
		/// </summary>
		protected int					_SevCodeChar;
		private		string				_Pide;
		private		string				_ErrPosId;
		private		string				_ErrorName;
		private		string				_ErrorMessage;

		public GErrorLogItem(GXmlLVItemElement lv)
			:base(lv)
		{
			// These are the same descriptor codes that GetGSVal answers, so each value reads back
			// under its own code.
			this._Pide = lv.GetDscString(0x5024);
			this._ErrPosId = lv.GetDscString(0x4524);
			this._ErrorName = lv.GetDscString(0x4A24);
			this._ErrorMessage = lv.GetDscString(0x4724);

			int length = this._ErrPosId.Length;
			this._SevCodeChar = (length <= 0) ? 0x53 : ((int) this._ErrPosId[0]);
			this.SetIconName();
		}

		public GErrorLogItem(string pi, string ep, string em, string ms)
			: base()
		{
			this._Pide = pi;
			this._ErrPosId = ep;
			this._ErrorName = em;
			this._ErrorMessage = ms;

            // The severity code is taken from ErrPosId first, so SetIconName picks the icon for it.
            int length = this._ErrPosId.Length;
			this._SevCodeChar = (length <= 0) ? 0x53 : ((int) this._ErrPosId[0]);
            this.SetIconName();
		}

		public GErrorLogItem() : base()
		{
			// _SevCodeChar stays 0 and SetIconName is not run here; a later SetIconName call would
			// pick IError.
			this._Pide = (this._ErrPosId = (this._ErrorName = (this._ErrorMessage = string.Empty)));
		}

		public string Pide
		{
			get { return this._Pide; }
			set { this._Pide = value; }
		}

		public string ErrPosId
		{
			get { return this._ErrPosId; }
			set { this._ErrPosId = value; }
		}

		public string CdHNam
		{
			get { return this._ErrorName; }
			set { this._ErrorName = value; }
		}

		public string Emsg
		{
			get	{ return this._ErrorMessage; }
			set { this._ErrorMessage = value; }
		}

		public int SevCodeChar
		{
			get { return this._SevCodeChar; }
		}

		public override void SetIconName()
		{
			switch (this._SevCodeChar)
			{
				   case 0x46:
					this._IconName = "FError";
					break;

        			case 0x53:
					this._IconName = "SError";
					break;

		        	case 0x55:
					this._IconName = "UError";
					break;

			        case 0x57:
					this._IconName = "WError";
					break;

	        		default:
					this._IconName = "IError";
					break;
			}
		}

		/// <summary>
		/// Pads to the absolute columns 32, 48 and 80, with at least one space each time. A
		/// 10-character TimeMark plus " - " and a 4-character Pide reach length 17, so 15 spaces
		/// put ErrPosId at 32; a field that already runs past the next column gets a single space.
		/// </summary>
		public override string FormatToString()
		{
			StringBuilder builder = new StringBuilder(this.TimeMark);

			builder.Append(" - ");
			builder.Append(this._Pide);
			builder.Append(' ', Math.Max(0x20 - builder.Length, 1));
			builder.Append(this._ErrPosId);
			builder.Append(' ', Math.Max(0x30 - builder.Length, 1));
			builder.Append(this._ErrorName);
			builder.Append(' ', Math.Max(80 - builder.Length, 1));
			builder.Append(this._ErrorMessage);

			return builder.ToString();
		}

		public override GSysDscData Clone()
		{
			return null;
		}

		public override uint NumOfString()
		{
			return 5;
		}

		public override int GetNthSDsc(uint n)
		{
			int dsc = 0;

			// n is 1-based, in the order TimeMark, Pide, ErrPosId, ErrorName, ErrorMessage. n = 0
			// wraps to uint.MaxValue here and, like any n above 5, yields 0.
			switch (n - 1)
			{
				case 0:
					dsc = 0x5424;
					break;

				case 1:
					dsc = 0x5024;
					break;

				case 2:
					dsc = 0x4524;
					break;

				case 3:
					dsc = 0x4A24;
					break;

				case 4:
					dsc = 0x4724;
					break;
			}

			return dsc;
		}

		public override GSysString GetGSVal(int dsc)
		{
			switch (dsc)
			{
				case 0x4524:
					return new GSysString(this._ErrPosId);

				case 0x4724:
					return new GSysString(this._ErrorMessage);

				case 0x4A24:
					return new GSysString(this._ErrorName);

				case 0x5024:
					return new GSysString(this._Pide);

				case 0x5424:
					return new GSysString(this.TimeMark);
			}

			// An unknown code yields this text instead of null.
			return new GSysString("Dsc Not Found");
		}

        [SuppressMessage("Microsoft.Security", "CA2136:TransparentMethodsMustNotCallNativeCodeCheckLinkDemandMismatch", MessageId = "GDef.GDefStatic.LogFatalError(System.UInt32)")]
        public virtual void LogFatalError(uint exccod)
        {
            string trackfilename;

            string ostr = "GSys Fatal Error Abort";
            trackfilename = "No Track File Name Available";

            MessageBox.Show(this.FormatToString()+"\nTrackFileName = "+ trackfilename, ostr,MessageBoxButtons.OK,MessageBoxIcon.Stop);
        }

        /// <summary>
        /// Shows the same modal Stop box as LogFatalError, with the caption and track file name
        /// supplied by the caller.
        /// </summary>
        protected void ShowFatalErrorBox(string caption, string tfn)
        {
            MessageBox.Show(this.FormatToString() + "\nTrackFileName = " + tfn, caption, MessageBoxButtons.OK,MessageBoxIcon.Stop);
        }
	}
}
