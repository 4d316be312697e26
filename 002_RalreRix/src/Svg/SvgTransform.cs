/*
 * Holds one SVG transform as an SvgMatrix and converts it to and from text and GDI+ matrices. The
 * string constructor reads a single function such as "rotate(45 10 20)", parses its numbers and
 * applies the matching Set method to an identity matrix; unknown names and text without "(" leave
 * the identity. ToString goes through a GDI+ Matrix and FormatMatrix to give "matrix(...)" text.
 * The Set methods other than SetMatrix combine with the current matrix, so several calls build up.
 */
using System;
using System.Drawing.Drawing2D;
using System.Text;
using Svg.Transforms;

namespace Svg {
    public class SvgTransform : SvgValue {
        #region Static-Routines
        /// <summary>
        /// Writes the six values of Elements, the linear part row by row and then the x and y
        /// offsets, separated by single spaces inside "matrix(" and ")".
        /// </summary>
        public static string FormatMatrix(Matrix m) {
            float[] elements = m.Elements;
            StringBuilder sb = new StringBuilder();
            sb.Append("matrix(");
            for (int i = 0; i < elements.Length; i++) {
                if (i > 0)
                    sb.Append(" ");

                sb.Append(SvgValue.Format(elements[i]));
            }
            sb.Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// Unlike FormatMatrix, this returns the bare identity values without the "matrix(...)"
        /// wrapper.
        /// </summary>
        public static string FormatIdentity() {
            return "1 0 0 1 0 0";
        }
        #endregion

        #region SvgTransform-Framework

        private SvgMatrix _svgMatrix;

        public SvgTransform() {
            _svgMatrix = new SvgMatrix();
        }

        public SvgTransform(SvgMatrix m) {
            _svgMatrix = m;
        }

        public SvgTransform(Matrix m) {
            _svgMatrix = new SvgMatrix(m);
        }


        public SvgTransform(String trans) {
            _svgMatrix = new SvgMatrix();

            if (SvgValue.NotEmpty(trans)) {
                // The function name is everything before the first "(", and the arguments run from
                // after it to the second-to-last character, so the text is taken to end in ")";
                // for "scale(2)" the name is "scale" and the arguments "2".
                int i = trans.IndexOf("(");
                if (i >= 0) {
                    string name = trans.Substring(0, i);
                    string args = trans.Substring(i + 1, trans.Length - i - 2);
                    // Spaces and commas separate the values; runs of them count once, so "10, 20"
                    // gives two entries.
                    string[] svals = args.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    int cnt = svals.Length;
                    float[] vals = new float[cnt];
                    for (int k = 0; k < cnt; k++) {
                        vals[k] = SvgValue.Parse(svals[k]);

                    }
                    // Each function accepts only the argument counts SVG allows and throws
                    // ApplicationException otherwise, for example for "translate(1 2 3)". A
                    // one-value translate sets ty to 0 and a one-value scale scales both axes
                    // equally.
                    switch (name) {
                        case "translate":
                            switch (cnt) {
                                case 1:
                                    SetTranslate(vals[0], 0);
                                    break;
                                case 2:
                                    SetTranslate(vals[0], vals[1]);
                                    break;
                                default:
                                    throw new ApplicationException("Wrong number of arguments in translate transform");
                            }
                            break;
                        case "rotate":
                            switch (cnt) {
                                case 1:
                                    SetRotate(vals[0]);
                                    break;
                                case 3:
                                    SetRotate(vals[0], vals[1], vals[2]);
                                    break;
                                default:
                                    throw new ApplicationException("Wrong number of arguments in rotate transform");
                            }
                            break;
                        case "scale":
                            switch (cnt) {
                                case 1:
                                    SetScale(vals[0], vals[0]);
                                    break;
                                case 2:
                                    SetScale(vals[0], vals[1]);
                                    break;
                                default:
                                    throw new ApplicationException("Wrong number of arguments in scale transform");
                            }
                            break;
                        case "skewX":
                            if (cnt == 1)
                                SetSkewX(vals[0]);
                            else
                                throw new ApplicationException("Wrong number of arguments in skewX transform");
                            break;
                        case "skewY":
                            if (cnt == 1)
                                SetSkewY(vals[0]);
                            else
                                throw new ApplicationException("Wrong number of arguments in skewY transform");
                            break;
                        case "matrix":
                            // matrix needs exactly six values and replaces the current matrix
                            // rather than combining with it.
                            if (cnt == 6)
                                SetMatrix(new SvgMatrix((double)vals[0], (double)vals[1],
                                    (double)vals[2], (double)vals[3],
                                    (double)vals[4], (double)vals[5]));
                            else
                                throw new ApplicationException("Wrong number of arguments in matrix transform");
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        public SvgMatrix SvgMatrix {
            get {
                return _svgMatrix;
            }
        }

        public Matrix GdiMatrix {
            get {
                return _svgMatrix.ToMatrix();
            }
        }

        public override String ToString() {
            String res = null;

            // The Matrix obtained from GdiMatrix is disposed as soon as the text is built.
            using (Matrix m = this.GdiMatrix) {
                res = FormatMatrix(m);
            }
            return res;
        }


        public void SetMatrix(SvgMatrix m) {
            _svgMatrix = m;
        }

        /// <summary>
        /// Each Set method stores the matrix returned by the SvgMatrix operation in place of the
        /// old field value.
        /// </summary>
        public void SetTranslate(float tx, float ty) {
            _svgMatrix = _svgMatrix.Translate(tx, ty);
        }

        public void SetScale(float sx, float sy) {
            _svgMatrix = _svgMatrix.ScaleNonUniform(sx, sy);
        }

        public void SetRotate(float angle) {
            _svgMatrix = _svgMatrix.Rotate(angle);
        }

        public void SetRotate(float angle, float cx, float cy) {
            // Moves to the centre, rotates, then moves back, so the rotation turns about (cx,cy)
            // as SVG defines for rotate(angle cx cy).
            _svgMatrix = _svgMatrix.Translate(cx, cy).
                Rotate(angle).
                Translate(-cx, -cy);

        }

        public void SetSkewX(float angle) {
            _svgMatrix = _svgMatrix.SkewX(angle);
        }

        public void SetSkewY(float angle) {
            _svgMatrix = _svgMatrix.SkewY(angle);
        }

        #endregion
    }
}
