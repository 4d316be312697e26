/*
 * A tagged data point carrying one float value; copying or Set takes the value from another
 * Deviation and falls back to 0 when the source is null or of another type.
 */
namespace Drareno.PlotControls.Data
{
  public class Deviation : PointBase
  {
    #region Private Members
    float _val;
    #endregion

    #region Constructors / Destructor
    public Deviation(int tag, float val) : base(tag)
    {
      _val = val;
    }
    
    public Deviation(Deviation dev) : base(dev.Tag)
    {
      SetDev(dev);
    }
    #endregion

    #region Members
    public float Value
    {
      get
      {
        return _val;
      }
      
      set
      {
        _val = value;
      }
    }
    #endregion

    #region Methods
    public override void Set(object obj)
    {
      base.Set(obj);
      SetDev(obj as Deviation);
    }
    
    private void SetDev(Deviation dev)
    {
      if(null != dev)
        _val = dev.Value;
      else
        _val = 0;
    }
    
    public override string ToString()
    {
      string val = Utils.Format(_val, 3);
      // Selected values are shown between asterisks, others in square brackets.
      return (Selected) ? '*' + val + '*' : '[' + val + ']';
    }
    #endregion
  }
}
