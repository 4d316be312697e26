/*
 * Defines a borderless, scrollable form that a designer edits as a dialog and that carries the
 * dialog's settings. A static constructor runs once per process. It builds a shared table of
 * designable helpers found by reflection and a shared list of property names, and every instance
 * exposes these same two objects through Designables and RefList. Per-instance state is held in
 * language text containers, name strings and four command lists, which callers read and replace as
 * whole objects. The IDialog members forward to the form's own Location and Size.
 */
using System;
using CyveRio.DsgControls;
using RalreRix.QControls.Dialog;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.Reflection;
using RalreRix.QDesigner;
using System.Collections.Specialized;
using System.Security.Permissions;

namespace RalreRix.QControls.Dialog
{
	/// <summary>
	/// Summary description for Dialog.
	/// </summary>
	/// 
	/// 	
	[TypeConverter(typeof(PropertyConverter))]
	public class Dialog:System.Windows.Forms.Form,IDialog
	{
		/// <summary>
		/// Keyed by the full name of each helper's Type, so iteration and lookups run in sorted
		/// name order.
		/// </summary>
		private static SortedList _designables;

		#region ArrayList refList Supporting Dialog Browser
		private static ArrayList refList;
		static Dialog(){
			_designables = new SortedList();
			Assembly ass = typeof(Dialog).Assembly;
			// Any exception lands in the empty catch, whether it comes from loading the types,
			// from a constructor or from a duplicate key in Add. That ends the scan and keeps only
			// the entries added so far.
			try{
				Type[] types = ass.GetTypes();
				foreach(Type t in types){
					if (typeof(IDesignable).IsAssignableFrom(t) && !t.IsAbstract){
						ConstructorInfo ctor = t.GetConstructor(Type.EmptyTypes);
						// Only types with a public parameterless constructor can be created here;
						// the others are passed over.
						if (ctor!=null && ctor.IsPublic){
							IDesignable d = ctor.Invoke(null) as IDesignable;
							if (d!=null){
								_designables.Add(d.Type.FullName, d);
							}
						}
					}
				}
			}catch(Exception){
			}
		
			// Names of the properties listed for a dialog, kept in this order; RefList returns
			// this same list object to every instance.
			refList = new ArrayList();
			refList.Add("TabLabel");
			refList.Add("Size");
			refList.Add("BackColor");
			refList.Add("ExitProcInst");
			refList.Add("ForeColor");
			refList.Add("Font");
			refList.Add("QdsName");
			refList.Add("GridSize");
			refList.Add("InitialProcInst");
			refList.Add("ProcInst");
			refList.Add("HelpKwd");
			refList.Add("VerifyProcInst");
		}

		public SortedList Designables{
			get{
				return _designables;
			}
		}
		#endregion
			
		#region Events
		private LanguageContainer lngC = new LanguageContainer();
		private LanguageContainer lngT = new LanguageContainer();
		private LanguageContainer lngL = new LanguageContainer();
		private string selLang = "de";
		private string xpoName = "";
		private string helpKwd="";

		private StringCollection procInst = new StringCollection();
		private StringCollection initialProcInst = new StringCollection();
		private StringCollection exitProcInst = new StringCollection();
		private StringCollection verifyProcInst = new StringCollection();

		#endregion
		#region Constructors
		public Dialog()
		{
			// The starting Name is also what QdsName returns until it is set, since QdsName reads
			// and writes Name.
			FormBorderStyle = FormBorderStyle.None;
			AutoScroll = true;
			Size = new System.Drawing.Size(600, 500);
			Name = "DLP:Dialog";
		}
		#endregion
		#region Overrides
		/// <summary>
		/// Raises EnabledChanged only when the value really differs from the last one passed on.
		/// Because _enabled starts true, like the default Enabled, the first change to false passes.
		/// </summary>
		private bool _enabled = true;
		protected override void OnEnabledChanged(System.EventArgs e) {
			if (Enabled!=_enabled){
				_enabled=Enabled;
				base.OnEnabledChanged (e);
			}
		}

		#endregion

		#region Methods
		#region QuindosDesigner implementation
		/// <summary>
		/// Gets or sets the Dialog's unique name
		/// </summary>
		[Category("Quindos specific")]
		[Description("DsgName")]
		public string DsgName{
			// Rejects a name already held by any component in the designer container, showing a
			// message and keeping the old name. A value equal to the current name matches this
			// component too. Both accessors need Site to be set.
			set{
				//Validation: name must not exist yet
				if (this.Site.Container.Components[value] !=null){
					MessageBox.Show(value.ToString() + Util.GetLng(" already exists!"));
					return;
				}
				this.Site.Name = value;
			}
			get{return this.Site.Name;}
		}

		[Category("Quindos specific")]
		[Description("HelpKeyword")]
		public string HelpKwd{
			get{ return helpKwd;}
			set{ helpKwd = value;}
		}

		/// <summary>
		/// Gets or sets the Dialog's language dependent texts
		/// </summary>
		/// 		
		[Browsable(false)]
		public LanguageContainer LanguageText{
			get{return lngC;}
			set{lngC=value;}
		}

		[Category("Quindos specific")]
		[Editor(typeof(NullEditor),typeof(UITypeEditor))] 
		[TypeConverter(typeof(LngTextConverter))]
		[Description("sprachabhängige Texte")]
		public LanguageContainer TabLabel{
			get{return lngL;}
			set{lngL=value;}
		}

		/// <summary>
		/// Gets or sets the Dialog's language dependent ToolTips
		/// </summary>
		/// 		
		[Category("Quindos specific")]
		[Editor(typeof(NullEditor),typeof(UITypeEditor))]
		[TypeConverter(typeof(LngTextConverter))] 
		[Description("sprachabhängige ToolTips")]
		public LanguageContainer ToolTipText{
			get{return lngT;}
			set{lngT=value;}
		}

		[Category("Quindos specific")]
		[Description("Export name")]
		public string XpoName{
			set{xpoName = value;}
			get{return xpoName;}
		}
		[Category("Quindos specific")]
		[Description("QdsName")]
		public string QdsName{
			set{Name = value;}
			get{return Name;}
		}


		[Browsable(false)]
		public string SelectedLanguage{
			set{selLang = value;}
			get{return selLang;}
		}

		[Browsable(false)]
		public ArrayList RefList{
			get{return refList;}
		}

		private BindTo bindTo;
		[Browsable(false)]
		public BindTo BindTo{
			get{return bindTo;}
			set{bindTo = value;}
		}

		/// <summary>
		/// These four command lists are returned and replaced by reference, so edits made through a
		/// getter change the dialog's own list.
		/// </summary>
		[Browsable(false)]
		public StringCollection ProcInst{
			get{return procInst;}
			set{procInst=value;}
		}

		[Browsable(false)]
		public StringCollection InitialProcInst{
			get{return initialProcInst;}
			set{initialProcInst=value;}
		}
		[Browsable(false)]
		public StringCollection ExitProcInst{
			get{return exitProcInst;}
			set{exitProcInst=value;}
		}
		[Browsable(false)]
		public StringCollection VerifyProcInst{
			get{return verifyProcInst;}
			set{verifyProcInst=value;}
		}

		public void UpdateLang(string lng){
			// Sets the form caption to the LanguageText entry for the given language code;
			// SelectedLanguage is not consulted.
			Text = lngC.Text(lng);
		}

		public void PropertyValueChanged(PropertyValueChangedEventArgs e){
		}

		#endregion
		#endregion Methods
		
		#region IDialog Members

		Point IDialog.Location {
			get {
				return Location;
			}
			set {
				Location = value;
			}
		}

		Size IDialog.Size {
			get {
				return Size;
			}
			set {
				Size = value;
			}
		}
		#endregion
	}
}
