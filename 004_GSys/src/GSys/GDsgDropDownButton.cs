/*
 * Makes a drop-down button act as a bound action button with no value of its own to show. With
 * ClickBinding on, a click stores the OnClicked node's text in the bound field. A J, O, Y or N key
 * press stores "Y" or "N". Each click also passes a button action to the dialog page, and each
 * matched key press passes an execute action.
 */
using System;
using System.Windows.Forms;

namespace GSys
{
public class GDsgDropDownButton : BindableDropDownButtonBase
{
    private bool _ClickBinding;

    public GDsgDropDownButton(GXmlElement xml)
      : base()
    {
      // Disposes the button if applying the initial XML state throws.
      ;bool fail = true; try{
      ExecStateFromXmlDoc( xml );
      fail = false; } finally { if( fail ) Dispose( true ); }
    }

    public GDsgDropDownButton()
      : base() { }

    protected override void ExecStateFromXmlDoc( GXmlElement inxml )
    {
      base.ExecStateFromXmlDoc( inxml );

      // Falls back to the action named by the non-empty design name only when the XML gave none.
      if( ActionId == ActionId.AcIdNoAction )
      {
        GSysString str = DsgName;

        if( (str != null) && (str.Value.Length > 0) )
          ActionId = GSysMenuItem.Action( str );
      }

      DsgData.StateFromXmlDoc( inxml );
    }

    protected override void ExecStateToXmlDoc( GXmlElement inxml, NumberFormat fmt )
    {
      DsgData.StateToXmlDoc( inxml, fmt );

      base.ExecStateToXmlDoc( inxml, fmt );
    }

    public override void UseBindInfo(GXmlElement bixml)
    {
      if( bixml != null )
      {
        // ClickBinding defaults to false, so clicks and keys write nothing unless the bind info
        // enables it.
        _ClickBinding = bixml.GetBoolAttr( "ClickBinding", false );
        UpdImm = bixml.GetBoolAttr( "UpdImm", true );
      }

      LoadBoundData();
    }

    /// <summary>
    /// Has no value of its own to show; clicks and keys write the bound field directly.
    /// </summary>
    public override void LoadBoundData()
    {
    }

    public override bool SaveBoundData()
    {
      return true;
    }


    /// <summary>
    /// The bound write and MustUpdate come first. Then the page handles the button action, and
    /// base.OnClick then notifies any button container.
    /// </summary>
    protected override void OnClick(EventArgs ea)
    {
      if( Enabled && _ClickBinding )
      {
        GXmlElement clickedbinif = FindInBindInfo( "OnClicked" );

        if( clickedbinif != null )
        {
          SaveString( clickedbinif.InText );
          MustUpdate();
        }
      }

      GMenuItemActionInfo event_info = new
    GMenuItemActionInfo(
    MenuItemActionBy.ByOnButtonClick );

      event_info.ActionId = ActionId;

      DialogPage.HandleButtonAction( BindInfo,
          event_info );

      base.OnClick( ea );
    }

    protected override void OnLeave(EventArgs ea)
    {
      MustUpdate();
      base.OnLeave( ea );
    }

    protected override void OnMouseDown(MouseEventArgs ea)
    {
      // Makes this button's page the focus page when it has one.
      if (DialogPage != null)
        DialogPage.AssertIsFocusPage( true );
      base.OnMouseDown(ea);
    }

    protected override void OnKeyPress(KeyPressEventArgs ea)
    {
      String str = null;

      // Events that are already handled are skipped. Handled is set early and cleared by the
      // default case, so unmatched keys pass on to the base unchanged.
      if( (!ea.Handled) && Enabled && _ClickBinding )
      {
        ea.Handled = true;

        switch( Char.ToUpper( ea.KeyChar ) )
        {
    // Example: 'j' is uppercased to 'J' and saves "Y". 'n' saves "N". 'x' saves nothing and stays
    // unhandled.
    case 'J': str = "Y"; break;
    case 'N': str = "N"; break;
    case 'O': str = "Y"; break;
    case 'Y': str = "Y"; break;
    default: ea.Handled = false; break;
        }

        if( ea.Handled )
        {
          SaveString( str );

          GMenuItemActionInfo event_info = new
        GMenuItemActionInfo(
        MenuItemActionBy.ByOnKeyPress );

          event_info.ActionId = ActionId.AcIdExecute;

          // Unlike a click, a key press passes no bind info and always asks for AcIdExecute.
          DialogPage.HandleXmlButtonAction( null, event_info );
        }
      }

      base.OnKeyPress( ea );
    }
}
// GDsgDropDownButton

}
// GSys
