using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;

namespace Svg
{
	/// <summary>
	/// Constructors and designer access of SvgElement: properties from the node (or empty), the
	/// transform read from the "transform" attribute (identity when absent), numeric access to
	/// the properties.
	/// </summary>
	public abstract partial class SvgElement : ISvgElement
	{
		/// <summary>
		/// An element read from a node, inheriting from its group. A transform list such as
		/// "translate(10,0) scale(2)" applies its last entry to the points first.
		/// </summary>
		protected SvgElement(XmlNode xn, SvgProperties inhProps)
		{
			props = new SvgProperties(xn, inhProps);
			transMatrix = new Matrix();
			string t = props.GetValue("transform");
			if (t != null)
			{
				foreach (Match m in Regex.Matches(t, @"[A-Za-z]+\s*\([^)]*\)"))
				{
					SvgTransform tf = new SvgTransform(Regex.Replace(m.Value, @"\s*\(", "("));
					using (Matrix part = tf.GdiMatrix)
					{
						transMatrix.Multiply(part, MatrixOrder.Prepend);
					}
				}
			}
		}

		/// <summary>A node without attributes to read (comments).</summary>
		protected SvgElement(XmlNode xn)
		{
			props = new SvgProperties();
			transMatrix = new Matrix();
		}

		/// <summary>A new element with initial properties and no transform.</summary>
		protected SvgElement()
		{
			props = new SvgProperties();
			transMatrix = new Matrix();
		}

		[Browsable(false)]
		public Matrix TransMatrix
		{
			get { return transMatrix; }
			set { transMatrix = value; }
		}

		public float GetValue(string name)
		{
			return SvgValue.GetFloat(props.GetValue(name));
		}

		public int GetIntValue(string name)
		{
			return (int)GetValue(name);
		}

		public void SetValue(string name, float value)
		{
			props.Set(name, value.ToString(CultureInfo.InvariantCulture));
		}
	}
}
