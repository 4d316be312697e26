/*
 * A list-view control built from an XML element by its base constructor, which may throw. Its
 * static constructor runs InitStatic once before first use, and AddItem appends toolbox items to
 * Items.
 */
using System.Windows.Forms;

namespace GSys
  {
  public partial class GSysToolBox : GSysListView
    {
    enum IdKwd
      {
      IdColumnHeader = 1,
      IdLast
      }

    static GIdxString _kwds;
    IdKwd MakeGetXmlNameId;

    static GSysToolBox () { InitStatic (); }

    //-------------------------

    public GSysToolBox (GXmlElement xmle) //throws
      : base (xmle) {

      }
    //===========================



    //======================
    //methods
    public void AddItem (GSysToolBoxItem itm) {
      Items.Add (itm);
      }
    }//GSysToolBox
  }//GSys
