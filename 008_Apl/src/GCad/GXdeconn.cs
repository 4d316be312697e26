using System.Drawing;
using System.Windows.Forms;
using OCAS;
using GSys;
 using Font	            = System.Drawing.Font;
 using Graphics	        = System.Drawing.Graphics;
 using Icon	            = System.Drawing.Icon;
 using Matrix	        = System.Drawing.Drawing2D.Matrix	;

namespace GCad
{
	// using clauses
 using CCId             = Apl.CCId;
}
