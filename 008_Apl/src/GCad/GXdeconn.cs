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
 using InfoDlgStr		= InfoDlg.StrId;
 using InfoDlgHdl		= InfoDlg.HdlId;
 using CCId             = Apl.CCId;
 using MAct             = GSys.MsgAct.Act;
 using QButClr          = GDef.GQButtonClr;
 using CSId             = GDef.GCreateShapeWizard.StrId;
 using CTId             = GDef.GQCreateTransDialog.TrStrId;
 using MyMI             = GDef.GMainMenuItems;
 using SpId             = OCAS.KOCISelfIntPntDlg.StrId;
}
