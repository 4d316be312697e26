/*
 * Attribute page that loads one database object by name, shows its attribute list and saves it
 * back. Objects arrive from the tree selection event subscribed in AddDelegates, or from
 * UseObject, which marshals to the control's thread. Both paths save the current object before
 * loading the next. The Execute key and Ctrl+B save, clear the active object and call Resume,
 * while Ctrl+S only saves. LoadNewObject builds the object from its name, loads it, fills the host
 * tab page texts and list items, and refreshes the state display.
 */
using System.Windows.Forms;
using DBs;
using IppDME;
using Kabel.Admin;
using GSys;

namespace Q6
{
    public class GQViewAttrPage : GQAttrListView
    {
        /// <summary>
        /// Kept so RemoveDelegates can unsubscribe the delegate that AddDelegates subscribed.
        /// </summary>
        private GQDBsEvntDispatcher.__Delegate_AttnObjChanged _AttnObjChangedDlg;

        public GQViewAttrPage(GXmlElement xml): base( xml )
        {
             if (( xml) != null)
            {
                ExecStateFromXmlDoc( xml);
            }
        }

        /// <summary>
        /// Hides the base ActiveObj and is read-only; it gives null when the active object is not a
        /// GKQDBDscObj. Writes go through base.ActiveObj.
        /// </summary>
        public GKQDBDscObj ActiveObj
        {
            get
            {
                return  _QDscData as GKQDBDscObj;
            }
        }

        public void WaitForUserInput()
        {
            WaitForResume();
        }

        public override void BeforeDeletePage()
        {
            // Unsubscribes from the dispatcher before the base page teardown runs.
            RemoveDelegates();
             base.BeforeDeletePage();
        }

        public void OnAttnObjChanged( object  sender,  TreeViewSelectChangeEventArgs  ea)
        {
             GQDBsNameDataNode gqno;

             if (ActiveObjOk)
            {
                ActiveObj.Save();
            }
             // Uses the tag of path item 1. A tag that is not a GQDBsNameDataNode skips loading,
             // though the previous object has already been saved.
             gqno = ea._PathBuffer.get_ItemTag(1) as GQDBsNameDataNode;
             if (gqno != null)
            {
                 GKQName  gname = gqno.ToGKQName();

                LoadNewObject( gname);
            }
        }

        public void SaveObjectInDB()
        {
             if (ActiveObjOk)
            {
                ActiveObj.Save();
                // Refreshes the dirty and read-only display after saving.
                ShowJustLoaded();
            }
        }

        private void InitInst()
        {
        }

        public void AddDelegates()
        {
            _AttnObjChangedDlg = OnAttnObjChanged;
            Module.wrh().AttnObjChanged += _AttnObjChangedDlg; //添加要订阅引发的方法
        }

        private void RemoveDelegates()
        {
            // Skipped when AddDelegates never ran.
            if ((_AttnObjChangedDlg) != null)
            {
                Module.wrh().AttnObjChanged -= _AttnObjChangedDlg; 
            }
        }

        unsafe private void ExecUseObject( GKQName gname)
        {
             if (ActiveObjOk)
            {
                ActiveObj.Save();
            }
             // Resume is called only when the load fails; after a successful load it is not called
             // here.
             if (! LoadNewObject( gname) )
            {
                Resume();
            }
        }

        unsafe public void UseObject( KQName* name)
        {
             GKQName gname = new GKQName( name );
            
             // Off the control's thread, the call runs through Invoke, which waits for
             // ExecUseObject to finish. The name is wrapped in a GKQName first.
             if (InvokeRequired)
            {
                 object[]  args = new object[] { gname};

                Invoke( new SimpleNameDlg(ExecUseObject),  args);
            }
            else
            {
                ExecUseObject( gname);
            }
        }

        protected override void OnKeyDown( KeyEventArgs  ea)
        {
            // Only an Execute key not already handled is processed; base.OnKeyDown runs in every
            // case.
            if ( !ea.Handled && ea.KeyCode == Keys.Execute )
            {
                ea.Handled = true;
                SaveObjectInDB();
                base.ActiveObj = null;
                Resume();
            }
             base.OnKeyDown( ea);
        }

        unsafe protected override void OnKeyPress( KeyPressEventArgs  ea)
        {
            if (! ea.Handled)
            {
                 int       c = ea.KeyChar;

                // KeyChar 'B' - 64 is 66 - 64 = 2, the Ctrl+B character; 'S' - 64 is 83 - 64 = 19,
                // Ctrl+S.
                if (c == 'B' - 64)
                {
                    ea.Handled = true;
                    SaveObjectInDB();
                    base.ActiveObj = null;
                    Resume(); // Continue update
                }
                else if (c == 'S' - 64)
                {
                    ea.Handled = true;
                    SaveObjectInDB();
                }
                else
                {
                     // Any other character is left unhandled for base.OnKeyPress.
                     ea.Handled = false;
                }
            }
             base.OnKeyPress( ea);
        }

        unsafe protected bool LoadNewObject( GKQName  gname)
        {
             GKQDBDscObj  obj;
             bool         ok;

             obj = GKQDBDscObj.InitQDBObj( gname.Name() );
             // The && short-circuits, so Load is not called when InitQDBObj returns null, and the
             // page keeps its previous object.
             ok = ( obj != null ) && obj.Load();
             if( ok)
            {
                base.ActiveObj = obj; // ActiveObj ist das aktuell zuladende && anzuzeigende
                 GSysTabPage shp = HostTabPage;

                // P1Text receives DBsAndType and P10Text the name's string form.
                shp.P1Text = gname.DBsAndType;
                shp.P10Text = gname.ToString();
                 string xml = obj.GetAttrListXml();
                CreateListItems( xml);
                ShowJustLoaded();
            }
             return ok;
        }

        protected void ReLoadObjectFromDB()
        {
             if (ActiveObjOk)
            {
                 // Reloads by the current name, which replaces ActiveObj with a freshly loaded
                 // instance on success.
                 GKQName gname = ActiveObj.ToGKQName();

                LoadNewObject( gname);
            }
        }
    }
}
