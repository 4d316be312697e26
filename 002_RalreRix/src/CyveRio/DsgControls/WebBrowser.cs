/*
 * Wraps the Windows Forms WebBrowser in a bordered Panel so it can be sized and placed like an
 * ordinary control, and forwards only the Url property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Svg;
using System.Security.Permissions;

namespace CyveRio.DsgControls
{
    public class WebBrowser : Panel
    {
        private System.Windows.Forms.WebBrowser webBrowser = new System.Windows.Forms.WebBrowser();

        public WebBrowser()
            : base()
        {
            // Fill docking keeps the inner browser the same size as the panel whenever the panel
            // is resized.
            webBrowser.Dock = DockStyle.Fill;
            this.Controls.Add(webBrowser);
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Size = new Size(200, 100);
            this.MinimumSize = new Size(20, 20);
        }

        [Browsable(true)]
        public Uri Url
        {
            get { return webBrowser.Url; }
            set { webBrowser.Url = value; }
        }
    }
}
