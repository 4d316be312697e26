using System.Data;
using System.Windows.Forms;
using System.Reflection;

using GSys;
using GDef;

namespace Apl
{
    /// <summary>
    /// Summary description for GQDataView.
    /// </summary>
    [DefaultMemberAttribute("Item")]
    public class GQDataView : GDataView
    {
         #region ID ENUMS
        enum IdProp
        {
            /// <summary>
            /// Must stay 1 to match the first name given to MakeProps.
            /// </summary>
            PIdDataTable = 1,    // Xml id for get/set table
        };
        enum IdAttr
        {
            AIdNoOp = 1,
        };
        #endregion ID ENUMS

 		#region PRIVATE FIELDS
		static GXmlProps _Props;
        #endregion PRIVATE FIELDS

        #region PRIVATE METHODS
        #endregion PRIVATE METHODS

		#region CONSTRUCTORS/DESTRUCTOR
        static GQDataView()
        {
            InitStatic();
        }
        /// <summary>
        /// Called when created from within the Code
        /// </summary>
        public GQDataView()
        {

        }
        /// <summary>
        /// Called when created from within an XML-Doc
        /// </summary>
        public GQDataView(GXmlElement xmle) : base()
        {
        // A null element gives an empty view instead of an exception.
        try { if (xmle == null) return; ExecStateFromXmlDoc(xmle);

        }catch { Dispose();  throw; }

        }
        #endregion CONSTRUCTORS/DESTRUCTOR

		#region STATIC METHODS
		protected override void ExecStateFromXmlDoc(GXmlElement xml)
		{
			base.ExecStateFromXmlDoc(xml);

			// attributes
			uint nAttrElements = GXmlElement.CountAttributes(xml);
			for (uint n = 1; n <= nAttrElements; n++)
				_Props.GetXmlAttr(n, xml);

			// children
			uint nChildElements = GXmlElement.CountChildren(xml);
			for (uint n = 1; n <= nChildElements; n++)
			{
				GXmlElement cEle = xml.get_XmlEleAt(n);
				switch (_Props.GetXmlProp(cEle))
				{
					// Each DataTable child replaces Table, so with several children the last one
					// wins.
					case (int)IdProp.PIdDataTable:
					// set data from xml object
					Table = new GQDataTable(cEle);
					break;
					default:
					break;
				}
			}
		}

		/// <summary>
		/// Only walks the attributes and children; nothing is added beyond what the base class
		/// writes.
		/// </summary>
		protected override void ExecStateToXmlDoc(GXmlElement xml, NumberFormat fmt)
		{
			base.ExecStateToXmlDoc(xml, fmt);

			// attributes
			uint nAttrElements = GXmlElement.CountAttributes(xml);
			for (uint n = 1; n <= nAttrElements; n++)
				_Props.GetXmlAttr(n, xml);

			// children
			uint nChildElements = GXmlElement.CountChildren(xml);
			for (uint n = 1; n <= nChildElements; n++)
			{
				GXmlElement cEle = xml.get_XmlEleAt(n);
				switch (_Props.GetXmlProp(cEle))
				{
					default:
					break;
				}
			}
		}

        /// <summary>
        /// Init static members
        /// </summary>
        private static void InitStatic()
        {
            #region DO NOT CHANGE
            // "DataTable" is the first name, so it maps to PIdDataTable = 1.
            _Props = new GXmlProps();
            //property defs
            _Props.MakeProps( "DataTable " ); //list is in same order as enum

            #endregion DO NOT CHANGE

        }
		#endregion STATIC METHODS
	} // GQDataView
}
