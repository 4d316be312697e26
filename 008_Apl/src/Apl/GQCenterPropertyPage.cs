/*
 * Two property pages, one for centre and one for scan, built the same way. Each can be constructed
 * with or without an XML string for GQPropertyPage. Each has an empty InitInst and a Dispose that
 * only forwards to the base. Each has a double-click handler that reads the clicked button's
 * ActionId and does nothing more.
 */
using System.Windows.Forms ;
using Microsoft.VisualC ;
using GSys ;

namespace Apl
{
  /*************************************************************************
  *                                                                       *
  *   class GQCenterPropertyPage : GQPropertyPage.                        *
  *                                                                       *
  *************************************************************************/
  public class GQCenterPropertyPage : GQPropertyPage
  {
    public GQCenterPropertyPage (string xmls) : base(xmls)
    {}
    public GQCenterPropertyPage ()
    {}
    void InitInst ()
    {}
    protected override void Dispose (bool a)
    {
      // On explicit disposal the base runs inside finally, so it still runs even if cleanup placed
      // in the try block throws.
      if (a)
      {
	try
	{
	}
	finally
	{
	  base.Dispose(true) ;
	}
      }
      else
      {
	// On the finalizer path only the base class disposes, and no managed objects are touched.
	base.Dispose(false);
      }
    }
/**************
**
**    void ChildButtonDoubleClicked (IActionId but)
**
**************/
    public override void ChildButtonDoubleClicked (IActionId but)
    {
      ActionId	cid = but.ActionId ;
    }
  }
/*************************************************************************
*                                                                       *
*   class GQScanPropertyPage : GQPropertyPage.                          *
*                                                                       *
*************************************************************************/
  public class GQScanPropertyPage : GQPropertyPage
  {
    public GQScanPropertyPage (string xmls) : base(xmls)
    {}
    public GQScanPropertyPage ()
    {}
    void InitInst ()
    {}
    protected override void Dispose (bool a)
    {
      // Same disposal pattern as the centre page: the base always runs, from finally when
      // disposing explicitly.
      if (a)
      {
	try
	{
	}
	finally
	{
	  base.Dispose(true) ;
	}
      }
      else
      {
	base.Dispose(false);
      }
    }
/**************
**
**    void ChildButtonDoubleClicked (IActionId but)
**
**************/
    public override void ChildButtonDoubleClicked (IActionId but)
    {
      ActionId	cid = but.ActionId ;
    }
  }
}
