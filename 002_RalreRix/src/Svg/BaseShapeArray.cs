/*
 * Keeps a list of BaseShape wrappers built from SVG elements and applies formatting, drawing and
 * disposal to each in list order.
 */
using System;
using System.Xml;
using System.Collections;
using System.Drawing;

namespace Svg {
    public class BaseShapeArray : ArrayList, IDisposable {

        public BaseShapeArray() {
        }

        ~BaseShapeArray() {
            this.Dispose();
        }

        /// <summary>
        /// Hides the ArrayList indexer so callers get BaseShape directly; an item of another type
        /// reads as null.
        /// </summary>
        public new BaseShape this[int index] {
            get {
                return base[index] as BaseShape;
            }
            set {
                base[index] = value;
            }
        }

        #region IDisposable Members
        public virtual void Dispose() {
            foreach (BaseShape bs in this) {
                bs.Dispose();
            }
            this.Clear();
        }
        #endregion

        public void Format(XmlNode xn) {
            foreach (BaseShape bs in this) {
                bs.FormatMe(xn);
            }
        }

        public void Draw(Graphics g) {
            foreach (BaseShape bs in this) {
                // A shape that throws while drawing is skipped so the remaining shapes still
                // paint.
                try {
                    bs.DrawMe(g);
                } catch (Exception) {
                }
            }
        }

        public void Add(ISvgElement elt) {
            base.Add(CreateBaseShape(elt));
        }

        /// <summary>
        /// Overriding this factory lets a subclass choose which BaseShape type Add stores.
        /// </summary>
        protected virtual BaseShape CreateBaseShape(ISvgElement elt) {
            return new BaseShape(elt);
        }
    }
}
