/*
 * Loads a data table's columns from an XML element, on top of the state the base table reads
 * itself. Attributes are passed one at a time to a property table shared by all instances. Each
 * child element that is recognised as a column is then matched by its descriptor name against the
 * existing columns. A new name creates a column, a known name reloads that column in place, and a
 * change of its Visible flag moves it between the visible Columns list and the hidden list.
 * Writing state back is left entirely to the base class.
 */
using System;
using GSys;
using System.Windows.Forms;
using System.Xml; 

namespace GDef {
    public class GDataTable : GSysDataTable {
        public GDataTable() {
        }
        /// <summary>
        /// A null element leaves the table without XML-loaded columns; otherwise the same loader as
        /// StateFromXmlDoc runs.
        /// </summary>
        public GDataTable(GXmlElement xml) {
            if (xml == null) {
                return;
            }
            ExecStateFromXmlDoc(xml); 
        }
        /// <summary>
        /// n is 1-based, so n = 1 reads Columns[0]; the result is null if that entry is not a
        /// GDataColumn.
        /// </summary>
        public GDataColumn GetVisiDataColumn(uint n) {
            return Columns[(int) n - 1] as GDataColumn; 
        }
        public GDataColumn GetHidnDataColumn(uint n) {
            return _HidnDataCols[(int) n - 1] as GDataColumn; 
        }
        public GDataColumn RemVisiColumn(uint n) {
            return base.RemVisiColumn(n) as GDataColumn; 
        }
        public GDataColumn RemHidnColumn(uint n) {
            return base.RemHidnColumn(n) as GDataColumn; 
        }
        public override void StateFromXmlDoc(GXmlElement inxml) {
            ExecStateFromXmlDoc(inxml);
        }

        public override void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
            ExecStateToXmlDoc(inxml, fmt); 
        }

        protected override void ExecStateFromXmlDoc(GXmlElement inxml) {
            base.ExecStateFromXmlDoc(inxml);
            GXmlElement xml;
            uint i, tmp2b, j;
            int tmp25, tmp28, tmp;
            if (inxml == null) tmp = 0; else tmp = inxml.Attrs;
            j = 1;
            // Attribute indices run from 1 to Attrs; the guard stops the do-while from running
            // once when there are none.
            if (1 <= (uint) tmp) {
                do {
                    _Props.GetXmlAttr(j, inxml);
                    j += 1;
                } while (j <= (uint) tmp);
            }
            if (inxml == null) tmp28 = 0; else tmp28 = inxml.Childs;
            i = 1;
            if (1 <= (uint) tmp28) {
                do {
                    GDataColumn c, ncol, odcol;
                    bool vis;
                    XmlElement mtzxmle = inxml.NthXmlEle(i);
                    xml = null;
                    if (mtzxmle != null) xml = new GXmlElement(mtzxmle);
                    // Only children for which the property lookup returns 0, the value of
                    // PIdDataColumn, are read as columns; any other child is skipped.
                    if (_Props.GetXmlProp(xml) == 0) {
                        GSysString nm = GSysString.GDscName((xml.GetSAttr("Dsc")).IntDsc());
                        // The sign of the result says where the name lives: positive is a 1-based
                        // visible index, negative a hidden one, and 0 means not found. E.g. -3
                        // gives tmp2b = 3, the third hidden column.
                        tmp25 = FindDataCol(nm);
                        // A missing Visible attribute counts as visible.
                        vis = xml.GetBoolAttr("Visible", true);
                        if (tmp25 == 0) {
                            ncol = new GDataColumn(xml);
                            if (vis)
                                Columns.Add(ncol);
                            else
                                _HidnDataCols.Add(ncol);
                        } else {
                            tmp2b = (uint) Math.Abs(tmp25);
                            if (tmp25 > 0) {
                                if (vis)
                                    GetVisiDataColumn(tmp2b).StateFromXmlDoc(xml);
                                else {
                                    // A visible column now marked hidden is removed, reloaded and
                                    // appended to the hidden list, so it keeps its object but not
                                    // its position.
                                    c = RemVisiColumn(tmp2b);
                                    c.StateFromXmlDoc(xml);
                                    _HidnDataCols.Add(c);
                                }
                            } else if (!vis) {
                                GetHidnDataColumn(tmp2b).StateFromXmlDoc(xml);
                            } else {
                                odcol = RemHidnColumn(tmp2b);
                                odcol.StateFromXmlDoc(xml);
                                Columns.Add(odcol);
                            }
                        }
                    }
                    i += 1;
                } while (i <= (uint) tmp28);
            }
        }
        protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) {
            base.ExecStateToXmlDoc(inxml, fmt);
        }
        enum IdProp {
            PIdDataColumn
        };
        enum IdAttr {
            AIdNoOp
        };
        void InitInst() {
        }
        static void InitStatic() {
            // Runs once from the static constructor; the property and attribute names every table
            // uses come from the two enums below.
            _Props = new GXmlEnumProps();
            _Props.Props = Enum.GetNames(typeof(GDataTable.IdProp));
            _Props.Attrs = Enum.GetNames(typeof(GDataTable.IdAttr));
        }
        static GXmlEnumProps _Props;
        protected GSysDataBuffer _DataBuf;
        static GDataTable() {
            InitStatic();
        }
    }
}
