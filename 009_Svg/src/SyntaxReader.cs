/*
 * Answers whether a word is a known SVG element name or attribute name, using two built-in word
 * lists that the constructor loads into hash tables.
 */
using System;
using System.Collections;

namespace Svg
{
	/// <summary>
	/// Names the code editor colours: SVG element and attribute names. The syntax file named by
	/// the caller is not shipped, so the lists are built in.
	/// </summary>
	public class SyntaxReader
	{
		/// <summary>
		/// Names are matched case-sensitively, so camel-case names such as textPath only match when
		/// written exactly that way.
		/// </summary>
		private static readonly string[] Elements = {
			"svg", "g", "defs", "desc", "title", "symbol", "use", "image", "switch", "style",
			"path", "rect", "circle", "ellipse", "line", "polyline", "polygon",
			"text", "tspan", "tref", "textPath", "marker", "pattern", "clipPath", "mask", "filter",
			"linearGradient", "radialGradient", "stop", "a", "font", "metadata", "view", "script" };

		/// <summary>
		/// "style" appears in both lists, so IsElement and IsAttribute both return true for it.
		/// </summary>
		private static readonly string[] Attributes = {
			"id", "class", "style", "transform", "viewBox", "preserveAspectRatio", "width", "height",
			"x", "y", "x1", "y1", "x2", "y2", "cx", "cy", "r", "rx", "ry", "d", "points", "href",
			"fill", "fill-opacity", "fill-rule", "stroke", "stroke-width", "stroke-opacity",
			"stroke-dasharray", "stroke-dashoffset", "stroke-linecap", "stroke-linejoin",
			"stroke-miterlimit", "opacity", "font-family", "font-size", "font-style", "font-weight",
			"font-variant", "font-stretch", "text-anchor", "offset", "stop-color", "stop-opacity",
			"gradientUnits", "gradientTransform", "fx", "fy", "xmlns", "version", "QdsName" };

		/// <summary>
		/// Each name is stored as its own value, and only the keys are ever looked up.
		/// </summary>
		private Hashtable _elements = new Hashtable();
		private Hashtable _attributes = new Hashtable();
		private string _name;

		public SyntaxReader(string name)
		{
			_name = name;
			// Assigning through the indexer instead of calling Add means a name listed twice
			// overwrites itself instead of throwing.
			foreach (string s in Elements) _elements[s] = s;
			foreach (string s in Attributes) _attributes[s] = s;
		}

		public bool IsElement(string s)
		{
			// The null check comes first because Hashtable.ContainsKey throws on a null key; here
			// null simply counts as not a name.
			return s != null && _elements.ContainsKey(s);
		}

		public bool IsAttribute(string s)
		{
			return s != null && _attributes.ContainsKey(s);
		}
	}
}
