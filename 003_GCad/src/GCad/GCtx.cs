/*
 * Puts one method per operation in front of the viewer's interaction context. Each public call
 * except GetViewer fetches the context through Ctx(), which dereferences _viewer, and hands it to
 * a Module function. _viewer is public and not assigned here, so callers must point it at a live
 * viewer before calling anything else. Some calls pass the context pointer and others the
 * dereferenced context, matching what each Module function takes. The selection and geometry
 * queries return a bool from Module and pass the caller's pointers through unchanged.
 */
using OCAS;
using DBs; 
using GAppDllPrototypes;
using System.Drawing;
namespace GCad
{
  public class GCtx
  {
    /// <summary>
    /// Public raw pointer that callers set; Ctx reads it without a null check.
    /// </summary>
    public unsafe KOCViewer* _viewer;

    
    /// <summary>
    /// Builds a Color from components in the range 0 to 1 scaled by ToByte; the three-argument
    /// Color.FromArgb sets alpha to 255.
    /// </summary>
    private static Color FromArgb(double r, double g, double b)
    {
      Color ret;
      ret = Color.FromArgb(ToByte(r), ToByte(g), ToByte(b));
      return ret;
    }

    /// <summary>
    /// Inverse of FromArgb: writes each channel divided by 256 through the given pointers and does
    /// not write alpha.
    /// </summary>
    private unsafe static void ToArgb(ref Color c, double* r, double* g, double* b)
    {
      *r = ToReal(c.R);
      *g = ToReal(c.G);
      *b = ToReal(c.B);
    }

    /// <summary>
    /// Scales a 0 to 1 component to a byte by multiplying by 256, truncating toward zero and
    /// clamping to 0..255. For example 0.5 gives 128, 1.0 gives 256 clamped to 255, and -0.1 gives
    /// -25 clamped to 0.
    /// </summary>
    private static int ToByte(double val)
    {
      int ret;
      ret = System.Math.Min(System.Math.Max((int)(val * 256.0), 0), 255);
      return ret;
    }

    /// <summary>
    /// Divides by 256 rather than 255, so 255 maps to 0.99609375 and 128 back to 0.5. Any byte
    /// passed through ToReal and then ToByte comes back unchanged.
    /// </summary>
    private static double ToReal(int val)
    {
      double ret;
      ret = val / 256.0;
      return ret;
    }

    /*********************************************************
     * GetViewer
     *********************************************************/
    public unsafe KOCViewer* GetViewer()
    {
      // Returns the field unchecked; it is null if it was never set.
      KOCViewer* ret = _viewer;
      return ret;
    }

    /*********************************************************
     * Ctx
     *********************************************************/
    public unsafe KContext* Ctx()
    {
      // Dereferences _viewer with no null check, so a null viewer fails here for every method that
      // goes through Ctx.
      KContext* ret = _viewer->Context;
      return ret;
    }

    /*********************************************************
     * 
     * Open Local context
     *
     *********************************************************/
    public unsafe void OpenLocalContext()
    {
      // Hands the dereferenced context with the fixed arguments 1, 1, 0, 0 to Module.jaj; no
      // result is returned or checked.
      Module.jaj(*Ctx(),(uint)1,(uint)1,0, 0);
    }

    /*********************************************************
     * 
     * Close Local context
     *
     *********************************************************/
    public unsafe void CloseLocalContext()
    {
      // Passes -1 and 1 with the dereferenced context to Module.jak; nothing is returned.
      Module.jak(*Ctx(),-1,(uint)1);
    }

    /*********************************************************
     * 
     * Initialize selection in local context
     *
     *********************************************************/
    public unsafe void ClearCurrents()
    {

      // Passes 0 with the dereferenced context, whereas ClearSelected calls the separate
      // Module.jan with 1.
      Module.jam(*Ctx(),0);
    }

    /*********************************************************
     * 
     * Clear selected
     *
     *********************************************************/
    public unsafe void ClearSelected()
    {

      Module.jan(*Ctx(),1);
    }

    /*********************************************************
     * 
     * Deselect selected Object
     *
     *********************************************************/
    public unsafe void Deselect()
    {
      Module.jao(Ctx());
    }

    /*********************************************************
     * 
     * Erase object
     *
     *********************************************************/
    public unsafe void Erase(KOCAISShape* obj)
    {
      // The shape and object overloads both call Module.glg, each with the pointer type it
      // receives.
      Module.glg(Ctx(), obj);
    }
    /*********************************************************
     * 
     * Erase
     *
     *********************************************************/
    public unsafe void Erase(KOCAISObj* obj)
    {
      Module.glg(Ctx(),obj);
    }

    /*********************************************************
     * 
     * Remove
     *
     *********************************************************/
    public unsafe void Remove(KOCAISObj* obj)
    {
      // Uses Module.glh, which is a different function from the Module.glg that Erase calls.
      Module.glh(Ctx(), obj);
    }


    /*********************************************************
     * 
     * Erase selected Object
     *
     *********************************************************/
    public unsafe void EraseCurrent()
    {
      Module.jat(Ctx());
    }

    /*********************************************************
     * 
     * Display Object
     *
     *********************************************************/
    public unsafe void Display(KOCAISObj* obj)
    {
      KContext* ctx;
      ctx = Ctx();
    
      // Fetching the context into a local first is equivalent to passing Ctx() directly.
      Module.gle(ctx,obj);
    }
    public unsafe void DisplayShape(KOCAISShape* shape, bool w)
    {
      // Passes the flag w through unchanged to Module.jav.
      Module.jav(Ctx(), shape, w);
    }

    public unsafe void DisplayShape(KOCAISShape* shape)
    {
      // The one-argument overload always passes false for w.
      DisplayShape(shape, false);
    }
    /*********************************************************
     * 
     * Redisplay Object
     *
     *********************************************************/
    public unsafe void Redisplay(KOCAISObj* obj)
    {
      Module.glf(Ctx(),obj);
    }

    public unsafe void Redisplay(KOCAISShape* shape)
    {
      Module.glf(Ctx(),shape);
    }

    /*********************************************************
     * 
     * Is Object Displayed
     *
     *********************************************************/
    public unsafe bool IsDisplayed(KOCAISObj* obj)
    {
      bool ret;
      // Returns Module.glo's result unchanged.
      ret = Module.glo(Ctx(),obj);
      return ret;
    }

    /*********************************************************
     * 
     * Highlight Object
     *
     *********************************************************/
    public unsafe void Hilight(KOCAISObj* obj)
    {
      Module.gli(Ctx(), obj);
    }

    /*********************************************************
     * 
     * UnHilight Object
     *
     *********************************************************/
    public unsafe void UnHilight(KOCAISObj* obj)
    {
      Module.glk(Ctx(),obj);
    }

    /// <summary>
    /// Objects and shapes use separate Module functions: gli and glk for objects, glj and gll for
    /// shapes.
    /// </summary>
    public unsafe void UnHilightShape(KOCAISShape* shape)
    {
      Module.gll(Ctx(), shape);
    }

    public unsafe void HilightShape(KOCAISShape* shape)
    {
      Module.glj(Ctx(), shape);
    }

    public unsafe void HilightSelected()
    {
      // Uses the dereferenced context with the fixed argument 1, unlike the per-object highlight
      // calls, which take the context pointer.
      Module.jbc(*Ctx(), (uint)1);
    }

    public unsafe void EnableTransparency(bool use)
    {
      // Forwards use unchanged along with the context pointer.
      Module.jbd(Ctx(),use);
    }

    public unsafe void SetTrihedronSize(double r)
    {
      // Passes r and the fixed argument 1 to Module.jbe; r is not range-checked here.
      Module.jbe(*Ctx(), r, (uint)1);
    }

    /*********************************************************
     * 
     * Clear Viewer
     *
     *********************************************************/
    public unsafe void Clear()
    {
      // Sends the fixed arguments 1 and 1 to Module.jbf with the dereferenced context.
      Module.jbf(*Ctx(), 1, 1);
    }
    /*********************************************************
     * 
     * Select
     *
     *********************************************************/
    public unsafe void Select()
    {
      // Select and ShiftSelect take no position; Module.glp and Module.glq receive only the
      // context pointer.
      Module.glp(Ctx());
    }

    /*********************************************************
     * 
     * Shift Select
     *
     *********************************************************/
    public unsafe void ShiftSelect()
    {
      Module.glq(Ctx());
    }

    /*********************************************************
     * 
     * UpdateCurrentViewer
     *
     *********************************************************/
    public unsafe void UpdateCurrentViewer()
    {
      Module.jbi(*Ctx());
    }

    /*********************************************************
     * 
     * Bounds Of Selected Shape
     *
     *********************************************************/
    public unsafe bool BoundsOfSelectedShape(K3DP* min, K3DP* max)
    {
      // Returns Module.jbj's bool and passes min and max straight through.
      return Module.jbj(Ctx(), min, max);
    }

    /*********************************************************
     * 
     * Bounds Of Shape
     *
     *********************************************************/
    public unsafe void BoundsOfShape(KOCGroup* grp, K3DP* min, K3DP* max)
    {
      // The group and shape overloads both call Module.jbk with the same argument order.
      Module.jbk(Ctx(), grp, min, max);
    }

    public unsafe void BoundsOfShape(KOCAISShape* shape, K3DP* min, K3DP* max)
    {
      Module.jbk(Ctx(), shape, min, max);
    }

    public unsafe void SetModeGeoShp(KOCAISShape* shape)
    {
      Module.jbl(Ctx(), shape);
    }

    public unsafe void SetModeEvaShp(KOCAISShape* shape)
    {
      Module.jbm(Ctx(), shape);
    }
    /*********************************************************
     * 
     * SetModeSec
     *
     *********************************************************/
    public unsafe void SetModeSec(KOCAISShape* shape)
    {
      Module.jbn(Ctx(), shape);
    }

    /*********************************************************
     * 
     * SetTrsfSec
     *
     *********************************************************/
    public unsafe void SetTrsfSec(KOCAISShape* shape, K3DP* P)
    {
      // Passes the point P unchanged to Module.jbo along with the shape.
      Module.jbo(Ctx(), shape, P);
    }

    public unsafe void SetRotSec(KOCAISShape* shape, K3DP* P, K3DP* PA)
    {
      // Both SetRotSec overloads reach Module.jbp, one with a second point PA and the other with
      // delta and n.
      Module.jbp(Ctx(), shape, P, PA);
    }
    public unsafe void SetRotSec(KOCAISShape* shape, K3DP* P, double delta, int n)
    {
      Module.jbp(Ctx(), shape, P, delta, n);
    }
    /*********************************************************
     * 
     * GenSecLines
     *
     *********************************************************/
    public unsafe KShapePtrAry* GenSecLines(KOCAISShape* shape, KOCGroup* mnShp)
    {
      // Returns the array pointer from Module.jbq as is; this class keeps no reference to it.
      KShapePtrAry* ret = Module.jbq(Ctx(), shape, mnShp);
      return ret;
    }
    /*********************************************************
     * 
     * GenPntOnSurf
     *
     *********************************************************/
    public unsafe bool GenPntOnSurf(K3DP* P, KD3* D, K3DP* Pnt, KD3* Dir, KOCGroup* mnShp)
    {
      // The bool result comes straight from Module.jbr, and all five pointers are passed
      // unchanged.
      return Module.jbr(Ctx(), P, D, Pnt, Dir, mnShp);
    }
    /*********************************************************
     * 
     * GetSelectedWire
     *
     *********************************************************/
    public unsafe bool GetSelectedWire(KOCTDSShape* wire)
    {
      // GetSelectedWire, GetSelectedEdge, GetSelectedQdsPnts and GetSelectedVertex each return
      // their Module call's bool unchanged.
      return Module.jbs(Ctx(), wire);
    }

    public unsafe bool GetSelectedEdge(K3DP* P1, K3DP* P2)
    {
      return Module.jbt(Ctx(), P1, P2);
    }
    public unsafe bool GetSelectedQdsPnts(KIVec* vIdx)
    {
      return Module.jbu(Ctx(), vIdx);
    }
    public unsafe bool GetSelectedVertex(K3DP* P1)
    {
      return Module.jbv(Ctx(), P1);
    }
    /*********************************************************
     * 
     * GetNrmOfFace
     *
     *********************************************************/
    public unsafe bool GetNrmOfFace(KD3* D, KOCGroup* mnShp)
    {
      return Module.jbw(Ctx(), D, mnShp);
    }
    /*********************************************************
     * 
     * Activate Standard mode
     *
     *********************************************************/
    public unsafe void ActivateStandardMode(int type)
    {
      // ActivateStandardMode and DeactivateStandardMode take the dereferenced context, while
      // Activate and Load pass the context pointer.
      Module.jbx(*Ctx(), type);
    }
    /*********************************************************
     * 
     * Activate
     *
     *********************************************************/
    public unsafe void Activate(KOCAISObj* obj, int type)
    {
      // The object and shape overloads both call Module.glr with type unchanged.
      Module.glr(Ctx(), obj, type);
    }

    public unsafe void Activate(KOCAISShape* shape, int type)
    {
      Module.glr(Ctx(), shape, type);
    }

    /*********************************************************
     * 
     * Load
     *
     *********************************************************/
    public unsafe void Load(KOCAISObj* obj, int type, bool decomp)
    {
      // Passes type and decomp through to Module.glm; the shape overload calls the same function.
      Module.glm(Ctx(), obj, type, decomp);
    }

    public unsafe void Load(KOCAISShape* shape, int type, bool decomp)
    {
      Module.glm(Ctx(), shape, type, decomp);
    }

    /*********************************************************
     * 
     * Deactivate Standard mode
     *
     *********************************************************/
    public unsafe void DeactivateStandardMode(int type)
    {
      Module.jca(*Ctx(), type);
    }
    /*********************************************************
     * 
     * GetProjPointOnView
     *
     *********************************************************/
    public unsafe void GetProjPointOnView(K3DP* Pnt, K3DP* PPnt, KD3* PDir)
    {
      // Passes Pnt, PPnt and PDir unchanged to Module.jcb; nothing is returned.
      Module.jcb(Ctx(), Pnt, PPnt, PDir);
    }

    /*********************************************************
     * 
     * EnableDrawHiddenLine
     *
     *********************************************************/
    public unsafe void EnableDrawHiddenLine(bool draw)
    {
      // If draw is true, Module.jcd is called; otherwise Module.jcc is called. Both take the
      // dereferenced context.
      if(draw) Module.jcd(*Ctx());
      else Module.jcc(*Ctx());
    }

    /*********************************************************
     * 
     * SetDisplayPriority
     *
     *********************************************************/
    public unsafe void SetDisplayPriority(KOCAISShape* shp, int prio)
    {
      // Both SetDisplayPriority overloads pass prio unchanged to Module.gln.
      Module.gln(Ctx(), shp, prio);
    }
    public unsafe void SetDisplayPriority(KOCAISObj* obj, int prio)
    {
      Module.gln(Ctx(), obj, prio);

    }

    /// <summary>
    /// Protected method that wraps the group pointer returned by Module.jch in a GShapeGroup, or
    /// yields null when that pointer is null; status is passed to Module.jch unchanged.
    /// </summary>
    protected unsafe GShapeGroup GetSelectedShapes(int* status)
    {
      GShapeGroup ret = CreateGroupedShape(Module.jch(Ctx(), status));

      return ret;
    }
    private unsafe GShapeGroup CreateGroupedShape(KOCGroup* grp)
    {
      GShapeGroup ret;
      // A null group gives a null result rather than a wrapper around a null pointer.
      if (grp != null)
        ret = new GShapeGroup(grp);
      else
        ret = null;

      return ret;
    }
  }
}
