/*
 * Holds one field entry of a configuration and converts it to and from XML. Parse reads the node's
 * own attributes, a FieldTyps child with its own attributes and a Language child handed to
 * LanguageContainer, and turns every Object child into a QPrescriptItemObject. Format writes the
 * same data back as a KField element appended under the given node, with FieldTyps, Language and
 * Object children in that order.
 */
using System;
using System.Xml;
using System.Collections;
using CyveRio.DsgControls;

namespace RalreRix.QControls
{
	public class QPrescriptItem
	{
		//----------------
		private string kfString="";
		/// <summary>
		/// InUse, Free and IsId start as "0", and Parse maps an empty attribute on them back to
		/// "0", so these three hold an empty string only if a setter assigns one.
		/// </summary>
		private string inUse="0";
		private string free="0";
		private string assign="";
		private string length="";
		private string isId="0";
		private string fieldTyp="";
		private string qlength="";
		private string cat="";
	
		private LanguageContainer lc = new LanguageContainer();
		
		private ArrayList objects = new ArrayList();
		
		//--------------
		//Constructor
		//--------------
		public QPrescriptItem()
		{
		}
		
		//--------------
		//Constructor
		//--------------
		public QPrescriptItem(XmlNode xn)
		{
			Parse(xn);
		}
		
		//---------
		//Setter
		//---------
		public string KF_String
		{
			get
			{
				return kfString;
			}
			set
			{
				kfString = value;
			}
		}

		public string InUse
		{
			get
			{
				return inUse;
			}
			set
			{
				inUse = value;
			}
		}

		public string Free
		{
			get
			{
				return free;
			}
			set
			{
				free = value;
			}
		}

		public string Assign
		{
			get
			{
				return assign;
			}
			set
			{
				assign = value;
			}
		}

		public string Length
		{
			get
			{
				return length;
			}
			set
			{
				length = value;
			}
		}

		public string IsId
		{
			get
			{
				return isId;
			}
			set
			{
				isId = value;
			}
		}

		public string FieldTyp
		{
			get
			{
				return fieldTyp;
			}
			set
			{
				fieldTyp = value;
			}
		}

		public string Qlength
		{
			get
			{
				return qlength;
			}
			set
			{
				qlength = value;
			}
		}

		public string Cat
		{
			get
			{
				return cat;
			}
			set
			{
				cat = value;
			}
		}

		public LanguageContainer Lc
		{
			get
			{
				return lc;
			}
			set
			{
				lc = value;
			}
		}

		public ArrayList Objects
		{
			get
			{
				return objects;
			}
			set
			{
				objects = value;
			}
		}
		
		//----------
		//Parser
		//----------
		public void Parse(XmlNode xn)
		{
			//KF_String
			try
			{
				// Each attribute is read in its own try: a missing attribute makes GetNamedItem
				// return null, the Value access throws, and the field keeps its previous value.
				kfString = xn.Attributes.GetNamedItem("KF_String").Value;
			}
			catch{}

			//InUse
			try
			{
				string str = xn.Attributes.GetNamedItem("InUse").Value;
				// Example: InUse="" gives "0", InUse="1" gives "1".
				inUse = (str == "") ? "0" : str;
			}
			catch{}

			//Free
			try
			{
				string str = xn.Attributes.GetNamedItem("Free").Value;
				free = (str == "") ? "0" : str;
			}
			catch{}

			//Assign
			try
			{
				assign = xn.Attributes.GetNamedItem("Assign").Value;
			}
			catch{}

			//IsId
			try
			{
				string str = xn.Attributes.GetNamedItem("IsId").Value;
				isId = (str == "") ? "0" : str;
			}
			catch{}

			//Length
			try
			{
				length = xn.Attributes.GetNamedItem("Length").Value;
			}
			catch{}

			//FieldTyps
			try
			{
				// Only the first FieldTyps child is read; its Length attribute fills qlength,
				// separate from the item's own Length attribute.
				XmlNode childNode = xn.SelectSingleNode("FieldTyps");
				
				if(childNode != null)
				{
					//FieldTyp
					try
					{
						fieldTyp = childNode.Attributes.GetNamedItem("FieldTyp").Value;
					}
					catch{}
								
					//Qlength
					try
					{
						qlength = childNode.Attributes.GetNamedItem("Length").Value;
					}
					catch{}
								
					//Cat
					try
					{
						cat = childNode.Attributes.GetNamedItem("Cat").Value;
					}
					catch{}
								
					//Language
					try
					{
						XmlNode languageNode = childNode.SelectSingleNode("Language");
						// Any exception from the Language lookup or LanguageContainer.Parse is
						// swallowed, leaving lc as it was.
						lc.Parse(languageNode);
					}
					catch
					{}
				}
			}
			catch{}
			
			//--------------------------------------
			//Read objectnodes for current fieldnode
			//--------------------------------------
			XmlNodeList inList = xn.SelectNodes("Object");
			
			// Objects are appended in document order to the existing list without clearing it.
			foreach(XmlNode el in inList)
			{
				QPrescriptItemObject fsItemObj = new QPrescriptItemObject(el);
				objects.Add(fsItemObj);
			}
		}

		//-------------
		//Format
		//-------------
		public void Format(XmlNode xn)
		{
			// xn must belong to a document, since every element is created through
			// xn.OwnerDocument.
			XmlElement el = xn.OwnerDocument.CreateElement("KField");
			xn.AppendChild(el);

			el.SetAttribute("KF_String", kfString);
			el.SetAttribute("InUse", inUse);
			el.SetAttribute("Free", free);
			el.SetAttribute("Assign", assign);
			el.SetAttribute("IsId", isId);
			el.SetAttribute("Length", length);

			// FieldTyps and Language are written even when their values are empty, so a formatted
			// item always has both children.
			XmlElement formatfieldTyp = xn.OwnerDocument.CreateElement("FieldTyps");
			el.AppendChild(formatfieldTyp);
			
			formatfieldTyp.SetAttribute("FieldTyp", fieldTyp);
			formatfieldTyp.SetAttribute("Length", qlength);
			formatfieldTyp.SetAttribute("Cat", cat);
			
			XmlElement langEl = el.OwnerDocument.CreateElement("Language");
			formatfieldTyp.AppendChild(langEl);
			lc.Format(langEl);

			foreach(object o in objects)
			{
				// The list must hold only QPrescriptItemObject or null entries; null entries are
				// skipped and each other one appends its own Object element under KField.
				QPrescriptItemObject adpfo = (QPrescriptItemObject)o;
				if(adpfo != null)
				{
					adpfo.Format(el);
				}
			}
		}
	}
}
