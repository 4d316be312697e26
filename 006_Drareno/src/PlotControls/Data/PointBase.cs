/*
 * A data point identified by an integer tag, with a selection flag; two points are equal, and hash
 * alike, exactly when their tags match.
 */
namespace Drareno.PlotControls.Data
{
  public class PointBase
  {
    #region Private Members
    private int _tag;
    private bool _sel;
    private bool _selChanged;
    #endregion
    
    #region Constructors / Destructor
    public PointBase(int tag)
    {
      _tag = tag;
      _sel = false;
      _selChanged = false;
    }
    #endregion
    
    #region Members
    public int Tag
    {
      get
      {
        return _tag;
      }
    }
    
    public bool Selected
    {
      get
      {
        return _sel;
      }
      set
      {
        // Records only whether this latest assignment changed the value: false to true sets it,
        // and a second true clears it again.
        _selChanged = (_sel != value);
        _sel = value;
      }
    }
    
    public bool SelectedChanged
    {
      get
      {
        // Reading clears the flag, so each change is reported once.
        bool result = _selChanged;
        _selChanged = false;
        return result;
      }
    }
    #endregion
    
    #region Methods
    public virtual void Set(object obj)
    {
      PointBase point = obj as PointBase;
      if(null != point)
        Selected = point.Selected;
      else
        Selected = false;
    }
    
    public override bool Equals(object obj)
    {
      PointBase point = obj as PointBase;
      return null != point && _tag == point.Tag;
    }
      
    public override int GetHashCode()
    {
      return _tag;
    }
    #endregion
  }
}
