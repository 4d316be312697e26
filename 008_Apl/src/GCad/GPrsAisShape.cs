/*
 * Holds one native AIS shape pointer of one of two kinds, a construction shape or a textured
 * shape, and records which kind in _eleType. Each constructor sets at most one pointer together
 * with the matching kind. IsValid tests the pointer of the recorded kind, and Dispose releases the
 * native side.
 */
using GSys;
using OCAS;

namespace GCad
{     
  // visual object identifier type
  public partial class GPrsAisShape: GPrsObj
  {
    /// <summary>
    /// NoVisuEleType comes only from the parameterless constructor.
    /// </summary>
    public enum VisuEleTypeID { NoVisuEleType, GeoEleType, EvaEleType };

    //! destructor 
    void ReleaseManaged()
    {
      this.ReleaseNative();
    }

    //! check for being valid
    public unsafe bool IsValid()
    {
      bool result;
      // Every kind other than GeoEleType, including NoVisuEleType, takes the EShape branch. A
      // default-built object therefore reports false because EShape is null.
      if (_eleType == VisuEleTypeID.GeoEleType) {
        result = (Shape != null && !OcasNative.IsNull((KOCAISShape*)Shape));
      }
      else {
        result = (EShape != null && !OcasNative.IsNull((KOCAISShape*)EShape));
      }
      return result;
    }

    // methods for AIS_ConstructionShape   */
    public virtual unsafe KOCAISConstructShape* Shape
    {
      get
      {
        return _myGeoShape;
      }
    }

    // methods for AIS_TexturedShape       */
    public virtual unsafe KOCAISTexturedShape* EShape
    {
      get
      {
        return _myEvaShape;
      }
    }

    /// <summary>
    /// If an assignment throws before flag is set, the base is disposed and the exception
    /// propagates.
    /// </summary>
    public unsafe GPrsAisShape(KOCAISTexturedShape* shp)
    {
      bool flag = false;
      try {
        _eleType = VisuEleTypeID.EvaEleType;
        _myEvaShape = shp;
        _myGeoShape = null;
        flag = true;
      }
      finally {
        if (!flag) {
          base.Dispose(true);
        }
      }
    }


    public unsafe GPrsAisShape(KOCAISConstructShape* shp)
    {
      bool flag = false;
      try {
        _eleType = VisuEleTypeID.GeoEleType;
        _myGeoShape = shp;
        _myEvaShape = null;
        flag = true;
      }
      finally {
        if (!flag) {
          base.Dispose(true);
        }
      }
    }

    /// <summary>
    /// Leaves both pointers null, so IsValid always returns false for this object.
    /// </summary>
    public unsafe GPrsAisShape()
    {
      bool flag = false;
      try {
        _eleType = VisuEleTypeID.NoVisuEleType;
        _myGeoShape = null;
        _myEvaShape = null;
        flag = true;
      }
      finally {
        if (!flag) {
          base.Dispose(true);
        }
      }
    }

    /// <summary>
    /// A disposing call goes through ReleaseManaged, which itself calls ReleaseNative. base.Dispose
    /// runs in finally on both paths.
    /// </summary>
    protected override void Dispose(
    	bool disposing)
    {
        if (disposing)
        {
            try
            {
                this.ReleaseManaged();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        else
        {
            try
            {
                this.ReleaseNative();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }

    public unsafe KOCAISConstructShape* _myGeoShape;

    public unsafe KOCAISTexturedShape* _myEvaShape;

    // identifier of geo or eva visualization type              */
    public VisuEleTypeID _eleType;
  }
}
