/*
 * Two property holders used to edit viewer display settings and the look of a selected document.
 * Each colour and transparency setter compares the new value with the stored one through EqualCol
 * or EqualTrp. Only a real change sets the matching changed flag, so callers can tell which group
 * of settings was edited. GDocProperties loads its first values by reading native shape memory at
 * fixed byte offsets when Shape is assigned. Init(IViewBox) resets the defaults and then loads
 * from the viewer's selected document.
 */
using System.Runtime.InteropServices;
using System.Drawing;
using DrareNoGSys;
using DrareNoGPrs;
using OCAS;

namespace GCad
{
  public class GViewerProperties : GCadProperties {
  Color _backColor;
  Color _selColor,
        _hiColor,
        _isColor;
  /// <summary>
  /// A single flag covers all three viewer colours, so any one colour change marks the whole colour
  /// group as changed.
  /// </summary>
  bool  _colChanged;
  Point2D _ctr;
  Point3D _eye,
          _at,
          _up;
  double _scale;
  bool _autoScale;
  bool _wireFrame;
  /// <summary>
  /// Unlike the colour flag, this is set on every Scale assignment, even when the value does not
  /// change.
  /// </summary>
  bool _scaleChanged;
  public GViewerProperties() {
    Init();
  }
  public Color BackColor {
    get { Color Value=_backColor; return Value; }
    set{ 
      if (!EqualCol(ref value,ref _backColor)) {
        _backColor=value; 
        _colChanged=true;
      }
    }
  }
   public Color SelectionColor {
    get { Color Value=_selColor; return Value; }
    set{ 
      if (!EqualCol(ref value,ref _selColor)) {
        _selColor=value; 
        _colChanged=true;
      }
    }
  }
   public Color HilightColor {
    get { Color Value=_hiColor; return Value; }
    set{ 
      if (!EqualCol(ref value,ref _hiColor)) {
        _hiColor=value; 
        _colChanged=true;
      }
    }
  }

  /// <summary>
  /// The U1 marshalling makes the bool one byte wide across interop. WireFrame and AutoScale have
  /// no change flag.
  /// </summary>
  public  bool WireFrame {
    [return: MarshalAs(UnmanagedType.U1)]
    get { bool Value=_wireFrame; return Value; }
    [param:MarshalAs(UnmanagedType.U1)]
    set{ _wireFrame=value; }
  }
  public  bool AutoScale {
    [return: MarshalAs(UnmanagedType.U1)]
    get { bool Value=_autoScale; return Value; }
    [param:MarshalAs(UnmanagedType.U1)]
    set{ _autoScale=value; }
  }
  public double Scale {
    get { double Value=_scale; return Value; }
    set{ 
      _scale=value;
      _scaleChanged=true;
    }
  }
  /// <summary>
  /// The view points are read-only here. Init sets them to new default points and nothing in this
  /// class changes them afterwards.
  /// </summary>
  public Point3D EyePoint {
    get { Point3D Value=_eye; return Value; }
  }
  public Point3D AtPoint {
    get { Point3D Value=_at; return Value; }
  }
  public Point3D UpDir {
    get { Point3D Value=_up; return Value; }
  }
  public Point2D Center {
    get { Point2D Value=_ctr; return Value; }
  }
  /// <summary>
  /// Background is RGB (0,0,100), selection white and highlight Gainsboro, with scale 1.0 and both
  /// flags cleared. _wireFrame and _autoScale are not set here, so they keep the field default of
  /// false.
  /// </summary>
  void Init() {
    _eye=new Point3D();
    _at=new Point3D();
    _up=new Point3D();
    _ctr=new Point2D();
    _backColor=System.Drawing.Color.FromArgb(0,0,100);
    _selColor=System.Drawing.Color.White;
    _hiColor=System.Drawing.Color.Gainsboro;

    _colChanged=false;
    _scale=1.0;
    _scaleChanged=false;
  }
 }
 public class GDocProperties : GCadProperties {
  GPrsGroupedShape _shape;
  int    _material;
  bool   _matChanged;
  Color _partColor;
  Color _grpColor;
  Color _remColor;
  /// <summary>
  /// One flag covers the part, group and remain colours, and _trnChanged does the same for the
  /// three transparencies.
  /// </summary>
  bool  _colChanged;
  double _partTrn,
         _grpTrn,
         _remTrn;
  bool   _trnChanged;
  public GDocProperties() {
    Init();
    }
  /// <summary>
  /// A null value only stores null and keeps the previously loaded values. Loaded values go
  /// straight into the fields, bypassing the setters, so they never raise the changed flags.
  /// </summary>
  public GPrsGroupedShape Shape {
    get { GPrsGroupedShape Value=_shape; return Value; }
    set{ 
      _shape=value;
      if( _shape != null) {
        unsafe {
          OCAS.KOCAISGroupedShape* occShape=_shape.Shape;
          // Reads the 4-byte value at offset 4 of the native shape and uses it as an address. The
          // properties block starts 280 bytes past that address.
          byte* handle=(byte*)(*(int*)((byte*)occShape+4));
          byte* props=handle+280;
          double b,g,r;
          
          // The material index is read as an int at byte 24 of the shape itself, not from the
          // properties block.
          int mat=*(int*)((byte*)occShape+24);
          _material= mat;

          // Colour/transparency pairs inside the block: part colour at +24 with transparency at
          // +52, group colour at +0 with +36, remain colour at +12 with +44.
          Quantity_Color* col=(Quantity_Color*)(props+24);
          r=col->Red();
          g=col->Green();
          b=col->Blue();
          _partColor=FromArgb(r,g,b);
          double trn=*(double*)(props+52);
          _partTrn=trn;

          col=(Quantity_Color*)props;
          r=col->Red();
          g=col->Green();
          b=col->Blue();
          _grpColor=FromArgb(r,g,b);
          double trn2=*(double*)(props+36);
          _grpTrn= trn2;

          col=(Quantity_Color*)(props+12);
          r=col->Red();
          g=col->Green();
          b=col->Blue();
          _remColor=FromArgb(r,g,b);
          double trn3=*(double*)(props+44);
          _remTrn= trn3;
        }
      }
    }
  }
  /// <summary>
  /// Assigning the current value or any negative value is ignored. For example, setting -3 leaves
  /// the material as it was, so the -1 set by Init cannot be restored through this setter.
  /// </summary>
  public int Material {
    get { int Value=_material; return Value; }
    set{
      if (value==_material) return;
      if (value < 0) return;
      _material=value;
      _matChanged=true;
    }
  }
  public Color PartColor {
    get { Color Value=_partColor; return Value; }
    set{ 
      if (!EqualCol(ref value,ref _partColor)) {
        _partColor=value; 
        _colChanged=true;
      }
    }
  }
  public Color GroupColor {
    get { Color Value=_grpColor; return Value; }
    set{ 
      if (!EqualCol(ref value,ref _grpColor)) {
        _grpColor=value; 
        _colChanged=true;
      }
    }
  }
  public Color RemainColor {
    get { Color Value=_remColor; return Value; }
    set{ 
      if (!EqualCol(ref value,ref _remColor)) {
        _remColor=value; 
        _colChanged=true;
      }
    }
  }
  public  double PartTransp {
    get { double Value=_partTrn; return Value; }
    set{ 
      if (!EqualTrp(value,_partTrn)) {
        _partTrn=value; 
        _trnChanged=true;
      }
    }
  }
  public  double GroupTransp {
    get { double Value=_grpTrn; return Value; }
    set{ 
      if (!EqualTrp(value,_grpTrn)) {
        _grpTrn=value; 
        _trnChanged=true;
      }
    }
  }
  public  double RemainTransp {
    get { double Value=_remTrn; return Value; }
    set{ 
      if (!EqualTrp(value,_remTrn)) {
        _remTrn=value; 
        _trnChanged=true;
      }
    }
  }
  /// <summary>
  /// Material starts at -1 until a shape supplies one. Part is white, group (128,128,255) and
  /// remain (255,128,128), each at 0.5 transparency, and all change flags are cleared.
  /// </summary>
  void Init() {
    _material = -1;
    _partColor=Color.FromArgb(255,255,255);
    _grpColor= Color.FromArgb(128,128,255);
    _remColor= Color.FromArgb(255,128,128);
    _partTrn=.50;
    _grpTrn =  .50;
    _remTrn =  .50;
    _matChanged=false;
    _colChanged=false;
    _trnChanged=false;
  }
  /// <summary>
  /// The order matters: defaults and flags are reset first, and then assigning Shape overwrites
  /// them from the viewer's selected document. If no document is selected, the defaults remain.
  /// viewer.Viewer must not be null.
  /// </summary>
  public override void Init(IViewBox viewer) {
    GViewer v=null;
    v=viewer.Viewer;
    Init();
    Shape=v.SelectedDoc;
  }
 }
}
