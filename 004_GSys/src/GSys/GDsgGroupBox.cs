/*
 * Design-time group box built from XML. Its state loader first applies the base caption, then
 * splices in an included dialog fragment fetched by name, then hands the merged element to the
 * design data. It carries no bound value of its own, and clicking it or leaving it informs its
 * dialog page.
 */
using System;
using System.Windows.Forms;

using System.Xml;

using CyveRio;

/*
   TorreVia_DsgGroupBox.cs
*/

namespace GSys
{
	public partial class GDsgGroupBox : BoundGroupBoxBase
	{
	   private bool _TextBinding;

		public GDsgGroupBox (GXmlElement xml)
			: base ()
		{
			bool ok = false;
			try
			{
			   // Works here because the base constructors have already created DsgData, which
			   // GSysCtrl reads through.
			   ExecStateFromXmlDoc (xml);
				ok = true;
			}
			finally
			{
			   if (! ok)
				{
				   Dispose (true);
				}
			}
		}

		public GDsgGroupBox ()
		{
		}

		public override string GetValue (out bool ok, out bool b, out double v, out int i)
		{
			ok = false;
			b = false;
			v = double.MinValue;
			i = int.MinValue;

			return null;
		}

		public override bool SetValue (double v, string s, string t)
		{
			return false;
		}

		public override void ClearControlData ()
		{
		}

		public override void Reload ()
		{
		}

		protected override void ExecStateFromXmlDoc (GXmlElement inxml)
		{
		   base.ExecStateFromXmlDoc (inxml);

			GSysString cs = inxml.GetSAttr ("Include");
			XmlElement inxe;
			GXmlElement xe;
			GXmlElement tmxe;
			int n;

			if (cs != null && cs.Length > 0)
			{
				// The Include value is passed to LoadGSysStr, and a null result skips the merge.
				GSysString scs = Module1.GetDbsManager ().LoadGSysStr (cs);
				if (scs != null)
				{
					tmxe = inxml.Document.ImportTopKwdFromString (scs.Value, "Dialog");
					n = (tmxe != null) ? tmxe.Childs : 0;
					// With n = 3 and every child an element, each pass reads index 1, because each
					// append removes one child from tmxe; if the first child is skipped, the next
					// pass reads index 2.
					for (int k = 0; k < n; k++)
					{
						// Appended children leave tmxe; a skipped non-element stays in front.
						inxe = tmxe.NthXmlEle ((uint)(k + 1 - (n - tmxe.Childs)));
					   xe = null;
						if (inxe != null)
						{
							xe = new GXmlElement (inxe);
						}
						if (xe == null) continue;
					   // Tags each merged child with Inc=Y before it is appended to inxml.
					   xe.MakeSetAttrVal ("Inc", "Y");
						inxml.AppendChild (xe);
					}
				}
			}

			// Runs after the merge, so the design data sees the included children too.
			DsgData.StateFromXmlDoc (inxml);
		}

		protected override void ExecStateToXmlDoc (GXmlElement inxml, NumberFormat fmt)
		{
		   DsgData.StateToXmlDoc (inxml, fmt);
		   base.ExecStateToXmlDoc (inxml, fmt);
		}

		public override void UseBindInfo (GXmlElement bixml)
		{
		   bool b;

		  	if (bixml != null)
		  	{
				b = bixml.GetBoolAttr ("TextBinding", false);
				// Keeps the value from the last call when bixml is null, and an absent attribute
				// reads as false.
				_TextBinding = b;
			}

		   LoadBoundData ();
		}

		/// <summary>
		/// A container shows no bound value; its children load their own.
		/// </summary>
		public override void LoadBoundData()
		{
		}

		public override bool SaveBoundData ()
		{
			return true;
		}

		protected override void OnClick (System.EventArgs ea)
		{
		   if (DialogPage != null)
		   	DialogPage.AssertIsFocusPage (true);
			base.OnClick (ea);
		}

		protected override void OnLeave (System.EventArgs ea)
		{
		   MustUpdate ();
		   base.OnLeave (ea);
		}
	}
}
