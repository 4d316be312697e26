/*
 * Shows one level of a button tree as a grid of controls on a tool form. UpdateButtons reads the
 * grid size from an XML element, and CreateTreeNodes then builds a node for each button or
 * SVG-button child, nesting them as the XML nests. _DisplayNode marks the level on screen.
 * DisplayButtons lays out that level, DisplayButtons(n) descends into a node that has children,
 * and DisplayParentButtons climbs one level.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GSys;
using DBs;
using Apl;

namespace Apl
{
    public partial class GQActionTriggerBox : GSysBaseForm, IButtonContainer
    {
        /// <summary>
        /// Root of the tree that UpdateButtons builds; it stays fixed while _DisplayNode moves.
        /// </summary>
        GQButtonSelectNode _ButtonSelectRootNode;

        /// <summary>
        /// Level whose children are on screen. ButtonCount and UpdateLayout both read it, so
        /// UpdateButtons must run before either of them.
        /// </summary>
        GQButtonSelectNode _DisplayNode;

        /// <summary>
        /// Shared by every instance and filled once in the static constructor. GetXmlProp uses it
        /// to map an XML element to a property id.
        /// </summary>
        private static GXmlEnumProps _Props;
        /// <summary>
        /// Only PIdButton and PIdSVGButton have a case in CreateTreeNodes, so a PIdEvaSymbol
        /// element, or any element that matches nothing, adds no node.
        /// </summary>
        private enum IdProp {  PIdButton = 0, PIdSVGButton=1, PIdEvaSymbol=2}

        private int _ButtonListRows;
        private int _ButtonListColumns;
        private int _ButtonWidth;
        private int _ButtonHeight;
      

        #region static Ctor
        static GQActionTriggerBox()
        {
            InitStatic();
        }
        #endregion
       
        #region instance Ctor
        public GQActionTriggerBox() : base()
        {
            InitInst();
        }
        #endregion


       /// <summary>
       /// Counts only the children of the displayed level, not the whole tree.
       /// </summary>
       public virtual int ButtonCount
        {
            get
            {
                return _DisplayNode.CountChildren;
            }
        }

       public GQButtonSelectNode DisplayNode
       {
           get
           {
               return _DisplayNode;
           }

       }
       #region ShowBox
       public void ShowBox()
       {
           this.Visible = true;
       }
       #endregion

       #region HideBox
       public void HideBox()
       {
           this.Visible = false;
       }
       #endregion

       #region ChildButtonTriggered
       public virtual void ChildButtonClicked(IActionId but)
       {
           
           
       }
       #endregion

       #region ChildButtonDoubleClicked
       public virtual void ChildButtonDoubleClicked(IActionId but)
       {


       }
       #endregion

       #region protected
       #region UpdateLayout
        /// <summary>
        /// Rebuilds the form's controls for the displayed level, placing each button from its own
        /// row and column with a 2-pixel gap. Example: at 80 by 75, row 2 and column 3 give TopPos
        /// 77 and LeftPos 164. Clearing the controls first removes the buttons of the level shown
        /// before.
        /// </summary>
        protected void UpdateLayout()
         {
                this.Controls.Clear();

                GQButtonSelectNode child;
                int cc = _DisplayNode.CountChildren;
                IQButton but;

                for (int i = 1; i <= cc; i++)
                {
                  child = _DisplayNode[(uint)i];
                  but = child.Button;
                  int r = but.Row;
                  int c = but.Column;

                  //TopPos
                  child.Button.TopPos = (_ButtonHeight + 2) * (r-1);
                  //LeftPos
                  child.Button.LeftPos = (_ButtonWidth + 2) * (c-1);

                  this.Controls.Add(child.Button as Control);

                }
                
                this.Refresh();


         }
        #endregion
       #region CreateTreeNodes
        /// <summary>
        /// Works depth-first: each recognised child element becomes a node under parent and is then
        /// walked itself. The element is stored on parent before its children are read.
        /// </summary>
        protected void CreateTreeNodes(GQButtonSelectNode parent, GXmlElement xml)
          {
             parent.GXmlNode = xml;

             uint n,k =  GXmlElement.CountChildren(xml);
           
              for (n = 1; n <= k ; n++)
              {
              GXmlElement child = xml.get_XmlEleAt(n);
              
               
                  int propId = _Props.GetXmlProp(child);

                switch (propId)
                {
                    case (int)IdProp.PIdButton:
                    {
                    GQSimpleButton btn = new GQSimpleButton();
                    
                    btn.StateFromXmlDoc(child);
                    GQButtonSelectNode node = CreateNode(parent,child,btn);
                    CreateTreeNodes(node, child);

                   break;
                    }
                    case (int)IdProp.PIdSVGButton:
                    {
                    GQSimpleSVGButton btn = new GQSimpleSVGButton();
                    btn.StateFromXmlDoc(child);
                    GQButtonSelectNode node = CreateNode(parent, child, btn);
                    CreateTreeNodes(node, child);

                    break;
                     
                    }

                }

              }

              


         }
        #endregion

       #region UpdateButtons

       /// <summary>
       /// The size attributes are read before CreateTreeNodes because CreateNode sizes every button
       /// from _ButtonWidth and _ButtonHeight. Missing attributes fall back to 6, 5, 80 and 75.
       /// With null input the tree is an empty root, and the size fields keep their earlier values.
       /// </summary>
       protected void UpdateButtons(GXmlElement inxml)
        {
        
        GQButtonSelectNode root = new GQButtonSelectNode();


        if (inxml != null)
        {

            _ButtonListRows = inxml.GetI4Attr("Rows",6);
            _ButtonListColumns = inxml.GetI4Attr("Columns", 5);

            _ButtonWidth = inxml.GetI4Attr("Width", 80);
            _ButtonHeight = inxml.GetI4Attr("Height", 75);

            CreateTreeNodes(root, inxml);
        }

        _ButtonSelectRootNode = root;
        _DisplayNode = root;
       }

       #endregion

       #region DisplayButtons
       /// <summary>
       /// Returns the child count of the displayed level. With zero children, the controls already
       /// on the form are left untouched.
       /// </summary>
       protected uint DisplayButtons()
        {
        uint childs = (uint)ButtonCount;

            if (childs > 0)
          {

            CheckRowColConflicts();
            UpdateLayout();
          }


        return childs;
        }
       #endregion

       #region DisplayButtons(GQButtonSelectNode n)
       /// <summary>
       /// A node without children leaves _DisplayNode as it is, so the current level is shown
       /// again.
       /// </summary>
       protected uint DisplayButtons(GQButtonSelectNode n)
       {
        //We must treat an event node as root node if it has children
        
        if (n.CountChildren > 0)
            _DisplayNode = n;

        return DisplayButtons();
       }

       #endregion

       #region DisplayParentButtons
       /// <summary>
       /// At the root, Parent is null, so the root is shown again instead.
       /// </summary>
       protected uint DisplayParentButtons()
       {
        GQButtonSelectNode n = _DisplayNode.Parent;
        
        //ignore root
        if (n != null)
            _DisplayNode=n;

        return DisplayButtons();
       }
      #endregion

       #endregion

       #region private
       #region InitInst
       private void InitInst()
       {
          
           this.ShowInTaskbar = false;
           this.MinimizeBox=false;
           this.MaximizeBox = false;
           
           AutoScroll=true;
           
           Color fc=Color.FromArgb(215,212,190);
           this.BackColor=fc;

           _ButtonListRows = 6;
           _ButtonListColumns = 5;

            _ButtonWidth = 80;
            _ButtonHeight = 75;


       }
       #endregion

       #region CreateNode
       /// <summary>
       /// Sizes the button, then links the node and the button to each other. The node gets its
       /// parent before it is added to the parent's children.
       /// </summary>
       private GQButtonSelectNode CreateNode(GQButtonSelectNode parent, GXmlElement xml, IQButton b)
       {
           b.SetWdtHgt(_ButtonWidth, _ButtonHeight);

           GQButtonSelectNode node = new GQButtonSelectNode(b);
           node.Parent = parent;
           node.UpdDefaultRowCol(xml,false);


           b.Node = node;


           parent.AddChild(node);
           return node;


       }
       #endregion
     

       /// <summary>
       /// Enum.GetNames lists the names in ascending value order, which matches the values 0 to 2
       /// that the switch compares against.
       /// </summary>
       private static void InitStatic()
       {


           _Props = new GXmlEnumProps();
           _Props.Props = Enum.GetNames(typeof(IdProp));
       }
       #endregion



    }

}
