/*
 * Reads and writes XML state for table controls. Reading first hands the element to the shared
 * GSysCtrl. It then walks each child element, matches it against the IdProp names and applies
 * border style or read-only. Writing emits only the shared control state. The name table is built
 * once by the static constructor.
 */
#pragma warning disable CS0108
using System;
using System.Windows.Forms;
using System.Xml;
using CyveRio.DsgControls;

using GSys;

namespace GSys
{
	//--------- GSys.GBaseTable ---------

	[System.Reflection.DefaultMember ("Item")]
	public abstract class GBaseTable : SysTableControlBase
		{

		#region statics

		private static GXmlEnumProps _Props;
		private enum IdProp
		{
			PIdBorderStyle,
			PIdReadOnly
		};

		static GBaseTable()
			{
			InitStatic ();
			}

		#endregion

		#region contructors

		public GBaseTable()
			{
			}

		#endregion

		#region virtual instance methods

		protected override void	ExecStateFromXmlDoc
										(GXmlElement inxml)
			{
			GSysCtrl.StateFromXmlDoc (inxml);
			// A null element gives a count of 0, so the loop is skipped; the shared control still
			// receives the null first.
			int n = (inxml == null) ? 0 :
									inxml.Childs;
			// Children are numbered from 1 to Childs inclusive.
			for (uint i = 1; i <= n; i++) {
				XmlElement xe = inxml.NthXmlEle (i);
				GXmlElement sxml = null;
				// When NthXmlEle yields nothing, sxml stays null and is still passed to the
				// property lookup.
				if (xe != null)
					sxml = new GXmlElement (xe);

				// The lookup result is cast back to IdProp. Indexes that match neither case fall
				// through, and the child is ignored.
				switch ((IdProp) _Props.GetXmlProp (sxml)){
					case IdProp.PIdBorderStyle: 
						{
						// The current border style goes into GBorderStyle.Style together with the
						// element, and the result replaces it.
						BorderStyle bd =
							BorderStyle;
						BorderStyle =
							GBorderStyle.Style (bd, sxml);
						}
					break;

					case IdProp.PIdReadOnly:
						// ReadOnly takes the element text, parsed by ParseInTxtTrue.
						ReadOnly = sxml.ParseInTxtTrue ();
						break;
					}
				}
			}

		protected override void	ExecStateToXmlDoc(GXmlElement inxml,
												NumberFormat fmt)
			{
			GSysCtrl.StateToXmlDoc (inxml, fmt);
			}

		#endregion

		#region private statics

		private static void InitStatic()
			{
			_Props = new GXmlEnumProps ();
			// The cast in ExecStateFromXmlDoc depends on this order: PIdBorderStyle is 0 and
			// PIdReadOnly is 1.
			_Props.Props = System.Enum.GetNames (typeof(IdProp));
			}

		#endregion

		}

	}
#pragma warning restore CS0108
