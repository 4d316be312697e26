/*
 * Defines two IQButton controls used as grid cells in a button tree: a plain button and an SVG
 * button. Each keeps a row and column, a back-reference to its GQButtonSelectNode, and write-only
 * TopPos and LeftPos setters that the layout code uses to place it. While the pointer is over a
 * button, it shows its header text. When Shift is held on mouse down, it passes the screen point
 * to the enclosing GQButtonSelectPage before normal click handling. The two differ in row and
 * column defaults and limits, and in SetWdtHgt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Apl
{
    public class GQSimpleButton : GSys.GSimpleButton, IQButton
    {
        /// <summary>
        /// These are the 1-based grid row and column; the setters keep both at 1 or more.
        /// </summary>
        private int _Row;
        private int _Column;

        /// <summary>
        /// Back-reference to the owning node, cleared on dispose so the button no longer holds it.
        /// </summary>
        GQButtonSelectNode _Node;



        /// <summary>
        /// Stores row and col unchecked, so values below 1 survive here even though the setters
        /// would clamp them.
        /// </summary>
        public GQSimpleButton(int row, int col):base()
        {
            _Row = row;
            _Column = col;
        }

      public GQSimpleButton():base()
      {
        _Row=1;
        _Column=1;
      }

     
       

        #region properties
      public virtual GQButtonSelectNode Node
      {
          set
          {
              _Node = value;
          }
          get
          {
              return _Node;
          }
      }
        
        /// <summary>
        /// Write-only; maps straight onto the control's Top.
        /// </summary>
        public virtual int TopPos
        {
            set
            {
                this.Top = value;
            }

        }

        public virtual int LeftPos
        {
            set
            {
                this.Left = value;
            }

        }

        public virtual string ShowInHeader
        {
            set
            {
                TextToShow = value;
            }

        }

        /// <summary>
        /// Property to edit the Grid-Row-Position of the Button
        /// </summary>
        /// 
       public virtual int Row
       {
           get
           {
               return _Row;
           }
           // Example: setting 0 or -3 stores 1, and setting 4 stores 4.
           set
           {
               _Row = (value < 1) ? 1 : value;
           }
       }

       public virtual int Column
       {
           get
           {
               return _Column;
           }
           set
           {
               _Column = (value < 1) ? 1 : value;
           }
       }

       #endregion

       public virtual void SetWdtHgt(int w, int h)
       {
           this.Width = w;
           this.Height = h;
       }

       /// <summary>
       /// Returns a new default button at row 1, column 1; nothing of this button, including its
       /// node or size, is copied.
       /// </summary>
       public virtual IQButton Clone()
       {
        
        return new GQSimpleButton();

       }


     
        #region Mouse Handling
             
      #region method overrides
        /// <summary>
        /// The header text is shown on enter and cleared on leave, so it appears only while the
        /// pointer is inside.
        /// </summary>
        protected override void OnMouseEnter(EventArgs ea)
        {
            ShowHeaderText();
            base.OnMouseEnter(ea);
        }

        protected override void OnMouseLeave(EventArgs ea)
        {
            ClearHeaderText();
            base.OnMouseLeave(ea);
        }


        /// <summary>
        /// A Shift-click is passed on as a screen point because ea.Location is relative to this
        /// button, while the page is a different control. The base handler runs in every case, so a
        /// Shift-click still counts as a normal mouse down.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs ea)
        {
            if (ShiftDown)
            {
                GQButtonSelectPage page = GQButtonSelectPage.FindButtonSelectPage(this);                
                if (page != null)
                {
                    Point p = this.PointToScreen(ea.Location);
                    page.HandleMouseDown(p);
                }
            }

            base.OnMouseDown(ea);
        }
        #endregion
      
        #endregion

        #region Dispose
        /// <summary>
        /// The base class is disposed even if the release step throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) //managed Resources
            {
                try
                {
                    Dispose_I_U_T();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
        #region Dispose_I_U_T
        private void Dispose_I_U_T()
        {
            _Node = null;
        }
        #endregion
    }
   
     public class GQSimpleSVGButton : GSys.GSimpleSVGButton, IQButton
    {
        /// <summary>
        /// Unlike the plain button, the row and column have no lower limit and default to 0.
        /// </summary>
        private int _Row;
        private int _Column;
        GQButtonSelectNode _Node;

        public GQSimpleSVGButton(int r, int c) : base()
        {
            _Row = r;
            _Column = c;
        }

        public GQSimpleSVGButton() : base()
        {
            _Row = 0;
            _Column = 0;
        }

        #region properties
       public virtual GQButtonSelectNode Node
      {
          set
          {
              _Node = value;
          }
          get
          {
              return _Node;
          }
      }

        public virtual int TopPos
        {
            set
            {
                this.Top = value;
            }

        }

        public virtual int LeftPos
        {
            set
            {
                this.Left = value;
            }

        }

        public virtual string ShowInHeader
        {
            set
            {
                TextToShow = value;
            }

        }

        /// <summary>
        /// Property to edit the Grid-Row-Position of the Button
        /// </summary>
        /// 
        public virtual int Row
        {
            get
            {
                return _Row;
            }
            // No clamping here: 0 and negative values are kept as given.
            set
            {
                _Row = value;
            }
        }

        public virtual int Column
        {
            get
            {
                return _Column;
            }
            set
            {
                _Column = value;
            }
        }

        #endregion

        /// <summary>
        /// Keeps SvgWidth and SvgHeight equal to the control size.
        /// </summary>
        public virtual void SetWdtHgt(int w, int h)
        {
            this.Width = w;
            this.Height = h;
            SvgWidth = w;
            SvgHeight=h;
        }

        /// <summary>
        /// Returns a fresh SVG button at row 0, column 0, with nothing copied from this one.
        /// </summary>
        public virtual IQButton Clone()
        {
            return new GQSimpleSVGButton();

        }

        #region Mouse Handling

        #region method overrides
        protected override void OnMouseEnter(EventArgs ea)
        {
            ShowHeaderText();
            base.OnMouseEnter(ea);
        }

        protected override void OnMouseLeave(EventArgs ea)
        {
            ClearHeaderText();
            base.OnMouseLeave(ea);
        }


        /// <summary>
        /// Forwards a Shift-click the same way as the plain button.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs ea)
        {
            if (ShiftDown)
            {
                GQButtonSelectPage page = GQButtonSelectPage.FindButtonSelectPage(this);
                if (page != null)
                {
                    Point p = this.PointToScreen(ea.Location);
                    page.HandleMouseDown(p);
                }

            }

            base.OnMouseDown(ea);
        }
        #endregion

        #endregion

        #region private
        #region IUtility

        private void InitInst()
        {
        }


        #endregion


      #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing) //managed Resources
            {
                try
                {
                    Dispose_I_U_T();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
        #region Dispose_I_U_T
        private void Dispose_I_U_T()
        {
            _Node = null;
        }
      #endregion
      #endregion
    }


}
