/*
 * Abstract numeric up-down whose constructor widens the range to the whole decimal span, with a
 * step of one and decimal places taken from the module default; its XML state exchange is handed
 * entirely to the shared GSysCtrl.
 */
using System;
using System.Windows.Forms;

namespace GSys
{
  public abstract partial class GBaseNumUpDownBox : ActionNumUpDownBase
  {
    /// <summary>
    /// Holds the IdProp names in declaration order, so each name's index equals its enum value, 0
    /// to 3.
    /// </summary>
    static GXmlEnumProps _Props;
    enum IdProp
    {
      PIdMinimum,         //0
      PIdMaximum,         //1
      PIdIncrement,       //2
      PIdDecimalPlaces,   //3
    };

    static GBaseNumUpDownBox()
    {
      InitStatic();
    }

    public GBaseNumUpDownBox()
    {
      bool ok = false;
      try
      {
        InitInst();
        ok = true;
      }
      finally
      {
        if (!ok) Dispose(true);
      }
    }

    public void MakeShowBox() { }
    public void MakeEditBox() { }

    #region State Exchange with XmlDoc
    /// <summary>
    /// Mirror of ExecStateToXmlDoc: the shared control state is read.
    /// </summary>
    protected override void ExecStateFromXmlDoc(GXmlElement inxml)
    {
        GSysCtrl.StateFromXmlDoc(inxml);
    }
    protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    {
      GSysCtrl.StateToXmlDoc(inxml, fmt);
    }
    #endregion

    #region private members
    unsafe void InitInst()
    {
      // Minimum is set before Maximum. With the full decimal range, later clamping to Minimum and
      // Maximum changes no value unless narrower limits are set.
      Minimum = decimal.MinValue;
      Maximum = decimal.MaxValue;
      Increment = decimal.One;
      Module1.GblUnits();
      DecimalPlaces = (int)Module1.DefaultDecimalPlaces;
    }
    #endregion

    #region class initialization
    static void InitStatic()
    {
      _Props = new GXmlEnumProps();
      _Props.Props = Enum.GetNames(typeof(IdProp));
    }
    #endregion
  }
}
