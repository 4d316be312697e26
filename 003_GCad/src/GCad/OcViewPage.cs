/*
 * A multiline text box that shows a KOCXDEDoc as XML text built by GGroupXmlFormat, and keeps that
 * XmlDocument in _doc. Its context menu item parses the stored XML back into a document through
 * GGroupXmlFormat.Parse, then shows that result, which replaces _doc.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using GDef;
using GSys;
using GCad;

namespace GCad
{
	public class OcViewPage : TextBox
	{
		/// <summary>
		/// The last formatted XML and the source for "Parse from Xml"; it stays null until a
		/// document has been shown, and the menu item does nothing until then.
		/// </summary>
		private XmlDocument _doc;
		/////////////////////////////////////////////////
		public OcViewPage()
		{
			this.Dock = DockStyle.Fill;
			this.AutoSize = false;
			this.Multiline = true;
			this.BackColor = Color.AliceBlue;

			ContextMenu menu = new ContextMenu();
			MenuItem parMenu = new MenuItem();
			parMenu.Text = "Parse from Xml...";
			parMenu.Click += new EventHandler(this.OnParseXml);
			menu.MenuItems.Add(parMenu);

			this.ContextMenu = menu;
		}

		/////////////////////////////////////////////////		
		public unsafe OCAS.KOCXDEDoc* Document
		{set
			{	ShowDocument(value);
			}
		}

		/////////////////////////////////////////////////		
		protected override void OnMouseDown(MouseEventArgs e)
		{
			GSysTabPage page = null;
			// Clicking the text makes the containing tab page, if there is one, the focused page
			// before normal mouse handling runs.
			page = this.Parent as GSysTabPage;
			if ( page != null)
			{	page.MakeFocusPage();
			}
			base.OnMouseDown (e);
		}


		//********************************************************
		// Private methods 
		private unsafe void ShowDocument(OCAS.KOCXDEDoc* doc)
		{
			StringWriter stt = null;
			// A null document leaves both the text and _doc unchanged.
			if ( doc != null )
			{	_doc = GGroupXmlFormat.Format(doc);
				stt = new StringWriter();
				_doc.Save(stt);
				this.Text = stt.ToString();
			}
		}

		/////////////////////////////////////////////////		
		private unsafe void OnParseXml(Object sender, EventArgs e)
		{
			if ( _doc != null )
			{	OCAS.KOCXDEDoc* doc = GGroupXmlFormat.Parse(_doc);
				ShowDocument(doc);
			}
		}

	}
}
