using System.Windows.Forms;
using System.Reflection;

using GSys;
using GDef;

namespace Apl
{
    /// <summary>
    /// Summary description for GQDataGrid.
    /// </summary>
	[DefaultMemberAttribute("Item")]
    public class GQDataGrid : GDataGrid
    {
        #region ID ENUMS
        /// <summary>
        /// Values must follow the order of the names passed to MakeProps, counted from 1.
        /// </summary>
        enum IdProp
        {
            PIdDataView = 1,    // Xml id for get/set view
        };
		enum IdMeth
		{
			MIdNoOp = 1,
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
        static GQDataGrid()
        {
            InitStatic();
        }

        /// <summary>
        /// Called when created from within an XML-Doc
        /// </summary>
        public GQDataGrid(GXmlElement xml)
        {
        // If loading from XML throws, the grid is disposed before the exception is passed on.
        try { ExecStateFromXmlDoc(xml);

        }catch { Dispose();  throw; }

        }

		/// <summary>
		/// Called when created from within the Code
		/// </summary>
		public GQDataGrid() : base()
		{
			
		}
		#endregion CONSTRUCTORS/DESTRUCTOR

		#region STATIC METHODS
		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
			base.ExecStateFromXmlDoc(inxml);
			
            //attributes
			uint nAttrElements = GXmlElement.CountAttributes(inxml);
			// Attribute and child indexes are one-based, so the loops run from 1 to the count
			// inclusive.
			for (uint n = 1; n <= nAttrElements; n++)
				_Props.GetXmlAttr(n, inxml);

            //children
     		uint nChildElements = GXmlElement.CountChildren(inxml);
			for (uint n = 1; n <= nChildElements; n++)
			{
				GXmlElement cEle = inxml.get_XmlEleAt(n);
				switch (_Props.GetXmlProp(cEle))
				{
					case (int)IdProp.PIdDataView:
					// A data source that is already set is kept; only the first DataView child
					// creates one.
					if (DataSource == null)
						// set data from xml object
						DataSource = new GQDataView(cEle);
					break;
					default:
					break;
				}
			}
		}

		/// <summary>
		/// The loops only read properties and write nothing; the base class does the actual saving.
		/// </summary>
		protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			base.ExecStateToXmlDoc(inxml, fmt);
			
			// attributes
			uint nAttrElements = GXmlElement.CountAttributes(inxml);
			for (uint n = 1; n <= nAttrElements; n++)
				_Props.GetXmlAttr(n, inxml);

			// children
			uint nChildElements = GXmlElement.CountChildren(inxml);
			for (uint n = 1; n <= nChildElements; n++)
			{
				GXmlElement cEle = inxml.get_XmlEleAt(n);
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
            // The static constructor builds the name table once for every grid; "DataView" maps to
            // id 1.
            _Props = new GXmlProps();
            //property defs
            _Props.MakeProps( "DataView " ); //list is in same order as enum

            #endregion DO NOT CHANGE

		}
		#endregion STATIC METHODS
	} // GQDataGrid
}
