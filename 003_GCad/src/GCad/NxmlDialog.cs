/*
 * Builds a dialog page's contents from an XML dialog description, choosing the text for the
 * current language and placing WinForms labels on a GQViewerPage. The public Init stores the
 * calling view on the event sink, then the language and the dialog file name, and only then calls
 * the parameterless Init. OnRefresh calls that same Init again, reusing the stored values.
 * ProcessTitle takes its text from ProcessLabel. CreateLabel places each label using the shared
 * fields for position and size.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using GSys;
using GDef;


namespace GCad {
	internal enum aktivDialog {
		noDTyp,
		intSurf,
		genPnts,
		genCSY,
		selObj,
		bndSurf
	}
	
	
 	internal enum sinkType {
 		noSink,
 		dbsType,
 		dlgType,
 		qpvType
 	}

#region EventSink	
	/// <summary>
	/// Members after noAction take consecutive implicit values, so inserting or reordering one
	/// renumbers every later action.
	/// </summary>
	internal enum sinkEventAction {
		noAction = 0,
		qpvgetTolBand,
		qpvgetXbound,
		qpvgetYbound,
		qpvgetZbound,
		qpvgetRbound,
		qpvgetHbound,
		qpvgetPntList,
		qpvgetGenPntsSize,
		qpvgetSrfType,
		qpvgetGenPntsType,
		qpvgetGenSrfType,
		qpvgetGenPntsDense,
		qpvgetGenPntsmxTurn,
		qpvgetGenPntsAngle,
		qpvgetSaveAppend,
		qpvgetIntLinColor,
		qpvgetIntSurfType,
		qpvgetIntSurfXpos,
		qpvgetIntSurfYpos,
		qpvgetIntSurfZpos,
		qpvgetIntSurfXrot,
		qpvgetIntSurfYrot,
		qpvgetIntSurfZrot,
		qpvgetIntSurfLen,
		qpvgetIntSurfWD,
		qpvgetIntSurfTstep,
		qpvgetIntSurfRstep,
		qpvgetIntSurfNum,
		qpvgetStepDir,
		qpvgetCSYType,
		qpvgetArrowSize,
		qpvgetCSYOrientZ,
		qpvgetCSYOrientX,
		qpvgetStopType,
		qpvgetPointType,
		qpvgetPointTypeSurf,
		qpvgetBndSurfType,
		qpvgetBndSurfDist,
		qpvgetBndCylAxis,
		qpvgetBndSurfXwidth,
		qpvgetBndSurfYwidth,
		qpvgetBndSurfZwidth,
		qpvgetBndSurfRwidth,
		qpvgetBndSurfHwidth,
		qpvgetClpPntsNbr,
		qpvgetClpPntsNbrDist,
		qpvgetClpPntsLoc,
		qpvgetClpPntsDist,
		qpvgetClpPntsOnSurfNbr,
		qpvgetClpPntsOnSurfNbrDist,
		qpvgetClpPntsOnSurfLoc,
		qpvgetClpPntsOnSurfDist,
		qpvgetEvaMagni,
		qpvgetEvaWarn,
		qpvgetEvaDsplTyp,
		qpvgetEvaOTol,
		qpvgetEvaUTol,
		qpvgetEvaSoll,
		qpvgetEvlAxi,
		qpvgetGenPntsFil,
		qpvgetGenPntsEle,
		qpvgetGenPntsPrb,
		qpvgetGenPntsApn,
		qpvgetGenPntsFilSurf,
		qpvgetGenPntsEleSurf,
		qpvgetGenPntsPrbSurf,
		qpvgetCylFormOpn,
		qpvgetDevPntsLoc,
		qpvgetNoCLP,
		qpvsetTolBand,
		qpvsetXbound,
		qpvsetYbound,
		qpvsetZbound,
		qpvsetRbound,
		qpvsetHbound,
		qpvsetPntList,
		qpvsetGenPntsSize,
		qpvsetGenPntsType,
		qpvsetGenSrfType,
		qpvsetSrfType,
		qpvsetGenPntsDense,
		qpvsetGenPntsmxTurn,
		qpvsetGenPntsAngle,
		qpvsetSaveAppend,
		qpvsetIntLinColor,
		qpvsetBndSurfDist,
		qpvsetBndCylAxis,
		qpvsetBndSurfType,
		qpvsetBndSurfXwidth,
		qpvsetBndSurfYwidth,
		qpvsetBndSurfZwidth,
		qpvsetBndSurfRwidth,
		qpvsetBndSurfHwidth,
		qpvsetIntSurfType,
		qpvsetIntSurfXpos,
		qpvsetIntSurfYpos,
		qpvsetIntSurfZpos,
		qpvsetIntSurfXrot,
		qpvsetIntSurfYrot,
		qpvsetIntSurfZrot,
		qpvsetIntSurfLen,
		qpvsetIntSurfWD,
		qpvsetIntSurfTstep,
		qpvsetIntSurfRstep,
		qpvsetIntSurfNum,
		qpvsetStepDir,
		qpvsetCSYType,
		qpvsetArrowSize,
		qpvsetCSYOrientZ,
		qpvsetCSYOrientX,
		qpvsetStopType,
		qpvsetPointType,
		qpvsetPointTypeSurf,
		qpvsetClpPntsNbr,
		qpvsetClpPntsNbrDist,
		qpvsetClpPntsDist,
		qpvsetClpPntsLoc,
		qpvsetClpPntsOnSurfNbr,
		qpvsetClpPntsOnSurfNbrDist,
		qpvsetClpPntsOnSurfDist,
		qpvsetClpPntsOnSurfLoc,
		qpvsetEvaMagni,
		qpvsetEvaWarn,
		qpvsetEvaDsplTyp,
		qpvsetEvaOTol,
		qpvsetEvaUTol,
		qpvsetEvaSoll,
		qpvsetEvlAxi,
		qpvsetGenPntsFil,
		qpvsetGenPntsEle,
		qpvsetGenPntsPrb,
		qpvsetGenPntsApn,
		qpvsetGenPntsFilSurf,
		qpvsetGenPntsEleSurf,
		qpvsetGenPntsPrbSurf,
		qpvsetCylFormOpn,
		qpvsetDevPntsLoc,
		qpvsetNoCLP,
		qpvupdate,
		qpvstepInt,
		qpvmoveInt,
		qpvgenIntLin,
		qpvgenIntN,
		qpvselStartPkt,
		qpvselEndPkt,
		qpvChangeStartDir,
		qpvChangeStartEnd,
		qpvgenPntsOnWire,
		qpvsavePntsToFile,
		qpvloadPntsFromFile,
		qpvloadCylFromFile,
		qpvdeletePnts,
		qpvclearPnts,
		qpvNomCyl,
		qpvColorCyl,
		qpvchangeDirPnts,
		qpvsetSafetyPoints,
		qpvsetSafetyPointsOnSurf,
		qpvmeasSeqOnOff,
		qpvchangeShapeOri,
		qpvchangeModeXYZ,
		qpvCenterPoints,
		qpvtransfCSY,
		qpvsaveTempPnts,
		qpvCtrlP,
		dlgupdate                       //166
	}
#endregion
	
	
	internal partial class NxmlDialog {
		
		private GQViewerPage _page;
		private string _dialog;
		
		/// <summary>
		/// Created once per dialog; each public Init sets its ActiveView to the calling view.
		/// </summary>
		private KEventSink _sink;
		private aktivDialog _dlgType;
		
		/// <summary>
		/// One-based index into LANGUAGES, kept in range by Init.
		/// </summary>
		private int _langId;
		
		/// <summary>
		/// Position and size values read by CreateLabel; a negative _tab shifts labels left and
		/// changes how their width is computed.
		/// </summary>
		private int _xpos, _ypos, _height, _width, _tab;
		private int _xGpos, _yGpos, _Gheight, _Gwidth;
		
		private int _vis;
		
		// Indexed by language id - 1, as GLanString numbers them: 1 German, 2 English.
		private static string[] LANGUAGES = { "De", "En" };
		
		
		/// <summary>
		/// The static String.Equals compares ordinally and returns true when both are null, false
		/// when only one is.
		/// </summary>
		private static bool StrEq(string a, string b) {
			return String.Equals(a, b);
		}
		
		
		public NxmlDialog(GQViewerPage tp) {
			_sink = new KEventSink();
			_page = tp;
		}
		
		
		public void Clear() {
			_page.Clear();
		}
		
		
		public void Init(GQViewBox sender, string dialogFile, int lan) {
			_sink.ActiveView = sender;

			// Values outside 1..LANGUAGES.Length fall back to 1, so the language index is never below 1.
			_langId = ( lan < 1 || lan > LANGUAGES.Length ) ? 1 : lan;

			_dialog = dialogFile;
			
			// Called last so the stored view, language and file are already in place when it runs.
			Init();
		}
		
		
		private void ProcessTitle(XmlElement element) {
			string labText = null;
			
			labText = ProcessLabel(element);
				
			// ProcessLabel falls back to InnerText, which is never null, so an empty result leaves
			// the existing title unchanged.
			if (labText.Length > 0) _page.P10Text = labText;
		}
		
		private string ProcessLabel(XmlElement element) {
			XmlElement elLan = null;
			string nodename = null;
			int i;
			
			// Tries the chosen language first; with _langId 2 this looks up a child element named
			// En.
			nodename = LANGUAGES[_langId - 1];
			elLan = element[nodename] as XmlElement;

			// If that child is missing, each language is tried in LANGUAGES order (De, then En),
			// stopping at the first one found.
			for (i = 0; elLan == null && i < LANGUAGES.Length; i++) {
				nodename = LANGUAGES[i];
				elLan = element[nodename] as XmlElement;
			} 
			
			// With no language child at all, the element's whole text is used, so plain untagged
			// labels still get a caption.
			return (elLan != null) ? elLan.InnerText : element.InnerText;
		}
		
		
		private void CreateLabel(string labText, int xo, int yo) {
			Label Lab = null;
				
			Lab = new Label();
			Lab.Text = labText;
			Lab.Height = _height;
				
			// Example: _xpos 10, _tab 80 and xo 5 give Left 95; _ypos 30 and yo 0 give Top 30.
			Lab.Left = _xpos + _tab + xo;
			Lab.Top = _ypos + yo;
				
			// With a non-negative _tab the width is _width; with _tab -40 it becomes 2 - (-40) =
			// 42.
			Lab.Width = (_tab >= 0) ? _width : 2 - _tab;
				
			_page.AddControl(Lab);
		}
		
		private void CreateLabel(string labText) {
			CreateLabel(labText, 0, 0);
		}
		
		
		
		private void OnNPTlist(object sender, EventArgs e) {
		}
		
		
		/// <summary>
		/// Rebuilds the dialog with the file and language stored by the last public Init.
		/// </summary>
		private void OnRefresh(object sender, EventArgs e) {
			Init();
		}
	}
}
