/*
 * Holds one tool's settings read from the attributes of an XML element, keeping every value as the
 * raw attribute string in the public fields. Parse fills those fields, and the AAngle and BAngle
 * properties convert the wrist strings to and from double on each access, caching the number in a
 * private field. ToString shows the name and both raw wrist strings.
 */
using System;
using System.Xml;
using System.Text;

namespace CyveRio {
    public class Tool {
        public string QuindosName;
        public string ServerName;
        public string Dia;
        public string Azi;
        public string Elv;
        public string IsAlignable;
        public string Sensor;
        public string WristA;
        public string WristB;

        private string _QuindosName;
        private string _ServerName;
        private double _Dia;
        private double _Azi;
        private double _Elv;
        private AlignableType _IsAlignable;
        private SensorType _Sensor;
        private double _WristA;
        private double _WristB;

        public Tool() {
        }

        /// <summary>
        /// Only attributes present on the node overwrite a field; missing ones keep the earlier
        /// value, so calling Parse twice merges two nodes. A node whose Attributes is null, such as
        /// a text node, changes nothing.
        /// </summary>
        public void Parse(XmlNode toolNode) {
            if (toolNode.Attributes != null) {
                XmlNode item;
                XmlAttributeCollection attributes = toolNode.Attributes;

                item = attributes.GetNamedItem("QuindosName");
                if (item != null) {
                    this.QuindosName = item.Value;
                }

                item = attributes.GetNamedItem("ServerName");
                if (item != null) {
                    this.ServerName = item.Value;
                }

                item = attributes.GetNamedItem("Dia");
                if (item != null) {
                    this.Dia = item.Value;
                }

                item = attributes.GetNamedItem("Azi");
                if (item != null) {
                    this.Azi = item.Value;
                }

                item = attributes.GetNamedItem("Elv");
                if (item != null) {
                    this.Elv = item.Value;
                }

                item = attributes.GetNamedItem("IsAlignable");
                if (item != null) {
                    this.IsAlignable = item.Value;
                }

                item = attributes.GetNamedItem("Sensor");
                if (item != null) {
                    this.Sensor = item.Value;
                }

                item = attributes.GetNamedItem("WristA");
                if (item != null) {
                    this.WristA = item.Value;
                }

                item = attributes.GetNamedItem("WristB");
                if (item != null) {
                    this.WristB = item.Value;
                }
            }
        }

        public double AAngle {
            get {
                _WristA = Convert.ToDouble(WristA);
                return _WristA;
            }
            set {
                // The setter writes both the cache and the string, so the next get reads the same
                // value back through WristA.
                _WristA = value;
                WristA = Convert.ToString(_WristA);
            }
        }

        public double BAngle {
            get {
                _WristB = Convert.ToDouble(WristB);
                return _WristB;
            }
            set {
                _WristB = value;
                WristB = Convert.ToString(_WristB);
            }
        }

        /// <summary>
        /// For name "T1", WristA "90" and WristB "0" the result is "T1\nA:90\nB:0"; a null name
        /// gives an empty first line.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder(this.QuindosName);
            sb.Append("\nA:"); sb.Append(WristA);
            sb.Append("\nB:"); sb.Append(WristB);
            return sb.ToString();
        }
    }
}
