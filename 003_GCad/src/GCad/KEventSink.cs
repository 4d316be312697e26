/*
 * Connects Windows Forms controls to the active viewer and keeps a localized material-name table.
 * The event handlers read a control's value: a TrackBar position as a 0..1 fraction, integer text
 * from a TextBox or ComboBox, a RadioButton's text, or a CheckBox state. They write it into the
 * viewer's BndData, GenPntsData or EvaPntsData and then switch the viewer's selection action or
 * redraw. GetRefDouble and GetRefInt work the other way: they first assign RefAction and then read
 * _sinkAction, so a control can be set from the current data. ActiveView must be assigned before
 * any handler that uses _vwr or _view runs. The static part builds the material table and answers
 * name, id and per-locale list lookups.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace GCad {

  internal unsafe partial class KEventSink {
    // Methode    : KEventSink()
    // Beschreibung : Konstruktor.
    public KEventSink() {
      // The constructor only calls Init. _view and _vwr stay null until ActiveView is assigned, so
      // handlers that dereference them need a view first.
      Init();
    }

    // Methode    : void Init()
    // Beschreibung : Daten Initialisieren.
    protected void Init() {
      // Init does not set _sinkAction, so it keeps the enum's default value until InitRef runs or
      // RefAction is assigned.
      _sinkType = sinkType.noSink;
      _centerPointMode = false;
    }

    private sinkType _sinkType;
    /// <summary>
    /// GetReferenceDouble and GetReferenceInt switch on this field. It is expected to be set by the
    /// RefAction assignment in GetRefStr, GetRefDouble and GetRefInt, and InitRef resets it to
    /// noAction.
    /// </summary>
    private sinkEventAction _sinkAction;

    /// <summary>
    /// _view and _vwr are assigned together, only in the ActiveView setter. A non-null _vwr
    /// therefore also means _view is set, which the redraw methods rely on.
    /// </summary>
    private GQViewBox _view;
    private GViewer   _vwr;

private KStringStringMap* _varTable;

    /// <summary>
    /// Read and flipped only by OnQpvCenterPoints.
    /// </summary>
    private bool _centerPointMode; // Zustand

    /// <summary>
    /// Filled once by the static constructor. Entries with the same Index sit next to each other,
    /// one per locale, and element 0 is the "&lt;unknown&gt;" name that the lookups fall back to.
    /// </summary>
    public static MatStruct[] _materials;

    // String testen, ob string null, empty or leerzeichen
    // true : der check hat ergeben das s != null, empty o. Leerzeichen.
    protected bool IsNotEmpty(String s) {
      // The && short-circuits, so null never reaches Trim. After trimming, a string of only spaces
      // has length 0 and counts as empty: "  " gives false and " a " gives true.
      return (s != null && s.Trim().Length > 0);
    }

    /// <summary>
    /// Returns the bound value last stored by the matching OnQpvUpdate*bound handler, a fraction
    /// that lies in 0..1 when the TrackBar value is in its range. Any other action, including
    /// noAction, returns 0.0.
    /// </summary>
    protected double GetReferenceDouble() {
      double uRefDouble = 0.0F;         

      switch (_sinkAction) {
        case sinkEventAction.qpvgetXbound :
          uRefDouble = _vwr.BndData.BXt;
        break;

        case sinkEventAction.qpvgetYbound :
          uRefDouble = _vwr.BndData.BYt;
        break;       

        case sinkEventAction.qpvgetZbound :
          uRefDouble = _vwr.BndData.BZt;
        break;       

        case sinkEventAction.qpvgetRbound :
          uRefDouble = _vwr.BndData.BRadius;
        break;       

        case sinkEventAction.qpvgetHbound :
          uRefDouble = _vwr.BndData.BHeight;
        break;       
      }
      return uRefDouble;
    }
    
    /// <summary>
    /// Returns the integer a control should start with. Several cases give the radio button text
    /// that the matching handler reads back. Every case that assigns nothing, and every action not
    /// listed, returns 0.
    /// </summary>
    protected int GetReferenceInt() {
      int uRefInt = 0; // default

      switch (_sinkAction) {
        case sinkEventAction.qpvgetSrfType :
          // Mirrors OnQpvSetSrfType: text "1" sets selectMode to true and "3" sets it to false. So
          // true gives 1 and false gives 3.
          if (_vwr.GenPntsData.selectMode) {
            uRefInt = 1;
          } else {
            uRefInt = 3;             
          }           
        break;

        case sinkEventAction.qpvgetGenPntsType :
          // Returns the underlying integer of the PoWType enum member. This is not necessarily the
          // 1..6 radio text that OnQpvSetGenPntsType maps from.
          uRefInt = (int)_vwr.GenPntsData.PoWType;  
        break;

        case sinkEventAction.qpvgetGenSrfType :
          // Mirrors OnQpvSetGenSrfType, where text "2" sets selectMode to true and "3" sets it to
          // false.
          if (_vwr.GenPntsData.selectMode) {
            uRefInt = 2;
          } else {
            uRefInt = 3;
          }
        break;

        case sinkEventAction.qpvgetGenPntsDense :
          //use default
        break;

        case sinkEventAction.qpvgetGenPntsmxTurn :
          //use default
        break;

        case sinkEventAction.qpvgetGenPntsAngle :
          //use default
        break;

        case sinkEventAction.qpvgetSaveAppend :
          //use default
        break;

        case sinkEventAction.qpvgetIntLinColor :
          //use default
        break;

        case sinkEventAction.qpvgetIntSurfType :
          uRefInt = _vwr.GetIntSecType();
          // A section type of 0 is reported as 3, so the control still gets a selectable value.
          if (uRefInt == 0) {
            uRefInt = 3;
          }
        break;

        case sinkEventAction.qpvgetIntSurfXpos :
          //use default
        break;

        case sinkEventAction.qpvgetIntSurfYpos :
        break;

        case sinkEventAction.qpvgetIntSurfZpos :
        break;

        case sinkEventAction.qpvgetIntSurfXrot :
        break;

        case sinkEventAction.qpvgetIntSurfYrot :
        break;

        case sinkEventAction.qpvgetIntSurfZrot :
        break;

        case sinkEventAction.qpvgetIntSurfLen :
        break;

        case sinkEventAction.qpvgetIntSurfWD :
        break;

        case sinkEventAction.qpvgetIntSurfTstep :
        break;

        case sinkEventAction.qpvgetIntSurfRstep :
        break;

        case sinkEventAction.qpvgetIntSurfNum :
        break;

        case sinkEventAction.qpvgetStepDir :
        break;

        case sinkEventAction.qpvgetCSYType :
        break;

        case sinkEventAction.qpvgetArrowSize :
        break;

        case sinkEventAction.qpvgetCSYOrientZ :
        break;

        case sinkEventAction.qpvgetCSYOrientX :
        break;

        case sinkEventAction.qpvgetStopType :
        break;

        case sinkEventAction.qpvgetPointType :
        break;

        case sinkEventAction.qpvgetPointTypeSurf :
          // OnQpvSetPointTypeSurf stores 1 for text "1" and 26 for text "2". Here pType 1 maps
          // back to 1, and 26 or any other value maps to 2.
          if (_vwr.GenPntsData.pType == 1) {
            uRefInt = 1;
          } else {
            uRefInt = 2;
          }
        break;

        case sinkEventAction.qpvgetBndSurfType :
          uRefInt = (int)_vwr.GetBoundType();
          // As with the section type, a bound type of 0 is reported as 3.
          if (uRefInt == 0) {
            uRefInt = 3;
          }
        break;

        case sinkEventAction.qpvgetBndSurfDist :
        break;

        case sinkEventAction.qpvgetBndCylAxis :
        break;

        case sinkEventAction.qpvgetBndSurfXwidth :
        break;

        case sinkEventAction.qpvgetBndSurfYwidth :
        break;

        case sinkEventAction.qpvgetBndSurfZwidth :
        break;

        case sinkEventAction.qpvgetBndSurfRwidth :
        break;

        case sinkEventAction.qpvgetBndSurfHwidth :
        break;  
      
        case sinkEventAction.qpvgetClpPntsNbr :
        break;

        case sinkEventAction.qpvgetClpPntsNbrDist :
        break;

        case sinkEventAction.qpvgetClpPntsLoc :
        break;

        case sinkEventAction.qpvgetClpPntsDist :
        break;

        case sinkEventAction.qpvgetClpPntsOnSurfNbr :
        break;

        case sinkEventAction.qpvgetClpPntsOnSurfNbrDist :
        break;

        case sinkEventAction.qpvgetClpPntsOnSurfLoc :
        break;

        case sinkEventAction.qpvgetClpPntsOnSurfDist :
        break;

        case sinkEventAction.qpvgetEvaMagni :
        break;

        case sinkEventAction.qpvgetEvaWarn :
        break;

        case sinkEventAction.qpvgetEvaDsplTyp :
        break;
          
        case sinkEventAction.qpvgetEvaOTol:
        break;

        case sinkEventAction.qpvgetEvaUTol:
        break;

        case sinkEventAction.qpvgetEvaSoll:
        break;

        case sinkEventAction.qpvgetEvlAxi:
        break;

        case sinkEventAction.qpvgetGenPntsFil:
        break;

        case sinkEventAction.qpvgetEvaActive :
          // Always 1, independent of any viewer state.
          uRefInt = 1;
        break;

        case sinkEventAction.qpvgetNoCLP:          
          // Returns 1 when EvaPntsData.noCLP is true and 0 otherwise, the CheckBox state that
          // OnQpvSetNoCLP writes.
          if (!_vwr.EvaPntsData.noCLP) {
            uRefInt = 0;
          } else {
            uRefInt = 1;
          }
        break;
      }      
      return uRefInt;
    }

    public GQViewBox ActiveView {
      // Write-only. A null value is ignored and the previous view and viewer stay in use.
      set {
        if (value != null) {
          _view = value;
          _vwr = value.Viewer;
        }
      }
    }

    // Methode    : void InitRef
    // Beschreibung : Referenz Aktion initialisieren.
    public void InitRef() {
      // After this, GetReferenceDouble and GetReferenceInt hit no case and return 0.0 and 0.
      _sinkAction = sinkEventAction.noAction;
    }

    // Methode    : string GetRefStr
    // Beschreibung : holt Referenz action string.
    // argument   : action string auf den Referenz Wert.    
    public string GetRefStr(string action) {
      // RefAction must be assigned before the lookup, because the lookup reads the shared action
      // state rather than the argument. Interleaved calls on one instance would overwrite each
      // other's action.
      RefAction = action;
      string usrRefStr = GetReferenceString();

      return usrRefStr;
    }

    // Methode    : double GetRefDouble
    // Beschreibung : holt Referenz action double.
    // argument   : action string auf den Referenz double Wert.    
    public double GetRefDouble(string action) {
      // Same order as GetRefStr: the action is set first, then GetReferenceDouble switches on
      // _sinkAction.
      RefAction = action;
      double refDouble = GetReferenceDouble();

      return refDouble;
    }

    // Methode    : int GetRefInt
    // Beschreibung : holt Referenz action int.
    // argument   : action string auf den Referenz int Wert.    
    public int GetRefInt(string action) {
      // Same order again: set the action, then GetReferenceInt switches on _sinkAction.
      RefAction = action;
      int refInt = GetReferenceInt();

      return refInt;
    }
    
    /// <summary>
    /// Create Event for Control : action und refText sind default.
    /// </summary>
    public bool CreateEventA(Control control, string @event, string action, string refText) {
      // SetAction receives the action and refText before MakeEvent2 is called for the control and
      // event name. The method returns MakeEvent2's result unchanged.
      SetAction(action, refText);
      bool val = MakeEvent2(control, @event);
      return val;
    }

    public void ChangeDevUpdate(bool upd) {      
    }

    public void RedrawView() {
      // Without an active view this does nothing. Checking _vwr is enough because the ActiveView
      // setter assigns _view and _vwr together.
      if (_vwr != null) {
        _view.ReFresh(false);
      }
    }

    /// <summary>
    /// Viewer redraw 
    /// </summary>
    public void Update() {
      // Same guard and the same redraw as RedrawView.
      if (_vwr != null) {
        _view.ReFresh(false);
      }
    }

    // ==================== Event Methoden.

    private void OnQpvUpdateTolBand(object sender, EventArgs e) {
      TrackBar trackBar = null;
      trackBar = sender as TrackBar;
    }

    private void OnQpvUpdateXbound(object sender, EventArgs e) {
      TrackBar trackBar = null;
      trackBar = sender as TrackBar;

      if (trackBar != null) { 
        int value = trackBar.Value;
        int minimum = trackBar.Minimum;
        int maximum = trackBar.Maximum;
        // Maps the TrackBar position to a 0..1 fraction. With Minimum 0, Maximum 200 and Value 50
        // the result is 50/200 = 0.25. The cast makes the division a double division, so when
        // Minimum equals Maximum the quotient is 0/0 and gives NaN.
        double dValue = (double)(value - minimum) / (maximum - minimum);
    
        _vwr.BndData.BXt = dValue;

        // The box is rebuilt only while GetBoundType() returns 1. For other types the new fraction
        // is stored and used later.
        if (_vwr.GetBoundType() == 1) {
          _vwr.AddBndBox();
        }
      }
    }

    private void OnQpvUpdateYbound(object sender, EventArgs e) {
      TrackBar trackBar = null;
      trackBar = sender as TrackBar;

      if (trackBar != null) { 
        int value = trackBar.Value;
        int minimum = trackBar.Minimum;
        int maximum = trackBar.Maximum;
        double dValue = (double)(value - minimum) / (maximum - minimum);
    
        _vwr.BndData.BYt = dValue;

        // Same rule as the X bound: only bound type 1 rebuilds the box.
        if (_vwr.GetBoundType() == 1) {
          _vwr.AddBndBox();
        }
      }
    }

    private void OnQpvUpdateZbound(object sender, EventArgs e) {
      TrackBar trackBar = null;
      trackBar = sender as TrackBar;

      if (trackBar != null) { 
        int value = trackBar.Value;
        int minimum = trackBar.Minimum;
        int maximum = trackBar.Maximum;
        double dValue = (double)(value - minimum) / (maximum - minimum);
    
        _vwr.BndData.BZt = dValue;

        // Same rule as the X bound: only bound type 1 rebuilds the box.
        if (_vwr.GetBoundType() == 1) {
          _vwr.AddBndBox();
        }
      }
    }

    private void OnQpvUpdateRbound(object sender, EventArgs e) {
      TrackBar trackBar = null;
      trackBar = sender as TrackBar;

      if (trackBar != null) { 
        int value = trackBar.Value;
        int minimum = trackBar.Minimum;
        int maximum = trackBar.Maximum;
        // Same 0..1 mapping as the X bound handler.
        double dValue = (double)(value - minimum) / (maximum - minimum);
    
        _vwr.BndData.BRadius = dValue;

        // Radius and height rebuild the cylinder only while GetBoundType() returns 2.
        if (_vwr.GetBoundType() == 2) {
          _vwr.AddBndCyl();
        }
      }
    }

    private void OnQpvUpdateHbound(object sender, EventArgs e) {
      TrackBar trackBar = null;
      trackBar = sender as TrackBar;

      if (trackBar != null) { 
        int value = trackBar.Value;
        int minimum = trackBar.Minimum;
        int maximum = trackBar.Maximum;
        double dValue = (double)(value - minimum) / (maximum - minimum);
    
        _vwr.BndData.BHeight = dValue;

        // Same rule as the radius: only bound type 2 rebuilds the cylinder.
        if (_vwr.GetBoundType() == 2) {
          _vwr.AddBndCyl();
        }

      }
    } 

    private void OnQpvGenPnts(object sender, EventArgs e) {
      // The integer returned by SecGenPntsOnWire is passed on unchanged to the view's SendEvent.
      int val = _vwr.SecGenPntsOnWire();
      _view.SendEvent(val);   
    }

    private void OnQpvSetGenPntsEle(object sender, EventArgs e) {
      TextBox textBox = null;
      textBox = sender as TextBox;
    }

    private void OnQpvReSetGenPntsEle(object sender, EventArgs e) {
      TextBox textBox = null;
      textBox = sender as TextBox;
    }

    private void OnQpvSetGenPntsPrb(object sender, EventArgs e) {
      TextBox textBox = null;
      textBox = sender as TextBox;
    }

    private void OnQpvReSetGenPntsPrb(object sender, EventArgs e) {
      TextBox textBox = null;
      textBox = sender as TextBox;
    }

    private void OnQpvSetGenPntsFil(object sender, EventArgs e) {
      TextBox textBox = null;
      textBox = sender as TextBox;
    }

    private void OnQpvReSetGenPntsFil(object sender, EventArgs e) {
      TextBox textBox = null;
      textBox = sender as TextBox;
    }

    private void OnQpvSetGenPntsEleSurf(object sender, EventArgs e) {
      TextBox textBox = null;
      textBox = sender as TextBox;
    }

    private void OnQpvReSetGenPntsEleSurf(object sender, EventArgs e) {
      TextBox textBox = null;
      textBox = sender as TextBox;
    }

    private void OnQpvSetGenPntsPrbSurf(object sender, EventArgs e) {
      TextBox textBox = null;
      textBox = sender as TextBox;
    }

    private void OnQpvReSetGenPntsPrbSurf(object sender, EventArgs e) {
      TextBox textBox = null;
      textBox = sender as TextBox;
    }

    private void OnQpvSetGenPntsFilSurf(object sender, EventArgs e) {
      TextBox textBox = null;
      textBox = sender as TextBox;
    }

    private void OnQpvReSetGenPntsFilSurf(object sender, EventArgs e) {
      TextBox textBox = null;
      textBox = sender as TextBox;
    }
    
    private void OnQpvSetGenPntsApn(object sender, EventArgs e) {            
    }

    private void OnQpvReSetGenPntsApn(object sender, EventArgs e) {
      CheckBox checkBox = null;
      checkBox = sender as CheckBox;
      // Checking is forced back on only for a visible CheckBox. A hidden one keeps its state.
      if ((checkBox != null) && (checkBox.Visible)) {
        bool val = true;
        checkBox.Checked = val;
      }
    }    

    private void OnQpvSetCylFormOpn(object sender, EventArgs e) {
      CheckBox checkBox = null;
      checkBox = sender as CheckBox;
    }

    private void OnQpvReSetCylFormOpn(object sender, EventArgs e) {
      CheckBox checkBox = null;
      checkBox = sender as CheckBox;
    }
    
    private void OnQpvSetGenPntsSize(object sender, EventArgs e) {
      String str = null;      
      TextBox textBox = null;
      textBox = sender as TextBox;
      if (textBox != null) {             
				str = textBox.Text;
        // Empty or blank text leaves PoWSize unchanged. Text that is not an integer makes
        // Convert.ToInt32 throw, and the exception leaves the handler because nothing catches it.
        if (IsNotEmpty(str)) {
          uint size = (uint)Convert.ToInt32(str);
          _vwr.GenPntsData.PoWSize = size; 
        }
      }
    }

    private void OnQpvSetGenPntsType(object sender, EventArgs e) {
			int val;     
      RadioButton radioButton = null;
      String str = null;       
      radioButton = sender as RadioButton;
      if (radioButton != null) {        
        bool rFlag = radioButton.Checked;
        // A RadioButton that fires while unchecked changes nothing, so only the button now checked
        // applies its text.
        if (rFlag) {           
				  str = radioButton.Text;
          if (IsNotEmpty(str)) {
				    val = Convert.ToInt32(str);
            // The button's text, not its name, selects the type: "1" through "6" map to the six
            // GenPntsType members, and any other number leaves PoWType unchanged.
            if (val == 1) {
              _vwr.GenPntsData.PoWType = GCadGenPntsData.GenPntsType.PntsWdist;
            } else if (val == 2) {
              _vwr.GenPntsData.PoWType = GCadGenPntsData.GenPntsType.PntsWcount;
            } else if (val == 3) {
              _vwr.GenPntsData.PoWType = GCadGenPntsData.GenPntsType.PntsWscan;
            } else if (val == 4) {
              _vwr.GenPntsData.PoWType = GCadGenPntsData.GenPntsType.PntsWire;
            } else if (val == 5) {
              _vwr.GenPntsData.PoWType = GCadGenPntsData.GenPntsType.ClpWire;
            } else if (val == 6) {
              _vwr.GenPntsData.PoWType = GCadGenPntsData.GenPntsType.PntsWangl;
            }
          } 
        }
      }
    }

    private void OnQpvSetGenSrfType(object sender, EventArgs e) {      
      RadioButton radioButton = null;
      String str = null;       
      radioButton = sender as RadioButton;
      if (radioButton != null) {        
        bool rFlag = radioButton.Checked;
        if (rFlag) {
				  str = radioButton.Text;
          if (IsNotEmpty(str)) {
				    int val = Convert.ToInt32(str);
            // Text "2" switches the viewer to picking points on a wire with selectMode on. Text
            // "3" switches to single-point selection with selectMode off. GetReferenceInt reports
            // these back as 2 and 3.
            if (val == 2) {  
              _vwr.SetActionPntsOnWire();
              _vwr.GenPntsData.selectMode = true; 
            } else if (val == 3) {
              _vwr.SetActionSelectPoint();
              _vwr.GenPntsData.selectMode = false;
            }  
            // The view is redrawn for any numeric text, even one that matched neither branch.
            _view.ReFresh(false);
          } 
        }
      }
    }

    private void OnQpvSetSrfType(object sender, EventArgs e) {      
      RadioButton radioButton = null;
      String str = null;       
      radioButton = sender as RadioButton;
      if (radioButton != null) {        
        bool rFlag = radioButton.Checked;
        if (rFlag) {
				  str = radioButton.Text;
          if (IsNotEmpty(str)) {
				    int val = Convert.ToInt32(str);
            // Like OnQpvSetGenSrfType, except that text "1" selects points on a surface, matching
            // the value 1 that GetReferenceInt reports.
            if (val == 1) {  
              _vwr.SetActionPntsOnSurf();
              _vwr.GenPntsData.selectMode = true; 
            } else if (val == 3) {
              _vwr.SetActionSelectPoint();
              _vwr.GenPntsData.selectMode = false;
            }  
            _view.ReFresh(false);
          } 
        }
      }
    }
        
    private void OnQpvSavGenPnts(object sender, EventArgs e) {
    }

    private void OnQpvSavTempPnts(object sender, EventArgs e) {
      // The temporary points are appended first, then the view is asked to visualize with argument
      // 2, so the display includes the appended points.
      _vwr.VisuAppendTempPts();      
      _view.DoVisualizeEle(2); 
    }

    private void OnQpvLoaDevPnts(object sender, EventArgs e) {
    }

    private void OnQpvLoaCylPnts(object sender, EventArgs e) {
    }
        
    private void OnQpvChangeDirPnts(object sender, EventArgs e) {
      _view.DoVisualizeEle(9);
      _vwr.InvertDirOfTmpPnts();
    }

    private void OnQpvSetSafetyPoints(object sender, EventArgs e) {
      // The result of VisuSetSafetyPoints is forwarded to SendEvent. The on-surface handler below
      // does exactly the same.
      int val = _vwr.VisuSetSafetyPoints();   
      _view.SendEvent(val);
    }

    private void OnQpvSetSafetyPointsOnSurf(object sender, EventArgs e) {
      int val = _vwr.VisuSetSafetyPoints();
      _view.SendEvent(val);
    }   
 
    private void OnQpvMeasSeqOnOff(object sender, EventArgs e) {
      // Toggles measSeqOn and then refreshes the viewer's elements so the display follows the new
      // state.
      bool state = _vwr.GenPntsData.measSeqOn;
      _vwr.GenPntsData.measSeqOn = !state;
      _vwr.VisuRefreshEle();      
    }

    private void OnQpvChangeShapeOri(object sender, EventArgs e) {
    }

    private void OnQpvChangeModeXYZ(object sender, EventArgs e) {
    }

    private void OnQpvTransfCSY(object sender, EventArgs e) {
    }
    
    private void OnQpvDeletePnts(object sender, EventArgs e) {
      // Only the viewer is called here; the view is not refreshed in this handler.
      _vwr.VisuDeleteTempPts();
    }
    
    private void OnQpvClearPnts(object sender, EventArgs e) {
    }

    private void OnQpvCenterPoints(object sender, EventArgs e) {
      // _centerPointMode records which of the two actions is active, so each call switches between
      // centre-point selection and points on wire. Init resets it to false.
      if (_centerPointMode) {
        _vwr.SetActionPntsOnWire();
        _centerPointMode = false;
      } else {
        _vwr.SetActionSelectCenterPoint();
        _centerPointMode = true;
      }
    }

    private void OnQpvArrowSize(object sender, EventArgs e) {
      TrackBar trackBar = null;
      trackBar = sender as TrackBar;
    }
   
    private void OnQpvUpdateZOrient(object sender, EventArgs e) {
    }

    private void OnQpvUpdateXOrient(object sender, EventArgs e) {
    }

    private void OnQpvStartPnt(object sender, EventArgs e) {
      _vwr.SetActionSelectStrtPoint();
    }

    private void OnQpvEndPnt(object sender, EventArgs e) {
      _vwr.SetActionSelectEndPoint();
    }

    private void OnQpvStartDir(object sender, EventArgs e) {
      _vwr.ChangeStartDirSecLine();
    }

    private void OnQpvChangeStartEnd(object sender, EventArgs e) {
      _vwr.ChangeStartEndSecLine();
    }

    private void OnQpvSetPointTypeSurf(object sender, EventArgs e) {
			int val;     
      RadioButton radioButton = null;
      String str = null; 
      radioButton = sender as RadioButton;
      if (radioButton != null) {        
        bool rFlag = radioButton.Checked;
        if (rFlag) { 
				  str = radioButton.Text;
          if (IsNotEmpty(str)) {
				    val = Convert.ToInt32(str);
            // Text "2" stores pType 26, which GetReferenceInt turns back into 2. Any other text
            // leaves pType unchanged.
            if (val == 1) {
              _vwr.GenPntsData.pType = 1;
            } else if (val == 2) {
              _vwr.GenPntsData.pType = 26;
            }
          }
        }
      }
    }

    private void OnQpvUpdateClpPntsNbr(object sender, EventArgs e) {
      ComboBox comboBox = null;
      String str = null;
      comboBox = sender as ComboBox;
      if (comboBox != null) {        
        // GetItemText gives the display text of the selected item. Empty or blank text is ignored,
        // and text that is not an integer makes Convert.ToInt32 throw.
        str = comboBox.GetItemText(comboBox.SelectedItem);
        if (IsNotEmpty(str)) {
          uint size = (uint)Convert.ToInt32(str);
          _vwr.GenPntsData.clpPntsNbr = size; 
        }                       
      }
    }

    private void OnQpvUpdateClpPntsOnSurfNbr(object sender, EventArgs e) {
      ComboBox comboBox = null;
      String str = null;
      comboBox = sender as ComboBox;
      if (comboBox != null) {        
        str = comboBox.GetItemText(comboBox.SelectedItem);
        if (IsNotEmpty(str)) {
          uint size = (uint)Convert.ToInt32(str);
          // Writes the same clpPntsNbr field as OnQpvUpdateClpPntsNbr, so both combo boxes set one
          // shared count.
          _vwr.GenPntsData.clpPntsNbr = size; 
        }                       
      }
    }

    private void OnDlgUpdate(object sender, EventArgs e) {     
      if (_vwr != null) {
        _view.ReFresh(false);
      }
    }         

    private void OnQpvSetNoCLP(object sender, EventArgs e) {
      CheckBox checkBox = null;
      checkBox = sender as CheckBox;
      if (checkBox != null) {
        bool val = checkBox.Checked;
        // The CheckBox state is stored before the refresh so the redraw uses the new noCLP value.
        // GetReferenceInt reports it back as 1 or 0.
        _vwr.EvaPntsData.noCLP = val;     
        _vwr.VisuRefreshEle();
      }
    }

    private void OnQpvUpdateEvaWarn(object sender, EventArgs e) {
      ComboBox comboBox = null;
      String str = null;
      comboBox = sender as ComboBox;
      if (comboBox != null) {        
        str = comboBox.GetItemText(comboBox.SelectedItem);
        if (IsNotEmpty(str)) {
          // Parsed as a signed int and stored as the warning value. The refresh runs only when a
          // value was actually stored.
          int size = Convert.ToInt32(str);
          _vwr.EvaPntsData.warn = size; 
          _vwr.VisuRefreshEle();
        }                       
      }
    }

    private void OnQpvUpdateEvaMagni(object sender, EventArgs e) {
      ComboBox comboBox = null;
      String str = null;
      comboBox = sender as ComboBox;
      if (comboBox != null) {        
        str = comboBox.GetItemText(comboBox.SelectedItem);
        if (IsNotEmpty(str)) {
          // Same flow as the warning value, but it stores the magnification.
          int size = Convert.ToInt32(str);
          _vwr.EvaPntsData.magni = size; 
          _vwr.VisuRefreshEle();
        }                       
      }
    }

    private void OnQpvUpdateEvaSoll(object sender, EventArgs e) {
      TextBox textBox = null;
      textBox = sender as TextBox;
    }

    private void OnQpvNomCyl(object sender, EventArgs e) {
    } 

    private void OnQpvColorCyl(object sender, EventArgs e) {
    }

    private void OnQpvCtrlP(object sender, EventArgs e) {
      _view.ButtonCtrlP();
    }

    /// <summary>
    /// Linear search for the first entry whose Index equals the cast index and whose Locale equals
    /// loc. The loop stops as soon as found is true.
    /// </summary>
    public static string GetMaterialName(UInt32 index, GSys.IdLan loc) {
      int ii;
      MatStruct ms = null;
      string name = null;
      bool found = false;
      // Preset to element 0's name, so a missing pair returns "<unknown>" and never null. For
      // example, index 3 with German returns "<unknown>", because Gold has only English and French
      // entries. The method reads _materials[0] unconditionally, so it needs a non-empty table.
      name = _materials[0].Name;
      for (ii = 0; (found == false) && (ii < _materials.Length); ii++) {
        ms = _materials[ii];
        if (((int)index == ms.Index) && (loc == ms.Locale)) {
          name = ms.Name;
          found = true;
        }
      }
      return name;
    }

    public static string GetMaterialName(UInt32 index) {
      string name = null;
      name = GetMaterialName(index, GSys.GLanString.LanId);
      // When the current language has no entry, the lookup returns element 0's name and is
      // repeated with DefaultLanId. For index 1, Bronze exists only in English, so a French LanId
      // yields the name found for DefaultLanId.
      if (name == null || name == _materials[0].Name) {  
        name = GetMaterialName(index, GSys.GLanString.DefaultLanId);
      }
      return name;
    }

    public static int GetMaterialId(string name) {
      int ii;
      bool found = false;
      MatStruct ms = null;
      // Returned when no name matches. Names of every locale are searched: "Stahl" and "Acier"
      // both give 8, and "<unbekannt>" gives -1.
      int id = 7;
      for (ii = 0; (found == false) && (ii < _materials.Length); ii++) {
        ms = _materials[ii];
        // string.Equals with two strings compares ordinally, so the match is case-sensitive:
        // "steel" falls back to 7.
        if (string.Equals(ms.Name, name)) {
          id = ms.Index;
          found = true;
        }
      }
      return id;
    }

    /// <summary>
    /// Returns one MatStruct per run of equal Index values, in table order, which gives 22 entries
    /// for the table built below. Groups are detected only by comparing neighbours, so entries of
    /// one material must stay adjacent.
    /// </summary>
    public static ArrayList GetMaterials(GSys.IdLan locale) {
      MatStruct mBef, mAkt;
      int ii;         
      ArrayList matList = null;         
      mBef = null; 
      mAkt = null;
      matList = new ArrayList();
      // Each group starts with its first entry as the fallback. A later entry in the group
      // replaces it only when its Locale matches. With German, Gold stays "Gold" because no German
      // entry exists, while Copper becomes "Kupfer".
      mBef = KEventSink._materials[0];
      for (ii = 0; ii < KEventSink._materials.Length; ii++) {
        mAkt = KEventSink._materials[ii];
        // When a new Index starts, the finished group's choice is added and the new entry becomes
        // the candidate. The last group never meets a following index, which is why it is added
        // after the loop.
        if (mAkt.Index != mBef.Index) {
          matList.Add(mBef);
          mBef = mAkt;
        } else if (mAkt.Locale == locale) {
          mBef = mAkt;
        }
      }
      // Always add last material !!!          
      matList.Add(mBef);         
      return matList;
    }
              
    public static ArrayList GetMaterials() {
      // Uses the current language. Unlike GetMaterialName, there is no second pass with
      // DefaultLanId; a missing locale simply keeps the group's first entry.
      ArrayList matList = GetMaterials(GSys.GLanString.LanId);
      return matList;
    }

    static KEventSink() {
      // The array size must match the highest index assigned plus one: 48 slots for elements
      // 0..47. Within each material, the entries follow the order English, German, French wherever
      // they exist.
      _materials = new MatStruct[48];                
      
      // The -1 entries must stay at element 0 onward, because GetMaterialName and GetMaterials
      // read _materials[0] as the fallback and the starting group.
      _materials[0] = 
        new MatStruct(-1, "<unknown>", GSys.IdLan.English);          
      _materials[1] =        
        new MatStruct(-1, "<unbekannt>", GSys.IdLan.German);
      _materials[2] =
        new MatStruct(-1, "<inconnu>", GSys.IdLan.French);          

      _materials[3] =           
        new MatStruct(7, "Silver", GSys.IdLan.English);
      _materials[4] =        
        new MatStruct(7, "Silber", GSys.IdLan.German);
      _materials[5] =        
        new MatStruct(7, "Argent", GSys.IdLan.French);

      _materials[6] =        
        new MatStruct(0, "Brass", GSys.IdLan.English);
      _materials[7] =        
        new MatStruct(0, "Messing", GSys.IdLan.German);
      _materials[8] =        
        new MatStruct(0, "Laiton", GSys.IdLan.French);

      _materials[9] =        
        new MatStruct(1, "Bronze", GSys.IdLan.English);

      _materials[10] =        
        new MatStruct(2, "Copper", GSys.IdLan.English);
      _materials[11] =        
        new MatStruct(2, "Kupfer", GSys.IdLan.German);
      _materials[12] =        
        new MatStruct(2, "Cuivre", GSys.IdLan.French);

      _materials[13] =        
        new MatStruct(3, "Gold", GSys.IdLan.English);
      _materials[14] =        
        new MatStruct(3, "Or", GSys.IdLan.French);
            
      _materials[15] =        
        new MatStruct(4, "Pewter", GSys.IdLan.English);
      _materials[16] =        
        new MatStruct(4, "Zinn", GSys.IdLan.German);
      _materials[17] =        
        new MatStruct(4, "Etain", GSys.IdLan.French);

      _materials[18] =        
        new MatStruct(5, "Plaster", GSys.IdLan.English);
      _materials[19] =        
        new MatStruct(5, "Gips", GSys.IdLan.German);
      _materials[20] =        
        new MatStruct(5, "Platre", GSys.IdLan.French);

      _materials[21] =        
        new MatStruct(6, "Plastic", GSys.IdLan.English);
      _materials[22] =        
        new MatStruct(6, "Plastik", GSys.IdLan.German);
      _materials[23] =        
        new MatStruct(6, "Plastique", GSys.IdLan.French);
      
      // Index values are not in ascending order (10 comes before 8, and 17 before 13), and
      // GetMaterials returns materials in this array order.
      _materials[24] =        
        new MatStruct(10, "Shiny Plastic", GSys.IdLan.English);
      _materials[25] =        
        new MatStruct(10, "Helles Plastik", GSys.IdLan.German);

      _materials[26] =        
        new MatStruct(8, "Steel", GSys.IdLan.English);
      _materials[27] =        
        new MatStruct(8, "Stahl", GSys.IdLan.German);
      _materials[28] = 
        new MatStruct(8, "Acier", GSys.IdLan.French);

      _materials[29] =        
        new MatStruct(9, "Stone", GSys.IdLan.English);
      _materials[30] =        
        new MatStruct(9, "Stein", GSys.IdLan.German);
      _materials[31] =        
        new MatStruct(9, "Pierre", GSys.IdLan.French);
          
      _materials[32] =        
        new MatStruct(11, "Satin", GSys.IdLan.English);
      _materials[33] =        
        new MatStruct(11, "Seide", GSys.IdLan.German);

            
      _materials[34] =        
        new MatStruct(12, "Metalized", GSys.IdLan.English);
      _materials[35] =        
        new MatStruct(12, "Metallisiert", GSys.IdLan.German);
      _materials[36] =        
        new MatStruct(12, "Métalisé", GSys.IdLan.French);
            
      _materials[37] =        
        new MatStruct(14, "Chrome", GSys.IdLan.English);
      _materials[38] =        
        new MatStruct(14, "Chrom", GSys.IdLan.German);

      _materials[39] =          
        new MatStruct(15, "Aluminium", GSys.IdLan.English);

      _materials[40] =        
        new MatStruct(17, "Neon", GSys.IdLan.English);
      _materials[41] =        
        new MatStruct(17, "Néon", GSys.IdLan.French);

      _materials[42] =        
        new MatStruct(13, "Neon 2", GSys.IdLan.English);
      _materials[43] =        
        new MatStruct(13, "Néon 2", GSys.IdLan.French);

      _materials[44] =        
        new MatStruct(18, "Jade", GSys.IdLan.English);

      _materials[45] =        
        new MatStruct(16, "Obsidian", GSys.IdLan.English);

      _materials[46] =        
        new MatStruct(19, "Default", GSys.IdLan.English);

      _materials[47] =        
        new MatStruct(20, "User defined", GSys.IdLan.English);
    }            
  } 
 }
