using System;
using System.Windows.Forms;
using System.Xml;
using RalreRix.QControls;
using CyveRio.MagicLibrary.Controls;

namespace RalreRix {

	/// <summary>
	/// Zusammenfassung für DpiEditPage.
	/// </summary>
	public class DpiEditPage : CyveRio.MagicLibrary.Controls.TabPage , IEditPage{

		public delegate void DirtyChangeHandler(bool dirty);

		public event DirtyChangeHandler DirtyChanged;

		private EditDialogInfo ucEditDialogInfo;

		private bool code;
		private bool dirty;

		private Designer designer;


		/// <summary>
		/// Initializes a new instance of the <see cref="DpiEditPage"/> class.
		/// Erstellt eine neue Instanz der Klasse DpiEditPage.
		/// </summary>
		/// <param name="d">The Designer this DpiEditPage belongs to.</param>
		/// <param name="name">The title of this tab.</param>
		public DpiEditPage(Designer d, string name): base(name){
			designer = d;
			// Any property edit in the designer's property grid marks this page dirty.
			designer.ViewProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(ViewProperties_PropertyValueChanged);

			ucEditDialogInfo = new EditDialogInfo();
			ucEditDialogInfo.Location = new System.Drawing.Point(0,0);
			// Sized to the page at construction. ThisSizeChanged corrects the size once and then
			// leaves it to anchoring.
			ucEditDialogInfo.Size = new System.Drawing.Size(Width,Height);
			Controls.Add(ucEditDialogInfo);
			SizeChanged+=new EventHandler(ThisSizeChanged);
			// Changes reported by the editor go through Dirty, so DirtyChanged and the title
			// follow them.
			ucEditDialogInfo.DirtyChanged+=new EditDialogInfo.DirtyChangeHandler(DirtyHasChanged);

		}

		/// <summary>
		/// Gets or sets the DialogInfo object that contains the information to edit.
		/// Ruft das DialogInfo Objekt ab, das die zu editierenden Informationen enthält. Bzw. legt es fest.
		/// </summary>
		/// <value>The DialogInfo object to edit.</value>
		public DialogInfo DialogInfo {
			get {
				return ucEditDialogInfo.DialogInfo;
			}
			set{
				ucEditDialogInfo.DialogInfo = value;
			}
		}

		/// <summary>
		/// Returns the XmlDocument of the edited dialog.
		/// </summary>
		/// <returns>XmlDocument</returns>
		public XmlDocument GetXml(){
			XmlDocument d = new XmlDocument(); 
			// DialogInfo.Format writes into the document element, so the root must exist first.
			// Each call returns a fresh document.
			d.AppendChild(d.CreateElement("Root"));
			ucEditDialogInfo.DialogInfo.Format(d.DocumentElement);
			return d;
		}

		/// <summary>
		/// Returns the name of the edited dialog.
		/// </summary>
		/// <returns>string</returns>
		public string GetQdsName() {
			return ucEditDialogInfo.DialogInfo.QdsName;
		}



		/// <summary>
		/// Gets a value indicating whether the content of this TabPage has changed since last save.
		/// Ruft einen Wert ab, der angibt, ob sich inhalt dieses Tabs seit dem letzten Speichern geändert hat.
		/// </summary>
		/// <value>true if the content has been changed, otherwise false.</value>
		public bool Dirty {
			get { 
				return dirty;
			}
			set {
				//gab es eine Änderung?
				if(dirty != value){
					dirty = value;
					OnDirtyChanged(dirty);
				}
				// The title is refreshed on every set, even when the value is unchanged and no
				// event is raised.
				SetTitle(dirty);
			}
		}

		/// <summary>
		/// Reacts to a clicked toolbar button.
		/// Reagiert auf einen geklickten Toolbarbutton.
		/// </summary>
		/// <param name="sender">The sender of the event. This must be the toolbar.</param>
		/// <param name="e">Details about the event.</param>
		/// <param name="page">Just ignore this parameter.</param>
		public void ToolbarButtonClicked(object sender, ToolBarButtonClickEventArgs e, IEditPage page){
			ToolBarButton tbb = e.Button;
			// Only the code and design buttons are handled. Other tags are ignored, and so is the
			// page parameter.
			switch(tbb.Tag.ToString()){
				case "tbbCode": ShowCode(); break;
				case "tbbDesign": ShowDesign(); break;
			}
		}


		/// <summary>
		/// Gets a value indicating whether the XML-Document of this EditPage is valid.
		/// Ruft einen Wert ab, der angibt, ob ein XML-Dokument gültig ist. Bzw. legt ihn fest.
		/// </summary>
		/// <value>true if the XML-Document is valid, otherwise false.</value>
		/// <remarks>You can't change this value.</remarks>
		public bool IsValid {
			get { return true; }
			set {}
		}

		/// <summary>
		/// Gets a value indicating whether the codeview is activated.
		/// Ruft einen Wert ab, der angibt, ob der Quellcode aktiv ist.
		/// </summary>
		/// <value>true if the codeview is active, otherwise false.</value>
		public bool Code {
			get {return code;}
		}

		/// <summary>
		/// Sets the title of this tab.
		/// </summary>
		/// <param name="dirty">True if the content has changed, therefore a new title will be set. False if not.</param>
		public void SetTitle(bool dirty){
			// The title is rebuilt from QdsName each time, so at most one star is added: "Probe"
			// becomes "Probe*" while dirty.
			this.Title = ucEditDialogInfo.DialogInfo.QdsName;
			if(dirty && !Title.EndsWith("*")) Title += "*";
			if(!dirty && Title.EndsWith("*")) Title = Title.Substring(0, Title.Length-1);
		}

#region Privat
		//Quellcode anzeigen
		private void ShowCode() { 
			// Unlike ShowDesign, this leaves the title as it is.
			code = true;
		}
		//Design anzeigen
		private void ShowDesign() {
			code = false;
			SetTitle(dirty);
		}

		private void ThisSizeChanged(object sender, EventArgs e) {
			// Runs only for the first size change, because the handler removes itself. From then
			// on the anchors keep the editor filling the page.
			ucEditDialogInfo.Size = new System.Drawing.Size(Width, Height) ;
			ucEditDialogInfo.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
			SizeChanged -= new EventHandler(ThisSizeChanged);
		}

		//UserControl konnte auf Dirty reagieren.
		private void DirtyHasChanged(bool d) {
			Dirty = d;

		}

		private void OnDirtyChanged(bool d) {
			// Nothing is raised when no handler is attached.
			if(DirtyChanged != null) DirtyChanged(d);
		}

		private void ViewProperties_PropertyValueChanged(object sender, EventArgs e) {
			Dirty = true;
		}

#endregion Privat
	}
}
