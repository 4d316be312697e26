using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using GSys;

namespace GCad {

  /// <summary>
  /// Légende globale contenant les informations que l'on veut rajouter sur le dessin
  /// </summary>
  public partial class GQLegend : IComparable, IDisposable {
    enum LegendState {
      U3d = 1, P3d = 2, P2d = 3, Init = 0
    }
    static int    FRAME_WIDTH = 8;
    /// <summary>
    /// Frame width on both sides of the box: 8 * 2 = 16.
    /// </summary>
    static int    DFW = FRAME_WIDTH * 2;
    static float  RADIUS = 8.0f;
    static float  RAD2 = RADIUS / 2;
    /// <summary>
    /// RAD2 is 8 / 2 = 4 and RAD4 is 4 - 2 = 2.
    /// </summary>
    static float  RAD4 = RAD2 - 2;
    static float  LINE_DIST = 6f;
    /// <summary>
    /// Square of LINE_DIST: 6 * 6 = 36.
    /// </summary>
    static float  LDSQ = (float)(LINE_DIST * (double)LINE_DIST);
    static Pen    _boxPen;
    static Pen    _linePen;
    static Pen    _selLinePen;
    static Pen    _hiddenPen;
    static float  _arrWidth;
    public static Font FONT = new Font("Courier New", 8, FontStyle.Bold);

    LegendState     _state;
    bool            _selBox;
    bool            _selLine;
    int             _selPoint;
    Point           _startPos;
    PointF          _startLoc;
    double          _angle;
    float           _extraHeight;
    int             _tolUti;
    RectangleF      _bounds;
    Anchors         _anchor;
    PointF          _targetPointF;
    unsafe K3DP*    _targetPoint;
    GArrayList      _deltaPoints;

    static GQLegend() {
      InitStatic();
    }

    /// <summary>
    /// Obtient le pinceau de remplissage des flèches selon le taux d'utilisation
    /// </summary>
    /// <param name="uti"></param>
    /// <returns></returns>
    public unsafe static Brush GetArrowBrush(int uti) {
      // Below the Module1.EnvUtiWarnLimit threshold the arrow is YellowGreen, from there to 99 it is Yellow,
      // and from 100 up it is Red. If the threshold is 100 or more, Yellow never appears.
      if (uti < Module1.EnvUtiWarnLimit(Module1.Env())) {
        return Brushes.YellowGreen;
      } else if (uti < 100) {
        return Brushes.Yellow;
      } else {
        return Brushes.Red;
      }
    }

    #region Static member
    static bool LessEps(float a, float b) {
      return Math.Abs(a -  b) < 0.001;
    }
    static bool LessRad(float a, float b) {
      float c = Math.Abs(a - b);
      return (double)c < RAD2;
    }
    static bool EqualPoints(PointF p1, PointF p2) {
      return Math.Abs(p1.X - p2.X) < 0.001 && Math.Abs(p1.Y - p2.Y) < 0.001;
    }
    static bool NearPoints(float x0, float y0, float x1, float y1) {
      // Both axes must be within RAD2 (4 px), so the test area is a square, not a circle.
      return Math.Abs(x0 - x1) < RAD2 && LessRad(y0, y1);
    }
    static Rectangle ToRect(float x, float y, float w, float h) {
      // Adds 0.5 before the (int) cast, which truncates toward zero. For example 12.6 gives 13,
      // but -2.7 gives -2.
      return new Rectangle((int)(x + 0.5), (int)(y + 0.5), (int)(w + 0.5), (int)(h + 0.5));
    }
    /// <summary>
    /// Intialise les membres statiques de la classe
    /// </summary>
    static void InitStatic() {
      _boxPen  = new Pen(Color.DimGray);
      _linePen = new Pen(Color.Black, 1);
      _selLinePen  = new Pen(Color.Blue, 1);
      _hiddenPen = new Pen(Color.LightSteelBlue, 1);
      _arrWidth = 5;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Obtient ou défini la couleur du cadre de la grille
    /// </summary>
    public static Color BoxColor {
      get {
        return _boxPen.Color;
      }
      set {
        _boxPen.Color = value;
      }
    }
    /// <summary>
    /// Obtient ou défini la couleur du cadre de la grille non visible
    /// </summary>
    public static Color HiddenColor {
      get {
        return _hiddenPen.Color;
      }
      set {
        _hiddenPen.Color = value;
      }
    }
    /// <summary>
    /// Obtient ou défini la couleur des arrêtes des sondages
    /// </summary>
    public static Color LineColor {
      get {
        return _linePen.Color;
      }
      set {
        _linePen.Color = value;
      }
    }
    /// <summary>
    /// Obtient ou défini la largeur des arrêtes des sondages
    /// </summary>
    public static float LineWidth {
      get {
        return _linePen.Width;
      }
      set {
        _linePen.Width = value;
      }
    }
    /// <summary>
    /// Obtient ou défini la couleur des arrêtes des sondages sélèctionnés
    /// </summary>
    public static Color SelLineColor {
      get {
        return _selLinePen.Color;
      }
      set {
        _selLinePen.Color = value;
      }
    }
    /// <summary>
    /// Obtient ou défini la largeur des arrêtes des sondages sélèctionnés
    /// </summary>
    public static float SelLineWidth {
      get {
        return _selLinePen.Width;
      }
      set {
        _selLinePen.Width = value;
      }
    }
    /// <summary>
    /// Obtient ou défini la taille des flèches
    /// </summary>
    public static float ArrowWidth {
      get {
        return _arrWidth;
      }
      set {
        // Negative widths are stored as 0.
        _arrWidth = Math.Max(value, 0);
      }
    }
    /// <summary>
    /// Obtient ou définit la boite englobante de la légende
    /// </summary>
    public virtual RectangleF Bounds {
      get {
        return _bounds;
      }
      set {
        _bounds = value;
      }
    }
    /// <summary>
    /// Obtient ou défini l'ancrage de la légende
    /// </summary>
    public virtual Anchors Anchor {
      get {
        return _anchor;
      }
      set {
        _anchor = value;
      }
    }
    /// <summary>
    /// Obtient ou défini la cible de la légende en coordonné utilisateur 3d
    /// </summary>
    public virtual unsafe K3DP* TargetPoint {
      get {
        return _targetPoint;
      }
      set {
        // A null pointer is ignored, so the current target and state stay as they are.
        if (value != null)
          SetTargetPoint(value);
      }
    }
    /// <summary>
    /// Obtient ou défini la cible de la légende en coordonné 2d affichage
    /// Attention ! pour que la légende s'affiche il faut impérativement appeler UpdateProjection
    /// </summary>
    public virtual PointF TargetPointF {
      get {
        return _targetPointF;
      }
      set {
        _targetPointF  = value;
        // A 2D target is usable at once. A 3D target only becomes usable after UpdateProjection.
        _state         = LegendState.P2d;
      }
    }
    /// <summary>
    /// Obtient les points pour la cinématique des forages sur la légende
    /// </summary>
    public IList DeltaPoints {
      get {
        return _deltaPoints;
      }
    }
    /// <summary>
    /// Obtient le point d'ancrage de la légende en coordonné 2d affichage
    /// </summary>
    public virtual PointF AnchorPointF {
      // Centre anchors fall to the default cases. The vertical position uses RealHeight, so
      // ExtraHeight moves bottom and middle anchors.
      get {
        // renvoi le point participant l'ancrage de la légende
        float x, y;
        switch (_anchor) {
        case Anchors.TopLeft:
        case Anchors.MiddleLeft:
        case Anchors.BottomLeft:
          x = _bounds.X;
          break;
        case Anchors.BottomRight:
        case Anchors.TopRight:
        case Anchors.MiddleRight:
          x = _bounds.X + _bounds.Width;
          break;
        default:
          x = _bounds.X + _bounds.Width / 2;
          break;
        }
        switch (_anchor) {
        case Anchors.TopLeft:
        case Anchors.TopCenter:
        case Anchors.TopRight:
          y = _bounds.Y;
          break;
        case Anchors.BottomLeft:
        case Anchors.BottomCenter:
        case Anchors.BottomRight:
          y = _bounds.Y + RealHeight;
          break;
        default:
          y = _bounds.Y + RealHeight / 2;
          break;
        }
        return new PointF(x, y);
      }
    }
    /// <summary>
    /// Indique si la cible (TargetPoint, TargetPointF) est correctement définie
    /// </summary>
    public virtual bool TargetPointOk {
      get {
        switch (_state) {
        // A 3D target set by SetTargetPoint (U3d) is not yet OK until UpdateProjection has
        // projected it (P3d).
        case LegendState.P2d: case LegendState.P3d:
          return true;
        default:
          return false;
        }
      }
    }
    /// <summary>
    /// Indique si la cible de la légende est définie en 3D utilisateur
    /// </summary>
    public virtual bool IsTarget3d {
      get {
        switch (_state) {
        case LegendState.U3d: case LegendState.P3d:
          return true;
        default:
          return false;
        }
      }
    }
    /// <summary>
    /// Indique si la grille est sélectionné
    /// </summary>
    public virtual bool IsBoxSelected {
      get {
        return _selBox;
      }
    }
    /// <summary>
    /// Indique si la ligne de visée est sélectionné
    /// </summary>
    public virtual bool IsLineSelected {
      get {
        return _selLine;
      }
    }
    /// <summary>
    /// Indique si la l'éxtrêmité est sélectionné
    /// </summary>
    public virtual bool IsPointSelected {
      get {
        // -1 means no point is selected.
        return _selPoint >= 0;
      }
    }
    /// <summary>
    /// Obtient ou défini l'angle que font les puits avec l'axe de visée
    /// </summary>
    public virtual double TargetAngle {
      get {
        return _angle;
      }
      set {
        _angle = value;
      }
    }
    /// <summary>
    /// Obtient ou défini la hauteur supplémentaire de la légende
    /// </summary>
    public virtual float ExtraHeight {
      get {
        return _extraHeight;
      }
      set {
        _extraHeight = value;
      }
    }
    /// <summary>
    /// Obtient ou défini la tolérance
    /// </summary>
    public virtual int TolUtilisation {
      get {
        return _tolUti;
      }
      set {
        // Clamped to the range 0 to 100.
        _tolUti = Math.Max(Math.Min(value, 100), 0);
      }
    }
    #endregion

    private float RealHeight {
      get {
        // Bounds height plus ExtraHeight. Drawing and hit testing use this height, not
        // Bounds.Height.
        return (float)(_bounds.Height + _extraHeight);
      }
    }
    private RectangleF RealBounds {
      get {
        return new RectangleF(_bounds.X, _bounds.Y, _bounds.Width, (float)(_bounds.Height + _extraHeight));
      }
    }

    public virtual bool IsVisible(IQProjection project) {
      bool v = true;
      // Without a valid target the legend counts as visible.
      if (TargetPointOk)
        v = project.ViewBounds.Contains(this.TargetPointF);
      return v;
    }

    /// <summary>
    /// Définie la cible de la légende en coordonné 3d
    /// </summary>
    /// <param name="pt"></param>
    public virtual unsafe void SetTargetPoint(K3DP* pt) {
      KV3* tgt = (KV3*)_targetPoint;
      tgt->x = pt->x;
      tgt->y = pt->y;
      tgt->v = pt->v;

      // The state goes back to U3d even if it was P3d, so the new point must be projected again.
      _state = LegendState.U3d;
    }
    /// <summary>
    /// Désélectionne tous les objets de la légende
    /// </summary>
    public virtual void ClearSelection() {
      _selBox = false;
      _selLine = false;
      _selPoint = -1;
    }
    /// <summary>
    /// Ajoute un point cinématique à la légende
    /// </summary>
    public virtual void AddDeltaPoint(PointF pt) {
      // Points already in the list are not added again.
      if (!ContainsDeltaPoint(pt))
        _deltaPoints.Add(pt);
    }
    /// <summary>
    /// Supprime tous les points cinématique de la légende
    /// </summary>
    public virtual void ClearDeltaPoints() {
      _deltaPoints.Clear();
      // The selected index would point into the cleared list, so it is reset to none.
      _selPoint = -1;
    }
    /// <summary>
    /// Compare l'emplacement de la légende à l'emplacement d'une autre
    /// </summary>
    public virtual int CompareTo(object obj) {
      // obj must be a GQLegend. Any other type throws InvalidCastException. Order is by X, then Y,
      // width and height, and Bounds.Height ignores ExtraHeight.
      RectangleF r = ((GQLegend)obj).Bounds;
      if (_bounds.X != r.X)
        return _bounds.X < r.X ? -1 : 1;
      if (_bounds.Y != r.Y)
        return _bounds.Y < r.Y ? -1 : 1;
      if (_bounds.Width != r.Width)
        return _bounds.Width < r.Width ? -1 : 1;
      if (_bounds.Height != r.Height)
        return _bounds.Height < r.Height ? -1 : 1;
      return 0;
    }
    /// <summary>
    /// Dessine la légende
    /// </summary>
    /// <param name="g"></param>
    /// <param name="project"></param>
    /// <param name="index"></param>
    public virtual void Draw(Graphics g, IQProjection project, int index) {
      // Lines are drawn first so that the white fill below hides the parts under the box.
      DrawLines(g, project);
      float x, y, w, h;
      {
        RectangleF r = project.RectToScreen(RealBounds);
        x = r.X;
        y = r.Y;
        w = r.Width;
        h = r.Height;
      }
      Pen p;
      if (IsVisible(project))
        p = _boxPen;
      else
        p = _hiddenPen;
      g.FillRectangle(Brushes.White, x, y, w, h);
      g.DrawRectangle(p, x, y, w, h);
      if (_selBox) {
        // dessine le frame autour de la boite
        Rectangle rc = new Rectangle((int)(x + 0.5), (int)(y + 0.5), (int)(w + 0.5), (int)(h + 0.5));
        Rectangle r1 = rc;
        // The frame is inflated by FRAME_WIDTH so that it matches the enlarged hit area in
        // SelectBox.
        r1.Inflate(FRAME_WIDTH, FRAME_WIDTH);
        ControlPaint.DrawSelectionFrame(g, true, r1, rc, Color.Blue);
      }
      // Dessine le numéro, le nombre de sondage et la couleur de la légende
      string s = (index + 1).ToString();
      SizeF sz = g.MeasureString(s, FONT);
      RectangleF rc2 = new RectangleF(x, y, sz.Width, sz.Height);
      Brush b;
      if (IsVisible(project))
        b = Brushes.DarkBlue;
      else
        b = Brushes.LightSteelBlue;
      g.FillRectangle(b, rc2);
      g.DrawString(s, FONT, Brushes.White, rc2);
    }
    /// <summary>
    /// Dessine les informations sélèctionnés de la légende
    /// </summary>
    /// <param name="g"></param>
    /// <param name="project"></param>
    public virtual void DrawSelected(Graphics g, IQProjection project) {
      // Lines are drawn again over the rest so that a selected line stays on top.
      if (_selLine)
        DrawLines(g, project);
    }
    /// <summary>
    /// Génère un évènement de sélection
    /// </summary>
    /// <param name="project"></param>
    /// <param name="e"></param>
    /// <param name="selected"></param>
    public virtual unsafe bool SelectBox(IQProjection project, MouseEventArgs e, bool* selected) {
      bool oldsel = _selBox;
      if (e.Button == MouseButtons.Left) {
        _selBox = false;
        // The flag is shared by the caller across legends. Once one legend has taken the click,
        // the rest are deselected without a hit test.
        if (*selected == false) {
          float  x, y, MaxX, MaxY;
          {
            RectangleF r;
            r = RealBounds;
            r = project.RectToScreen(r);
            x = r.X;
            y = r.Y;
            MaxX = r.Width;
            MaxY = r.Height;
            // A selected box draws an 8 px frame on each side, so the hit area grows by
            // FRAME_WIDTH on each side. For a 40x20 box at 100,50 it becomes 92,42 to 148,78.
            if (oldsel) {
              x     -= FRAME_WIDTH;
              y     -= FRAME_WIDTH;
              MaxX  += DFW;
              MaxY  += DFW;
            }
          }
          // Both edges are inclusive. If the box was already selected, the enlarged area counts,
          // so a click on the frame keeps it selected.
          _selBox = x <= (float)e.X && (float)e.X <= x + MaxX
               && y <= (float)e.Y && (float)e.Y <= y + MaxY;
          // The click position and box location are recorded even when the click misses the box.
          _startPos = new Point(e.X, e.Y);
          _startLoc = _bounds.Location;
        }
        *selected = (*selected) || _selBox;
      }
      // Returns true only when this click changed the box selection. Buttons other than left
      // change nothing.
      return oldsel != _selBox;
    }

    /// <summary>
    /// Met à jour la projection de la légende si la position de la cible (TargetPoint) est 3D
    /// </summary>
    public virtual unsafe void UpdateProjection(IQProjection project) {
      // Only 3D targets are projected. A 2D target set through TargetPointF is left as it is.
      if (IsTarget3d) {
        _state = LegendState.P3d;
        _targetPointF = project.Project(this._targetPoint);
      }
    }
    #region IDisposable Members

    protected virtual void Dispose(bool disposing) {
      // Resources are released only on an explicit Dispose call, not from the finalizer path.
      if (disposing)
        ReleaseResources();
    }

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion
  }
}
