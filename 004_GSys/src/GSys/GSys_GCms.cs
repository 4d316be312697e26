/*
 * Holds the program-wide drawing, image, cursor, formatting and environment objects behind one
 * abstract GSysStatic, reached through the static slot GSysDllStatic.Static. InitInst must run
 * first: it creates the resource objects, and until then their properties return null.
 * AddXmlFromFile, AddXmlFromString and AddFromXml then feed configuration elements to the matching
 * list by element name. GLockedCounter counts work in progress under its lock, calling ResetEvn
 * when the count leaves zero and SetEvn when it returns to zero.
 */
namespace GSys
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;
	using System.Diagnostics.CodeAnalysis;

	public abstract class GSysStatic
	{
		/// <summary>
		/// Values follow the order of the names in _Props (Formaters, PictureList, Icons, Cursors).
		/// AddFromXml casts the Index result straight to IdProp, so the enum and the name list must
		/// change together.
		/// </summary>
		private enum IdProp
		{
			IdCursors	= 4,
			IdFormaters	= 1,
			IdIcons		= 3,
			IdPicture	= 2
		}

		private GFonts					_Fonts;
		private GPens					_Pens;
		private GColors					_Colors;
		private GBrushes				_Brushes;
		private GIconLoader				_IconLoader;
		private GPictureList			_PictureList;
		private GIconList				_IconList;
		private GIconsList				_IconsList;
		private GImageLists				_ImageLists;
		private GCursors				_Cursors;
		private GXmlUtil				_XmlUtil;
		private GFormaters				_NumFormats;
		private GSysEnv					_Env;
		private GuiHost					_GUIs;
		private Random					_Random;
		/// <summary>
		/// An 8-byte block from Module1.@new, addressed by pointer: the length unit is an int at
		/// offset 0 and the angle unit an int at offset 4.
		/// </summary>
		private unsafe KAllUnits*		_GlobalUnits;
		private GDBsMgr					_DBsMgr;
		/// <summary>
		/// Names sit in fixed 12-character slots; element names are looked up here.
		/// </summary>
		private static GIdxString		_Props = new GIdxString("Formaters   PictureList Icons       Cursors     ");

		public GSysStatic() : base()
		{
		}

		public static int ScreenW
		{
			get { return Module1.GetScreenWidthWithMargin(); }
		}

		public static int ScreenH
		{
			get { return Module1.GetScreenHeightWithMargin(); }
		}

		public GuiHost Guis
		{
			get { return this._GUIs; }
			set { this._GUIs = value; }
		}

		public GDBsMgr DBsMgr
		{
			get { return this._DBsMgr; }
			set { this._DBsMgr = value; }
		}

		public unsafe virtual KAllUnits* GblUnits
		{
			get { return this._GlobalUnits; }
		}

		/// <summary>
		/// Throws NullReferenceException until InitInst has created _Random.
		/// </summary>
		public virtual int RandomI4
		{
			get { return this._Random.Next(); }
		}

		public GColors Colors
		{
			get { return this._Colors; }
		}

		public GBrushes Brushes
		{
			get { return this._Brushes; }
		}

		public GPictureList PictureList
		{
			get { return this._PictureList; }
		}

		public GFonts Fonts
		{
			get { return this._Fonts; }
		}

		public GPens Pens
		{
			get { return this._Pens; }
		}

		public GCursors Cursors
		{
			get { return this._Cursors; }
		}

		public GImageLists ImgL
		{
			get {return this._ImageLists;}
		}

		public GIconLoader IconLoader
		{
			get { return this._IconLoader; }
		}

		public GIconList IcoL
		{
			get { return this._IconList; }
		}

		public GIconsList Icons
		{
			get { return this._IconsList; }
		}

		public GXmlUtil XmlUtil
		{
			get { return this._XmlUtil; }
		}

		public GFormaters NumFmts
		{
			get { return this._NumFormats; }
		}

		public GSysEnv GEnv
		{
			get	{ return this._Env; }
		}

		/// <summary>
		/// Needs Guis to be set, and InitInst leaves it null.
		/// </summary>
		public GSysMainWindow MainUIForm
		{
			get { return _GUIs.MainUIForm; }
		}

        public abstract unsafe void LogFatalError(int cid, int fep, byte* s);

		public unsafe void InitInst(string aplnam)
		{
			this._Env = new GSysEnv(aplnam);
			this._DBsMgr = null;
			this._GUIs = null;
			this._GlobalUnits = (KAllUnits*) Module1.@new(8);
			DateTime now = DateTime.Now;
			// The cast keeps only the low 32 bits of the tick count as the seed.
			this._Random = new Random((int)now.Ticks);
			this._Colors = new GColors();
			this._Brushes = new GBrushes();
			this._Pens = new GPens();
			this._Fonts = new GFonts();
			this._NumFormats = new GFormaters();
			this._XmlUtil = new GXmlUtil();
			this._IconLoader = new GIconLoader();
			this._PictureList = new GPictureList();
			this._ImageLists = new GImageLists();
			// Size is a value type, so changing it to 16 by 16 afterwards leaves List32 at 32 by
			// 32. The same 16 by 16 size then goes to List16 and to the icon list.
			Size size = new Size(0x20, 0x20);
			this._ImageLists.List32 = this._ImageLists.AddImageList(new GSysString("ImgL32"), size);
			size.Width = 0x10;
			size.Height = 0x10;
			this._ImageLists.List16 = this._ImageLists.AddImageList(new GSysString("ImgL16"), size);
			this._ImageLists.InitTvList();
			this._IconList = new GIconList(size);
			this._IconsList = new GIconsList();
			this._Cursors = new GCursors();
		}

		public void SignalNoAction()
		{
			this.PlaySoundA(SoundId.SIdBeep);
		}

        [SuppressMessage("Microsoft.Reliability", "CA2020:PreventBehavioralChange")]
        public void PlaySoundA(SoundId sid)
		{
			// Any SoundId without its own case, SIdBeep included, plays the system beep.
			switch (sid)
			{
				case SoundId.SIdAsterisk:
					System.Media.SystemSounds.Asterisk.Play(); ;
					break;

				case SoundId.SIdExclamation:
					System.Media.SystemSounds.Exclamation.Play(); ;
					break;

				case SoundId.SIdHand:
					System.Media.SystemSounds.Hand.Play(); ;
					break;

				case SoundId.SIdQuestion:
					System.Media.SystemSounds.Question.Play(); ;
					break;

				default:
					System.Media.SystemSounds.Beep.Play(); ;
					break;
			}
		}

		/// <summary>
		/// Writes straight into the first int of _GlobalUnits, so InitInst must have allocated the
		/// block.
		/// </summary>
		public unsafe void SetGSysLengthUnit(AllUnits ln)
		{
			*((int*)this._GlobalUnits) = (int)ln;
		}

		public unsafe void SetGSysAngleUnit(AllUnits an)
		{
			*((int*)((byte*)this._GlobalUnits + 4)) = (int)an;
		}

		public void SetGSysPrecision(int p)
		{
			// Caps precision at 0x20: 40 becomes 32, and smaller values pass through unchanged.
			int capped = (p < 0x20) ? p : 0x20;
			Module1.Precision = (uint)capped;
		}

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
        public unsafe void UpdateGSysUnits(AllUnits ln, AllUnits an, int p)
		{
			KAllUnits* units = this._GlobalUnits;
			*((int*)units) = (int)ln;
			*((int*)((byte*)units + 4)) = (int)an;
			// Unlike SetGSysPrecision, p is stored here without the 0x20 cap.
			Module1.Precision = (uint)p;
		}

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void AddXmlFromFile(GSysString fna)
		{
			GXmlElement element = GXmlElement.TopFromFile(fna);
			// A null top element adds nothing.
			if (element != null)
			{
				this.AddFromXml(element);
			}
		}

        public void AddXmlFromString(string xmlstr)
        {
            GXmlElement element = GXmlElement.TopFromString(xmlstr);
            if (element != null)
            {
                this.AddFromXml(element);
            }
        }

        public void AddFromXml(GXmlElement top)
		{
			uint childIndex;
			// Children are numbered from 1 to Childs. Elements whose XmlEle is null are passed
			// over, and a name matching no IdProp case is ignored.
			uint childs = (uint)top.Childs;
			for (childIndex = 1; childIndex <= childs; childIndex++)
			{
				GXmlElement element;
				element = new GXmlElement(top.NthXmlEle(childIndex));
				System.Xml.XmlElement xmlElement = element.XmlEle;
				if (xmlElement != null)
				{
					GSysString str = new GSysString(xmlElement.Name);
					IdProp index = (IdProp)_Props.Index(str);

                    switch (index)
                    {
                        // Formaters receive the wrapper element; the other lists receive the raw
                        // XmlElement.
                        case IdProp.IdFormaters:
                            this._NumFormats.AddFormats(element);
                            break;

                        case IdProp.IdPicture:
                            this._PictureList.AddPictures(element.XmlEle);
                            break;

                        case IdProp.IdIcons:
                            this._IconList.AddImages(element.XmlEle);
                            break;

                        case IdProp.IdCursors:
                            this._Cursors.AddCursors(element.XmlEle);
                            break;
                    }
				}
			}
		}

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool SignalKeyDown(KeyEventArgs ea)
		{
			uint keyCode = (uint)ea.KeyCode;
            // Beeps and returns true only for unhandled keys outside codes 32–126 and 187–226.
            // Keys.Back, code 8, beeps, while Keys.A, code 65, does not.
            bool f = !ea.Handled && (keyCode < 32 || keyCode > 126) && (keyCode < 187 || keyCode > 226);
            if (f)
            {
                this.PlaySoundA(SoundId.SIdBeep);
            }
            return f;
		}

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private IdProp GetKywdId(GSysString s)
		{
			return (IdProp) _Props.Index(s);
		}

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private IdProp GetXmlKywdId(XmlElement x)
		{
			// A null element gives index 0, which matches no IdProp member.
			uint keywordIndex = 0;
			if (x != null)
			{
				GSysString s = new GSysString(x.Name);
				keywordIndex = _Props.Index(s);
            }
            return (IdProp)keywordIndex;
		}
	}

    public class GSysDllStatic
    {
        public GSysDllStatic()
        {
        }
        /// <summary>
        /// A single process-wide slot. A concrete GSysStatic subclass must be assigned before code
        /// reads Static, since the abstract class cannot be created.
        /// </summary>
        private static GSysStatic _GSysStatic;

        public static GSysStatic Static
        {
            get
            {
                return GSysDllStatic._GSysStatic;
            }
            set
            {
                GSysDllStatic._GSysStatic = value;
            }
        }
    }

    /// <summary>
    /// Counts operations in progress under Lock and UnLock. The event is set at construction, on
    /// Init and when DecCount brings the count to zero, and reset when IncCount raises it from
    /// zero.
    /// </summary>
    public class GLockedCounter : GLock
    {
        private int _InProgress;
        public GLockedCounter()
            : base()
        {
            this._InProgress = 0;
            this.SetEvn();
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool WaitForReady()
        {
            return this.Wait();
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool IsReady()
        {
            bool b;
            this.Lock();
            // Wait(0) runs under the lock, so the test cannot interleave with IncCount or DecCount
            // changing the event.
            b = this.Wait(0);
            this.UnLock();
            return b;
        }

        public int IncCount()
        {
            int i;
            this.Lock();
            if(this._InProgress == 0)
            {
                this.ResetEvn();
            }
            i = ++this._InProgress;
            this.UnLock();
            return i;
        }

        public unsafe int DecCount()
        {
            int i;
            this.Lock();
            i = -- this._InProgress;
            // Falling below zero means more DecCount than IncCount calls, and this goes to
            // LogFatalError.
            if (i < 0)
            {
                Module1.LogFatalError(DrareNoClassId.clsid_GLockedCounter, 1, null);
            }
            if (this._InProgress == 0)
            {
                this.SetEvn();
            }
            i = this._InProgress;
            this.UnLock();
            return i;
        }

        public int Count()
        {
            int i;
            this.Lock();
            i = this._InProgress;
            this.UnLock();
            return i;
        }

        /// <summary>
        /// Sets the count to zero and sets the event without taking the lock.
        /// </summary>
        public void Init()
        {
            this._InProgress = 0;
            this.SetEvn();
        }
    };
}
