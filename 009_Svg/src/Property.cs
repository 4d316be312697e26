/*
 * Holds the presentation properties of one SVG element as a table that maps each name to a value,
 * an initial default and an inherited flag. Building a set from a node stores the node's
 * attributes and its style entries first. Every entry still at its initial value then takes the
 * parent set's value, and a text element gets its content as "text". A value equal to its initial
 * value counts as unset, so FormatMe writes back only the others.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Globalization;

namespace Svg
{
	public class SvgProperties
	{
		static CultureInfo enCI = new CultureInfo("en-US",true);

		/// <summary>
		/// Maps each name to its Property; keys are case-sensitive, and Add throws on a name that
		/// is already present.
		/// </summary>
		Hashtable properties = new Hashtable();

		SvgProperties inhProps = null;

		public SvgProperties()
		{
			InitializeProperties();
		}

		public SvgProperties(XmlNode xn, SvgProperties iPs)
		{
			inhProps = iPs;
			
			InitializeProperties();
			ParseNode(xn,inhProps);
		}

		/// <summary>
		/// Builds an empty set with no defaults, so GetValue returns null and IsInitializeValue
		/// returns true for every name until Set adds entries.
		/// </summary>
		public SvgProperties(bool b)
		{}
		/// <summary>
		/// Parses without the defaults, so only names found on the node or taken from the parent
		/// end up in the table.
		/// </summary>
		public SvgProperties(XmlNode xn, SvgProperties iPs, bool b)
		{
			inhProps = iPs;
			ParseNode(xn,inhProps);

		}

		void ParseNode(XmlNode xn, SvgProperties iPs)
		{
			inhProps = iPs;

			XmlAttributeCollection attributes = xn.Attributes;
			
			if(attributes.Count > 0)
			{
				foreach(XmlAttribute a in attributes)
				{
					if(a.Name=="style")
					{
						string s = a.InnerXml;
						string[] styles = s.Split(';');
						foreach(string style in styles)
						{
							// Only parts with a colon after their first character count, so
							// "fill:red;;:x;stroke" stores just fill=red.
							if(style.IndexOf(":")>0)
							{
								Regex regex = new Regex(":");
								string[] propertyValue = regex.Split(style.Trim());
								Set(propertyValue[0],propertyValue[1]);
							}
						}
					}
					else
					{
						Set(a.Name,a.Value);
					}
				}
			}

			// Runs after the node's own values so that those win. Each parent name that is absent
			// here, or still at its initial value, takes the parent's current value. A value
			// written on the node that equals the default also counts as unset and is replaced.
			if(inhProps!=null && inhProps.Length>0)
			{
				IDictionaryEnumerator iDicEnum = iPs.Properties.GetEnumerator();
				while(iDicEnum.MoveNext())
				{
					string key = (string)iDicEnum.Key;
					if(IsInitializeValue(key))
					{
						Set(key,((Property)iDicEnum.Value).PropValue);
					}
				}
			}

			if(xn.Name=="text") 
			{
				// The text content, entities resolved; an attribute named "text" is overruled.
				Set("text",xn.InnerText);
			}
		}

		void InitializeProperties()
		{
			Add("fill",true                ,"black");
			Add("fill-opacity",true        ,"1");
			Add("font",true                ,String.Empty);
			Add("font-family",true         ,"Arial");
			Add("font-size",true           ,"medium");
			Add("font-size-adjust",true    ,"none");
			Add("font-stretch",true        ,"normal");
			Add("font-style",true          ,"normal");
			Add("font-variant",true        ,"normal");
			Add("font-weight",true         ,"normal");
			Add("opacity",false             ,"1");
			Add("offset",false             ,"0");
			Add("stop-color",false             ,"black");
			Add("stop-opacity",false             ,"1");
			Add("stroke",true              ,"none");
			Add("stroke-dasharray",true    ,"none");
			Add("stroke-dashoffset",true   ,"0");
			Add("stroke-linecap",true      ,"butt");
			Add("stroke-linejoin",true     ,"miter");
			Add("stroke-miterlimit",true   ,"4");
			Add("stroke-opacity",true      ,"1");
			Add("stroke-width",true       ,"1");
			Add("transform",false        ,"matrix(1 0 0 1 0 0)");
		}

		/// <summary>
		/// Writes each property whose value differs from its initial value as an attribute of xn,
		/// which must be an XmlElement. Names added by Set have a null default, so they qualify
		/// whenever they hold a value.
		/// </summary>
		public void FormatMe(XmlNode xn)
		{
			if(this.Length>0)
			{
				IDictionaryEnumerator iDicEnum = this.Properties.GetEnumerator();
				while(iDicEnum.MoveNext())
				{
					string key = (string)iDicEnum.Key;
					Property prop = (Property)iDicEnum.Value;
					if(!IsInitializeValue(key))
					{
						((XmlElement)xn).SetAttribute(key,prop.PropValue);
					}
				}
			}
		}

		public void Add(string propertyName, 
			bool isInherited,
			string initialValue)
		{
			properties.Add(propertyName,new Property(isInherited,initialValue));
		}

		/// <summary>
		/// An unknown name is added as not inherited with a null initial value, so any non-null
		/// value later set on it counts as changed.
		/// </summary>
		public void Set(string propertyName, string Value)
		{
			if(!this.properties.ContainsKey(propertyName))
				this.Add(propertyName,false,null);
			
			((Property)properties[propertyName]).PropValue = Value;
			
		}

		public string GetValue(string propertyName)
		{
			if(properties.ContainsKey(propertyName))
				return ((Property)properties[propertyName]).PropValue;
			else 
				return null;
		}

		#region Classmethod
		public bool IsInherited(string propertyName)
		{
			if(this.properties.ContainsKey(propertyName))
				return ((Property)properties[propertyName]).IsInherited;
			else
				return true;
		}

		/// <summary>
		/// Compares the effective value, which falls back to the initial one, by string equality;
		/// unknown names count as initial. For example, fill set to "black" is reported as initial.
		/// </summary>
		public bool IsInitializeValue(string propertyName)
		{
			if(this.properties.ContainsKey(propertyName))
			{
				string s1 = ((Property)properties[propertyName]).PropValue;
				string s2 = ((Property)properties[propertyName]).InitialValue;
				if(s1!=s2)
					return false;
				else
					return true;
			}
			else
			{
				return true;
			}
		}

		public bool Contains(string propertyName)
		{
			if(!this.properties.ContainsKey(propertyName))
				return false;
			else 
				return true;
		}
		#endregion

		#region Properties
		public Hashtable Properties 
		{
			get 
			{
				return properties;
			}
		}
		public int Length 
		{
			get
			{ 
				return properties.Count;
			}
		}
		public ArrayList Brushes
		{
			get
			{
				SvgBrush svgB = new SvgBrush(this);
				return svgB.Brushes;
			}
		}
		public ArrayList Pens
		{
			get
			{
				SvgPen svgP = new SvgPen(this);
				return svgP.Pens;
			}
		}
		#endregion
	}

	public class Property
	{
		bool isInherited;
		string initialValue;
		string propValue;

		public Property(bool isInh, string iniVal) 
		{
			this.isInherited = isInh;
			this.initialValue = iniVal;
			this.propValue = null;				
		}

		public bool IsInherited
		{
			get 
			{ 
				return isInherited; 
			}
		}
		public string InitialValue
		{
			get 
			{ 
				return initialValue; 
			}
		}
		/// <summary>
		/// A null stored value means unset and reads as the initial value, so assigning null resets
		/// the property to its default.
		/// </summary>
		public string PropValue
		{
			get 
			{
				if(propValue!=null)
					return this.propValue;
				else 
					return this.InitialValue;
			}
			set 
			{
				this.propValue=value;
			}
		}
	}
}
