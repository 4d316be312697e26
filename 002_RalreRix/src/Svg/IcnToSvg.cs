/*
 * Converts an ICN drawing description into an SVG XmlDocument. GetSvg reads a name and size from
 * the header, strips the end delimiter and line-break characters, and splits the rest into tagged
 * commands that it handles in order. S_ commands update style strings held in local variables. D_
 * and F_ commands emit line, polyline, circle, ellipse, path or text elements that use the styles
 * set before them. Any exception makes GetSvg return null, and GetSvgWithRoot wraps a successful
 * result under a Root element.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;
using System.Threading;
using System.Globalization;

namespace Svg.IcnToSvg
{
	public class IcnToSvg
	{
		private static Regex rePathCmd = new Regex(@"(?=[A-Za-z])");
		private static Regex coordSplit = new Regex(@"(\s*,\s*)|(\s+)|((?<=[0-9])(?=-))", RegexOptions.ExplicitCapture);

		/// <summary>
		/// The pattern is greedy and has no Singleline option, so it matches from $ICN to the last
		/// ) on that same line.
		/// </summary>
		private static Regex reHeader = new Regex("(\\$ICN.*\\))");
		private static Regex nbr = new Regex("[0-9]+");
		private static Regex rWdt = new Regex("WDT=[0-9]+");
		private static Regex rHgt = new Regex("HGT=[0-9]+");
		private static Regex rNam = new Regex(":.*?,");
		private static Regex rNam1 = new Regex("NAM=.*?,");
		private static Regex reEnd = new Regex("(\\$END)");
		/// <summary>
		/// Removes escape, carriage-return, newline and ampersand characters so that the commands
		/// can be split cleanly.
		/// </summary>
		private static Regex reLineBreaks = new Regex("([\\e\\r\\n\\&])");
		/// <summary>
		/// The lookahead is zero-width, so each tag stays at the start of its piece. For example,
		/// "S_LW2D_LN0,0,5,5" splits into "", "S_LW2" and "D_LN0,0,5,5".
		/// </summary>
		private static Regex reBeforeTag = new Regex("(?=[DFS]_[A-Z][A-Z])");
		private static Regex reTag = new Regex("([DFS]_[A-Z][A-Z])");

		public IcnToSvg()
		{
		}

		public static XmlDocument GetSvgWithRoot(string icn)
		{
			XmlDocument returnSvg = new XmlDocument();
			returnSvg.PrependChild(returnSvg.CreateXmlDeclaration("1.0", "", "yes"));

			// GetSvg returns null for a null or malformed input, and then this method returns null
			// too. An exception while wrapping also gives null.
			XmlDocument processedSvg = GetSvg(icn);
			if (processedSvg != null)
			{
				try
				{
					XmlElement returnRoot = returnSvg.CreateElement("Root");
					XmlNode importedSvg = returnSvg.ImportNode(processedSvg.DocumentElement, true);
					returnRoot.AppendChild(importedSvg);
					returnSvg.AppendChild(returnRoot);
				}
				catch
				{
					returnSvg = null;
				}
			}
			else
			{
				return null;
			}
			return returnSvg;
		}

		public static XmlDocument GetSvg(string icn)
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

			try
			{
				// A leading ! makes the first three characters get dropped.
				if (icn.StartsWith("!"))
					icn = icn.Substring(3, icn.Length - 3);

				XmlDocument svg = new XmlDocument();
				svg.PrependChild(svg.CreateXmlDeclaration("1.0", "", "yes"));

				string seqText;
				String dbg;

				// get header
				seqText = "\n";
				dbg = reHeader.Match(icn).ToString() + "\n";
				seqText += dbg;
				icn = reHeader.Replace(icn, "");

				string qdsName = "Cnv$Svg";

				// Takes the name from the first :name, match, so ":PUMP1," gives PUMP1. Otherwise
				// it uses NAM=name, with the four-character prefix and the comma removed. If
				// neither yields a name, the default stays.
				string nameMatch = rNam.Match(dbg).ToString();
				if (nameMatch.Length > 2)
				{
					qdsName = nameMatch.Substring(1, nameMatch.Length - 2);
				}
				else
				{
					nameMatch = rNam1.Match(dbg).ToString();
					if (nameMatch.Length > 5)
					{
						qdsName = nameMatch.Substring(4, nameMatch.Length - 5);
					}
				}

				string svgName = "SVG:" + qdsName;
				string viewBox = "";
				// The digits after WDT= and HGT= form the viewBox, so 640 and 480 give "0 0 640
				// 480". If either is missing, viewBox is written as an empty attribute.
				string qdsWidth = nbr.Match(rWdt.Match(dbg).ToString()).ToString();
				string qdsHeight = nbr.Match(rHgt.Match(dbg).ToString()).ToString();
				if (qdsWidth.Length > 0 && qdsHeight.Length > 0)
				{
					viewBox = "0 0 " + qdsWidth + " " + qdsHeight;
				}

				XmlElement root = svg.CreateElement("svg");
				XmlElement gParent = svg.CreateElement("g");
				svg.AppendChild(root);
				root.AppendChild(gParent);
				root.SetAttribute("viewBox", viewBox);
				root.SetAttribute("QdsName", svgName);

				// remove end delimiter-section
				dbg = "END = " + reEnd.Match(icn).ToString() + "\n";
				seqText += dbg;
				icn = reEnd.Replace(icn, "");
				icn = reLineBreaks.Replace(icn, "");
				string[] qsL = reBeforeTag.Split(icn);
				int _qsLcounter = 0;
				foreach (string s1 in qsL)
				{
					string line = s1.Trim();
					seqText += "[" + _qsLcounter.ToString() + "]\t" + line + "\n";
					_qsLcounter++;
				}

				//////////Construct SVG from QDS

				// init attributes (styles) that we will set as we go
				string stroke = "stroke:#000000;";
				// Each style value lasts until a later S_ command of the same kind changes it, so
				// a drawing command uses only the settings that come before it.
				string fill = "fill:#000000;";
				string fill2 = "fill:none;"; //this is fill style pattern
				string fillStyle = "Fill"; //this is actually fill style
				string strokeWidth = "stroke-width:1;";
				string font = "font-family:Arial;font-size:14pt;";
				string strokeDash = "";
				string strokeLinecap = "";
				string strokeLinejoin = "";
				bool closeCurve = false;


				foreach (string q in qsL)
				{
					// Only exactly empty pieces are skipped, such as the one before a leading tag.
					// A non-empty piece without a tag splits into a single token, so tokens[1]
					// throws and the whole conversion returns null.
					if (q != "")
					{
						string l = q.Trim();
						string[] tokens = reTag.Split(l);

						string tag = tokens[1];

						if (tag == "S_FG")
						{
							// S_FG and S_FC each set both stroke and fill from the same numeric
							// argument. Each passes the other role's constant when it derives the
							// second value.
							stroke = IcnToSvgConstants.GetStroke(Convert.ToInt32(tokens[2]));
							fill = IcnToSvgConstants.GetFill(Convert.ToInt32(tokens[2]), IcnToSvgConstants.IcnStroke);
						}
						else if (tag == "S_FC")
						{
							fill = IcnToSvgConstants.GetFill(Convert.ToInt32(tokens[2]));
							stroke = IcnToSvgConstants.GetStroke(Convert.ToInt32(tokens[2]), IcnToSvgConstants.IcnFill);
						}
						else if (tag == "S_TL")
						{
							fill2 = IcnToSvgConstants.GetFill2(Convert.ToInt32(tokens[2]));
						}
						else if (tag == "S_FS")
						{
							fillStyle = IcnToSvgConstants.GetFillStyle(Convert.ToInt32(tokens[2]));
						}
						else if (tag == "S_LW")
						{
							strokeWidth = IcnToSvgConstants.GetStrokeWidth(Convert.ToInt32(tokens[2]));
						}
						else if (tag == "S_AM")
						{
							if (tokens[2].Trim() == "0") closeCurve = false;
							if (tokens[2].Trim() == "1") closeCurve = true;
						}
						else if (tag == "S_FO")
						{
							font = IcnToSvgConstants.GetFont(Convert.ToInt32(tokens[2]));
						}
						else if (tag == "S_DS")
						{
							strokeDash = IcnToSvgConstants.GetStrokeDash(Convert.ToInt32(tokens[2]));
						}
						else if (tag == "S_CS")
						{
							strokeLinecap = IcnToSvgConstants.GetStrokeLineCap(Convert.ToInt32(tokens[2]));
						}
						else if (tag == "S_JS")
						{
							strokeLinejoin = IcnToSvgConstants.GetStrokeLineJoin(Convert.ToInt32(tokens[2]));
						}

						else if (tag == "D_LN")
						{
							string styleString = stroke + strokeWidth + strokeDash + strokeLinecap + strokeLinejoin;

							string coords = tokens[2];
							string[] coordsA = coords.Split(',');

							XmlElement line = svg.CreateElement("line");
							line.SetAttribute("style", styleString);
							line.SetAttribute("x1", coordsA[0].Trim());
							line.SetAttribute("y1", coordsA[1].Trim());
							line.SetAttribute("x2", coordsA[2].Trim());
							line.SetAttribute("y2", coordsA[3].Trim());
							gParent.AppendChild(line);
						}
						else if (tag == "D_CS")
						{
							string styleString = stroke + strokeWidth + strokeDash + strokeLinecap + strokeLinejoin;

							string coords = tokens[2];
							string[] coordsA = coords.Split(',');

							float x0 = (float)(Convert.ToDouble(coordsA[0].Trim()));
							float y0 = (float)(Convert.ToDouble(coordsA[1].Trim()));
							float d0 = (float)(Convert.ToDouble(coordsA[2].Trim()));
							float x1 = 0;
							float x2 = 0;
							float y1 = 0;
							float y11 = 0;
							float x3 = 0;
							float x4 = 0;
							float y2 = 0;
							float y21 = 0;

							// A positive size draws a plus sign centred on x0,y0, so 10,10,4 gives
							// (8,10)-(12,10) and (10,8)-(10,12). Zero or a negative size draws two
							// diagonals scaled by 0.35, so 10,10,-10 gives (13.5,13.5)-(6.5,6.5)
							// and (6.5,13.5)-(13.5,6.5).
							if (d0 > 0)
							{
								x1 = x0 - d0 / 2;
								x2 = x0 + d0 / 2;
								y1 = y0;
								y11 = y0;
								x3 = x0;
								x4 = x0;
								y2 = y0 - d0 / 2;
								y21 = y0 + d0 / 2;
							}
							else
							{
								x1 = x0 - d0 * 0.35f;
								x2 = x0 + d0 * 0.35f;
								y1 = y0 - d0 * 0.35f;
								y11 = y0 + d0 * 0.35f;
								x3 = x0 + d0 * 0.35f;
								x4 = x0 - d0 * 0.35f;
								y2 = y0 - d0 * 0.35f;
								y21 = y0 + d0 * 0.35f;
							}

							XmlElement line = svg.CreateElement("line");
							line.SetAttribute("style", styleString);
							line.SetAttribute("x1", x1.ToString());
							line.SetAttribute("y1", y1.ToString());
							line.SetAttribute("x2", x2.ToString());
							line.SetAttribute("y2", y11.ToString());
							gParent.AppendChild(line);

							XmlElement line2 = svg.CreateElement("line");
							line2.SetAttribute("style", styleString);
							line2.SetAttribute("x1", x3.ToString());
							line2.SetAttribute("y1", y2.ToString());
							line2.SetAttribute("x2", x4.ToString());
							line2.SetAttribute("y2", y21.ToString());
							gParent.AppendChild(line2);
						}

						else if ((tag == "D_PL") || (tag == "F_PL"))
						{
							// F_PL has no stroke and is filled by fillStyle: Fill uses fill,
							// Pattern uses fill2, and any other value stays fill:none. D_PL draws
							// the stroke with no fill.
							string fillString = "fill:none;";
							string styleString = "";
							if (tag == "F_PL")
							{
								if (fillStyle == "Fill")
									fillString = fill;
								if (fillStyle == "Pattern")
									fillString = fill2;

								styleString = "stroke:none;" + fillString;
							}
							else
							{
								styleString = stroke + strokeWidth + fillString + strokeDash + strokeLinecap + strokeLinejoin;
							}
							XmlElement polyline = svg.CreateElement("polyline");
							polyline.SetAttribute("style", styleString);
							polyline.SetAttribute("points", tokens[2].Trim());
							gParent.AppendChild(polyline);
						}

						else if ((tag == "D_AC") || (tag == "F_AC"))
						{
							string styleString = "";
							if (tag == "F_AC")
							{
								// Unlike F_PL, an empty fillStyle uses fill here, and an
								// unrecognised one falls back to solid black instead of none.
								string fillString;
								fillString = "";
								if (fillStyle == "")
									fillString = fill;
								if (fillStyle == "Fill")
									fillString = fill;
								if (fillStyle == "Pattern")
									fillString = fill2;
								if (fillString == "")
									fillString = "fill:#000000;";

								styleString = "stroke:none;" + fillString;
							}
							else
							{
								string fillString = "fill:none;";
								styleString = stroke + strokeWidth + fillString + strokeDash + strokeLinecap + strokeLinejoin;
							}

							string coords = tokens[2];
							string[] coordsA = coords.Split(',');

							// There are eleven fields: start x1,y1; end x2,y2; centre x3,y3; two
							// sizes halved into rx and ry; a flag where 1 gives sweep 0 and any
							// other value gives 1; and an orientation point x4,y4.
							float x1 = (float)(Convert.ToDouble(coordsA[0].Trim()));
							float y1 = (float)(Convert.ToDouble(coordsA[1].Trim()));
							float x2 = (float)(Convert.ToDouble(coordsA[2].Trim()));
							float y2 = (float)(Convert.ToDouble(coordsA[3].Trim()));
							float x3 = (float)(Convert.ToDouble(coordsA[4].Trim()));
							float y3 = (float)(Convert.ToDouble(coordsA[5].Trim()));
							float rx = (float)(Convert.ToDouble(coordsA[6].Trim())) / 2;
							float ry = (float)(Convert.ToDouble(coordsA[7].Trim())) / 2;
							int sweep = (Convert.ToInt32(coordsA[8]) == 1) ? 0 : 1;
							float x4 = (float)(Convert.ToDouble(coordsA[9].Trim()));
							float y4 = (float)(Convert.ToDouble(coordsA[10].Trim()));

							// When the start and end points are equal, the result is a closed
							// shape: a circle if the radii match, otherwise an ellipse.
							if ((x1 == x2) && (y1 == y2))
							{
								if (rx == ry) // create a circle
								{
									XmlElement circle = svg.CreateElement("circle");
									circle.SetAttribute("style", styleString);
									circle.SetAttribute("cx", x3.ToString());
									circle.SetAttribute("cy", y3.ToString());
									circle.SetAttribute("r", rx.ToString());
									gParent.AppendChild(circle);
								}
								else //create ellipse
								{
									XmlElement ellipse = svg.CreateElement("ellipse");
									ellipse.SetAttribute("style", styleString);
									// If x4,y4 is not level with the centre, the ellipse is
									// rotated by the unit vector from the centre to that point.
									// The centre moves into the matrix translation and cx,cy
									// become 0. For example, centre (10,10) and point (10,20) give
									// matrix(0 1 -1 0 10 10).
									if (y4 != y3)
									{
										float dx = x4 - x3;
										float dy = y4 - y3;
										string cosa = (dx / Math.Sqrt(dx * dx + dy * dy)).ToString();
										string sina = (dy / Math.Sqrt(dx * dx + dy * dy)).ToString();
										string msina = (-dy / Math.Sqrt(dx * dx + dy * dy)).ToString();
										string transform = "matrix(" + cosa + " " + sina + " " + msina + " " + cosa + " " + x3 + " " + y3 + ")";
										ellipse.SetAttribute("transform", transform);
										x3 = 0;
										y3 = 0;
									}
									ellipse.SetAttribute("cx", x3.ToString());
									ellipse.SetAttribute("cy", y3.ToString());
									ellipse.SetAttribute("rx", rx.ToString());
									ellipse.SetAttribute("ry", ry.ToString());
									gParent.AppendChild(ellipse);
								}
							}
							else if ((x1 != x2) || (y1 != y2))
							{
								XmlElement path = svg.CreateElement("path");
								path.SetAttribute("style", styleString);

								// The large-arc flag comes from the sign of the cross product of
								// start-to-end and start-to-centre: a negative sign gives 0, and
								// zero or positive gives 1. It is then inverted when sweep is 1.
								// For example, (0,0), (10,0) and (5,5) give 50, so 1.
								int la = Math.Sign(Math.Sign((x2 - x1) * (y3 - y1) - (y2 - y1) * (x3 - x1)) + 1);
								if (sweep == 1) la = 1 - la;

								float rotation = 0;
								// The rotation is the asin of the vertical part of the direction
								// from the centre to x4,y4, so it lies between -90 and 90 degrees.
								// It stays 0 when the start and centre share an x or a y.
								if ((y1 != y3) && (x1 != x3))
								{
									float sina = (float)((y4 - y3) / Math.Sqrt((x3 - x4) * (x3 - x4) + (y3 - y4) * (y3 - y4)));
									rotation = (float)(180 / Math.PI * Math.Asin(sina));
								}

								string d = "";
								// Without closeCurve, F_AC adds a line back to the centre to form
								// a wedge. With closeCurve, both tags get only the arc.
								if (!closeCurve)
								{
									d = "M" + x1 + "," + y1 + " A" + rx + "," + ry + "," + rotation + "," + la + "," + sweep + "," + x2 + "," + y2;
									if (tag == "F_AC")
										d = d + " L" + x3 + "," + y3;
								}
								else
								{
									d = "M" + x1 + "," + y1 + " A" + rx + "," + ry + "," + rotation + "," + la + "," + sweep + "," + x2 + "," + y2;
								}
								path.SetAttribute("d", d);
								gParent.AppendChild(path);
							}
						}

						else if ((tag == "D_TX") || (tag == "D_CX"))
						{
							string textStlTemp = font + stroke;
							// Only the first three comma fields are used, so any text after a
							// further comma is dropped. Surrounding single quotes are trimmed, and
							// the text is styled with font plus stroke, not fill.
							string[] coordsAndText = tokens[2].Split(',');
							string textTemp2 = coordsAndText[2].ToString().TrimEnd('\'');
							string text = textTemp2.TrimStart('\'');

							XmlElement textE = svg.CreateElement("text");
							textE.SetAttribute("style", textStlTemp);
							textE.SetAttribute("x", coordsAndText[0].ToString().Trim());
							textE.SetAttribute("y", coordsAndText[1].ToString().Trim());

							XmlText textN = svg.CreateTextNode(text);
							textE.AppendChild(textN);

							gParent.AppendChild(textE);
						}
					}
				}
				return svg;
			}
			catch
			{
				return null;
			}
		}
	}
}
