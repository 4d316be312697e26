using System;
using System.Collections;
using System.ComponentModel;

namespace RalreRix.QControls
{
	/// <summary>
	/// Property grid view of a dialog control: only the properties named in its RefList.
	/// </summary>
	public class PropertyConverter : TypeConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection all = TypeDescriptor.GetProperties(value, attributes, false);
			IList names = Names(value);
			if (names == null) return all;
			ArrayList shown = new ArrayList();
			foreach (PropertyDescriptor pd in all)
			{
				if (names.Contains(pd.Name)) shown.Add(pd);
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])shown.ToArray(typeof(PropertyDescriptor)));
		}

		/// <summary>The names to show; null shows all.</summary>
		protected virtual IList Names(object value)
		{
			IDialog d = value as IDialog;
			return d != null ? d.RefList : null;
		}
	}

	/// <summary>Shows the properties declared by the object's own class (not those of Control).</summary>
	public class ObjectConverterItemList : PropertyConverter
	{
		protected override IList Names(object value)
		{
			ArrayList names = new ArrayList();
			for (Type t = value.GetType(); t != null && t.Assembly == typeof(ObjectConverterItemList).Assembly; t = t.BaseType)
			{
				foreach (System.Reflection.PropertyInfo pi in t.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
					names.Add(pi.Name);
			}
			return names;
		}
	}

	public class ObjectConverterPureXml : ObjectConverterItemList
	{
	}

	public class ObjectConverterQKey : ObjectConverterItemList
	{
	}

	public class PropertyConverterDialogInfo : ObjectConverterItemList
	{
	}

	public class PropertyConverterWebBrowser : PropertyConverter
	{
	}

	/// <summary>Action of a menu text box: plain text.</summary>
	public class ActionConverter : StringConverter
	{
	}

	/// <summary>Custom date/time format of a DateTimeBox: plain text.</summary>
	public class CustomFormatTypeConverter : StringConverter
	{
	}
}
