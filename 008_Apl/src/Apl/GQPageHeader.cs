/*
 * A header strip docked at the top of a GQButtonSelectPage, holding one small button per node
 * along the current path. The parent page pushes or pops buttons through ChangeDisplayNode.
 * Clicking a button trims the strip back to that button, or empties it if the button is the first.
 * The page is then told to show that node and its parent buttons. Clicking the bare strip empties
 * it and returns the page to its top view. Buttons find the header via
 * GSysSimpleButton.LookupButtonContainer and report to it through IButtonContainer.
 */
using System;
using System.Drawing ;
using System.Windows.Forms ;
using GSys ;

namespace Apl
{
  /*************************************************************************
  *                                                                       *
  *   class GQButtonSelectPageHeader.                                     *
  *                                                                       *
  *************************************************************************/
  public class GQButtonSelectPageHeader : Control, IButtonContainer
  {
    GQButtonSelectPage	_ParentPage ;


    public GQButtonSelectPageHeader (GQButtonSelectPage p)
    {
      try
      {
	_ParentPage = p ;
	InitInst() ;
      }
      catch ( Exception )
      {
	Dispose(true) ;
	throw ;
      }
    }

/**************
**
**    ChangeDisplayNode ()
**
**************/
    public void ChangeDisplayNode (GQButtonSelectNode n,int pushpop)
    {
      // A pushpop of -1 pops the last button, 1 pushes a button for n, and any other value leaves
      // the strip unchanged.
      if ( pushpop == -1 )
      {
	uint		j = (uint)Controls.Count ;

	if ( j > 0 )
	{
	  // Popping an already empty strip does nothing.
	  Controls.RemoveAt((int)j - 1) ;
	}
      }
      else if ( pushpop == 1 )
      {
	// With the header height of 32, buttons are 28 high; with their Top of 2 this leaves 2 pixels
	// above and below.
	int 			bh = Height - 4 ;
	GQPageHeaderButton	hb = new GQPageHeaderButton(n,30,bh) ;

	// Buttons are 30 wide and placed by count, so the third button pushed sits at Left 60.
	hb.Left = Controls.Count * hb.Width ;
	Controls.Add(hb) ;
      }
    }
/**************
**
**    ChildButtonClicked ()
**
**************/
    public virtual void ChildButtonClicked (IActionId but)
    {
      GQPageHeaderButton	cib = but as GQPageHeaderButton ;

      if ( cib != null )
      {
	int	i = Controls.IndexOf(cib) ;
	// Clicking the first button removes every button, including itself.
	if ( i == 0 )
	{
          Controls.Clear() ;
	}
	else
	{
	  // Removes buttons after the clicked one, from the end. With 4 buttons and the second clicked
	  // (i = 1), indices 3 and 2 go and two remain.
	  int		k = Controls.Count - 1 ;
	  if ( k > i )
	  {
	    do
	    {
	      Controls.RemoveAt(k) ;
	      --k ;
	    }
	    while ( k > i ) ;
	  }
	}
	_ParentPage.ChangeDisplayNode(cib.Node,0) ;
	_ParentPage.DisplayParentButtons() ;
      }
    }
/**************
**
**    ChildButtonDoubleClicked ()
**
**************/
    public virtual void ChildButtonDoubleClicked (IActionId but)
    {}
/**************
**
**    OnClick ()
**
**************/
    protected override void OnClick (EventArgs e)
    {
      // This runs only for clicks on the strip outside any button; it drops every button and shows
      // the parent page's top view.
      Controls.Clear() ;
      _ParentPage.DisplayTop() ;
    }
/**************
**
**    InitInst ()
**
**************/
    void InitInst ()
    {
      Height = 32 ;
      Dock   = DockStyle.Top ;
    }
  }

/**************
**
**    class GQPageHeaderButton ()
**
**************/
  public class GQPageHeaderButton : Button , IActionId
  {
    GQButtonSelectNode	_Node ;

    public GQPageHeaderButton (GQButtonSelectNode n, int bw,int bh)
    {
      try
      {
	InitInst(n,bw,bh) ;
      }
      catch ( Exception )
      {
	Dispose(true) ;
	throw ;
      }
    }
    public virtual ActionId ActionId
    {
      // Always AcIdNoAction, and assigned values are discarded.
      get { return ActionId.AcIdNoAction ; }
      set {}
    }
    public GQButtonSelectNode Node
    {
      get { return _Node ; }
      set { _Node = value ; }
    }
/**************
**
**    OnClick ()
**
**************/
    protected override void OnClick (EventArgs e)
    {
      // The click is ignored when no container is found from Parent.
      IButtonContainer	ic = GSysSimpleButton.LookupButtonContainer(Parent) ;

      if ( ic != null )
      {
	ic.ChildButtonClicked(this) ;
      }
    }
    private void InitInst (GQButtonSelectNode n,int bw,int bh) 
    {
      Node = n ;
      Top  = 2 ;
      Width = bw ;
      Height = bh ;
      // The node's Button is cast with as; if it is not a Button, reading Image fails.
      Image img = (n.Button as Button).Image ;
      if ( img != null )
      {
	// The image is scaled 2 pixels smaller than the button each way, so a 30 by 28 button gets a
	// 28 by 26 image.
	int		w = Width - 2, h = Height - 2 ;
	Image bm = GBasePictureBox.ScaleImageToWH(img, w, h) ;
	Image = bm ;
      }
    }
  }
}
