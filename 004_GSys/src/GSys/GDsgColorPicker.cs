/*
 * Binds a colour picker to a text field that holds the colour's name. LoadBoundData copies the
 * trimmed field into ColorName, and SaveBoundData writes ColorName back while the control is
 * enabled. The dialog page is asked to update when focus leaves, and also on every colour change
 * when UpdImm is set.
 */
using System;
using System.Windows.Forms;

namespace GSys
{
public class GDsgColorPicker : BindableColorPickerBase
{
    private bool _ClickBinding;

    public GDsgColorPicker(GXmlElement xml)
      : base()
    {
      // Disposes the whole control if reading the initial XML state throws.
      bool fail = true; try {
      ExecStateFromXmlDoc( xml );
      fail = false; } finally { if( fail ) Dispose( true ); }
    }

    public GDsgColorPicker()
      : base() { }

    /// <summary>
    /// All outputs are reset first. *ok becomes true only when the control is bound and a value
    /// loads, and that value replaces Text after it is cut to the length TrimCharLen reports.
    /// </summary>
    public override unsafe String GetValue(
        bool* ok, bool* b, double* v, int* i)
    {
        *ok = false;
        *b = false;
        *v = 0.0;
        *i = 0;

        String s = Text;

        GSysString stru;
        if( Bound )
        {
          stru = LoadString();
          *ok = stru != null;

          if( *ok )
          {
        uint j = stru.TrimCharLen( ' ' );
            stru.NewLen( j );
            s = stru.Value;
          }
        }

        return s;
    }

    /// <summary>
    /// v and t are ignored. A null string, or an unbound control, returns true without saving.
    /// </summary>
    public override bool SetValue(double v, String s, String t)
    {
      bool ok = true;

      if( Bound && (s != null) )
      {
        ok = SaveString( s );
        MustUpdate();
      }

      return ok;
    }

    public override void UseBindInfo(GXmlElement bixml)
    {
      if( bixml != null )
      {
        // UpdImm defaults to true when the attribute is absent. A null element leaves it
        // unchanged.
        UpdImm = bixml.GetBoolAttr( "UpdImm", true );
      }

      LoadBoundData();
    }

    /// <summary>
    /// Mirror of SaveBoundData: the bound field names the colour.
    /// </summary>
    public override void LoadBoundData()
    {
      GSysString s = LoadString();
      if( s != null )
      {
        s.NewLen( s.TrimCharLen( ' ' ) );
        ColorName = s.Value;
      }
    }

    public override bool SaveBoundData()
    {
      bool ok = true;

      if( Enabled )
      {
        String s = ColorName;
        ok = SaveString( s );
      }

      return ok;
    }

    protected override void ExecStateFromXmlDoc( GXmlElement inxml )
    {
      base.ExecStateFromXmlDoc( inxml );

      // Only when the XML set no action is one derived from the non-empty design name.
      if( ActionId == ActionId.AcIdNoAction )
      {
        GSysString str = DsgName;

        if( (str != null) && (str.Value.Length > 0) )
          ActionId = GSysMenuItem.Action( str );
      }

      // Design data is read after the base state, while ExecStateToXmlDoc writes it before the
      // base state.
      DsgData.StateFromXmlDoc( inxml );
    }

    protected override void ExecStateToXmlDoc( GXmlElement inxml, NumberFormat fmt )
    {
      DsgData.StateToXmlDoc( inxml, fmt );

      base.ExecStateToXmlDoc( inxml, fmt );
    }

    /// <summary>
    /// Selects this control and makes its page the focus page before the base Enter handling runs.
    /// </summary>
    protected override void OnEnter(EventArgs ea)
    {
      SelectThisControl();
      base.OnEnter( ea );
    }

    protected override void OnColorChanged(EventArgs ea)
    {
      if( UpdImm )
        MustUpdate();

      base.OnColorChanged( ea );
    }

    protected override void OnLeave(EventArgs ea)
    {
      MustUpdate();
      base.OnLeave( ea );
    }
}
// GDsgColorPicker

}
// GSys
