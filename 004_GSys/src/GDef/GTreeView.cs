/*
 * A tree view that shows a tree of data nodes and builds GTreeNode items for it lazily. InitRoot
 * stores the root and a show-top flag. With the flag set, the root itself becomes the single top
 * item; otherwise the root's children become the top items. VerifyNodes clears and rebuilds the
 * top items from the stored root and asks each one to verify its subtree. OnBeforeExpand loads a
 * node's next level just before the node opens. Public entry points use Invoke to run their Exec
 * counterparts on the control's thread when called from another thread.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.ComponentModel;
using GSys ;

namespace GDef
{
	public class GTreeView : GSysTreeView
	{
    public GTreeView (GXmlElement xml)
    {
      try
      {
        if (xml != null)
          ExecStateFromXmlDoc (xml) ;
      }
      catch
      {
        base.Dispose (true) ;
        throw ;
      }
    }

    /// <summary>
    /// The index is 1-based: NodeAt(1) is Nodes[0], and 0 becomes index -1, which Nodes rejects. An
    /// item that is not a GTreeNode yields null.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("NodeAt")]
    public GTreeNode this[uint n] { get { return this.Nodes [(int)n-1] as GTreeNode ; } }


    public GTreeNode SelectedTreeNode ()
    {
      return this.FirstMarkedNode () as GTreeNode ;
    }

					
		public void StateFromXmlString (GSysString xmlstr)
		{
      if ((xmlstr != null) && (xmlstr.Value.Length > 0))
      {
        if (this.InvokeRequired)
        {
          object [] args = new object [1] ;
          args [0] = xmlstr ;

          this.Invoke(new SimpleGSysStringDlg(this.ExecStateFromXmlString), args);
        }
			  else
	    		ExecStateFromXmlString (xmlstr) ;
      }
		}

    public void CallSetStateByXml (GXmlElement xml)
		{
			if (this.InvokeRequired)
			{
				object [] args = new object [1] ;
				args [0] = xml ;	

				this.Invoke(new SimpleGXmlEDlg(this.ExecStateFromXmlDoc), args) ;
			}
			else
				ExecStateFromXmlDoc (xml) ;
		}


    /// <summary>
    /// showtop is typed as ValueType so that the bool can travel boxed in the object array passed
    /// to Invoke; ExecInitRoot unboxes it.
    /// </summary>
    protected delegate void InitRootDlg (GSysTreeDataNode root, ValueType showtop) ;

    public void InitRoot (GSysTreeDataNode root, bool showtop)
    {
      if (this.InvokeRequired)
			{
				object [] args = new object [2] ;
				args [0] = root ;	
        args [1] = showtop ;

				this.Invoke(new InitRootDlg(this.ExecInitRoot), args) ;
			}
			else
        this.ExecInitRoot (root, showtop) ;
    }

    protected void ExecInitRoot (GSysTreeDataNode root, ValueType showtop)
    {
      // VerifyNodes reads these two fields to rebuild the tree, so InitRoot must run first;
      // otherwise the rebuild leaves the view empty.
      _TreeRootData = root ;
      _ShowTop      = (bool) showtop ;

      if (_ShowTop)
        this.AddNewTreeNode (root).ExpandNextLevel () ;
      else
        ExpandTop () ;

      this.SortAllData () ;
    }


    public override void VerifyNodes ()
    {
      if (this.InvokeRequired)
      {
        Delegate danarth = new MethodInvoker (this.ExecVerifyNodes) ;

        this.Invoke (danarth) ;
      }
      else
        ExecVerifyNodes () ;
    }


    protected void ExecVerifyNodes ()
    {
 			// Without a top item, ExpandTop first loads the root's children through ExpandData,
 			// and only then is the list cleared and rebuilt.
 			if (!_ShowTop)
        ExpandTop	() ;

      // BeginUpdate and EndUpdate bracket the clear and rebuild, so the view does not repaint for
      // each added node.
      this.BeginUpdate () ;
      this.Nodes.Clear () ;

      ISysTreeDataNode rtd = _TreeRootData ;

      if (rtd != null)
      {
        if (_ShowTop)
          this.EnterTreeNode (rtd) ;
        else
        {
          uint ldnt = rtd.DataCount ;

          for (uint i = 1 ; i <= ldnt ; i++)
            this.EnterTreeNode (rtd[i]) ;
        }
      }

      // The count is taken after EnterTreeNode has added the items, and i runs 1..count to match
      // the 1-based indexer.
      uint lcnt = (uint) Nodes.Count ;

      for (uint i = 1 ; i <= lcnt ; i++)
        this [i].VerifyAllNodes () ;

      this.EndUpdate () ;
    }


    public override GSysTreeNode AddNewTreeNode (ISysTreeDataNode tn)
    {
      GTreeNode loX = new GTreeNode (tn) ;
      
      this.Nodes.Add (loX) ;

      return loX ;
    }

    protected override void OnBeforeExpand (TreeViewCancelEventArgs ea)
    {
      (ea.Node as GTreeNode).ExpandNextLevel () ;

		  // The next level is loaded before the base raises BeforeExpand, so handlers already see
		  // the children.
		  base.OnBeforeExpand (ea);
    }


    protected void ExecStateFromXmlString (GSysString xmlstr)
		{
      GXmlElement xml ;

      if (xmlstr == null || xmlstr.Value.Length == 0)
        xml = null ;
      else
        xml = GXmlElement.TopFromString (xmlstr.Value) ;

      if (xml != null)
        StateFromXmlDoc (xml) ;
		}


    /// <summary>
    /// For each child of the root that has no tree node yet, ExpandTop adds a top item and prepares
    /// that item's next level. Null children are skipped. For example, a root with 3 children, one
    /// of which already has its node, yields 2 new items.
    /// </summary>
    private void ExpandTop ()
    {
      ISysTreeDataNode rtd = _TreeRootData ;

      if (rtd != null)
      {
        rtd.ExpandData () ;

        uint lcnt = rtd.DataCount ;
        ISysTreeDataNode dnd ;

        for (uint k = 1 ; k <= lcnt ; k++)
        {
          dnd = rtd [k] ;

          if (dnd != null && !dnd.TreeNodeOk)
            AddNewTreeNode (dnd).PrepareNextLevel () ;
        }
      }
    }

  } // end of GTreeView

} // end of namespace GDef
