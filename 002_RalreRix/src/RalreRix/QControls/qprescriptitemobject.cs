/*
 * Holds the Typ, Name, Dsc and Tag attributes of one Object element, read by Parse and written
 * back by Format as a new Object element appended under a given parent; QPrescriptItem creates one
 * per Object child and calls Format on each.
 */
using System;
using System.Xml;

namespace RalreRix.QControls
{
	public class QPrescriptItemObject
	{
		//--------------------------------------
		private string typ = "";
		private string name = "";
		private string tag = "";
		private string dsc = "";

	
		//------------
		//constructor
		//------------
		public QPrescriptItemObject()
		{
		}

		//------------
		//constructor
		//------------
		public QPrescriptItemObject(XmlNode xn)
		{			
			Parse(xn);
		}
			
		public string Typ
		{
			get
			{
				return typ;
			}
			set
			{
				typ = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}

		public string Dsc
		{
			get
			{
				return dsc;
			}
			set
			{
				dsc = value;
			}
		}

		//-------------------------
		//Parse from xml-configs
		//-------------------------
		public void Parse(XmlNode xn)
		{
			//----------
			//Typ
			//----------
			try
			{
				// A missing attribute throws on Value, which is caught, so the field keeps its
				// previous value, "" on a new instance.
				typ = xn.Attributes.GetNamedItem("Typ").Value;
			}
			catch{}

			//------------
			//Name
			//------------
			try
			{
				name = xn.Attributes.GetNamedItem("Name").Value;
			}
			catch{}

			//--------
			//Dsc
			//--------
			try
			{
				dsc = xn.Attributes.GetNamedItem("Dsc").Value;
			}
			catch{}

			//--------
			//Tag
			//--------
			try
			{
				tag = xn.Attributes.GetNamedItem("Tag").Value;
			}
			catch{}
		}

		//----------------------------------------
		//Format to xml-config
		//-----------------------------------------
		public void Format(XmlNode xn)
		{
			// Every attribute is written even when empty, so a round trip turns a missing
			// attribute into an empty one.
			XmlElement el = xn.OwnerDocument.CreateElement("Object");
			xn.AppendChild(el);

			el.SetAttribute("Typ", typ);
			el.SetAttribute("Name", name);
			el.SetAttribute("Dsc", dsc);
			el.SetAttribute("Tag", tag);
		}
	}
}
