using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Collections;
using System.Windows.Forms;

namespace Svg
{
	/// <summary>
	/// Keeps the drawn shapes in paint order, first drawn first; selection state lives on each
	/// shape, and the resize handle rectangles plus the selection bounds are used as the drag
	/// geometry.
	/// </summary>
	public partial class BaseShapeArray : ArrayList, ITransformable
	{
		private RectangleF rNW;
		private RectangleF rNE;
		private RectangleF rSW;
		private RectangleF rSE;
		private RectangleF rN;
		private RectangleF rE;
		private RectangleF rS;
		private RectangleF rW;
		private RectangleF rSelected;

		private PointF transformStart;
		private bool transforming;
		private TransTyp transTyp;

		/// <summary>
		/// Creates a new BaseShapeArray
		/// </summary>
		public BaseShapeArray() : base() {}

		/// <summary>
		/// Gets or sets the BaseShape element at the specified index.
		/// </summary>
		public new BaseShape this[int index]
		{
			get { return base[index] as BaseShape; }
			set { base[index] = value;  }
		}

		
		public bool IsTransforming {get {return transforming;}}
		
		
		// Interface-implementations
		public void StartTransform(System.Drawing.PointF p, TransTyp tt)
		{
			transforming = true;
			transformStart = p;
			transTyp = tt;
		}
		public void StartTransform(PointF p)
		{
			transforming = true;
			transformStart = p;
		}
		
		public void Transform(PointF p, double fac, TransTyp tt)
		{
			transTyp = tt;
			Transform(p, fac);
		}

		/// <summary>
		/// Applies only the movement since the last call, then advances transformStart by that
		/// amount, so each mouse move adds one more small step to every selected element's matrix.
		/// </summary>
		public void Transform(PointF p, double fac)
		{
			float differenceX = p.X - transformStart.X;
			float differenceY = p.Y - transformStart.Y;
				
			// A zero delta leaves the element matrices untouched, though transformStart is still
			// updated below.
			if(differenceX != 0 || differenceY != 0)     // Prevent drawing a (0,0) matrix
			{
				if(ALSelected.Count > 0)        // No need to transform if no shape is selected
				{
					foreach(BaseShape b in ALSelected)
					{
						// Get the SvgElement of each BaseShape-Object, because there are the transforrm-valeus
						SvgElement ele = b.SVG;

						// element can be null eg. in case of a new rectangle 
						// current shape is added to the paintarea, but not to svg
						if(ele != null)
						{
							// Example: Matrix for moving / Matrices for scaling and rotation are a bit more complicated
							// [ 1 0 dx ]
							// [ 0 1 dy ]
							// [ 0 0 1  ]

							// hack for circle - rotation is not supported, so this element is skipped
							if	(ele.GetType() == (typeof(SvgCircleElement)) &&
								(transTyp == TransTyp.Rotate)
								) continue;
							
							Matrix transMatrix = new Matrix();
							float transDX = 0;
							float transDY = 0;
							float scrollx = 1;
							float scrolly = 1;
							float rotation = 0.0F;


							// Get the rectangle of the selected shape. Only necessary if the transform type is not move
							float x = rSelected.X / (float)fac;
							float y = rSelected.Y / (float)fac;
							float width = rSelected.Width / (float)fac; 
							float height = rSelected.Height / (float)fac;


							switch(transTyp)
							{
								case TransTyp.Move: 
									transMatrix.Translate(differenceX, differenceY);
									ele.transMatrix.Multiply(transMatrix, MatrixOrder.Append);
									break;
								
								// Rotation is about the centre of the selection bounds: translate
								// to the centre, rotate, translate back, then append to the
								// existing matrix.
								case TransTyp.Rotate:  
									transDX = x + width/2;
									transDY = y + height/2;

									transMatrix.Translate(transDX, transDY);   

									PointF ptAlpha = new PointF(transDX, transDY);
									// The angle is measured with Atan and not Atan2, so it only
									// covers -90 to 90 degrees; dragging past the vertical through
									// the centre makes the angle jump.
									double startdegree = (Math.Atan((double)((ptAlpha.Y - transformStart.Y) / 
										(ptAlpha.X - transformStart.X)))
										* 180 / Math.PI);

									double enddegree = (Math.Atan((double)((ptAlpha.Y - transformStart.Y - differenceY) / 
										(ptAlpha.X - transformStart.X - differenceX)))
										* 180 / Math.PI);

									rotation = (float)(enddegree - startdegree);

									transMatrix.Rotate(rotation);

									transMatrix.Translate(-transDX, -transDY);   
									ele.transMatrix.Multiply(transMatrix, MatrixOrder.Append);
									break;
							
								// Scaling from the NW handle keeps the opposite SE corner fixed.
								// Dragging 10 right on a width of 100 gives scale 1 - 10/100 =
								// 0.9.
								case TransTyp.SizeNW:
									if(ele.GetType() == (typeof(SvgCircleElement)))
									{
										// Circles use one delta for both axes so they stay round.
										differenceY = differenceX = (float)Math.Min(differenceX, differenceY);
									}
									transDX = x + width;
									transDY = y + height;

									transMatrix.Translate(transDX, transDY);
									scrollx = 1 - differenceX / width; 
									scrolly = 1 - differenceY / height;
									transMatrix.Scale(scrollx,  scrolly);
									transMatrix.Translate(-transDX, -transDY);   
									ele.transMatrix.Multiply(transMatrix, MatrixOrder.Append);
									break;
							
								case TransTyp.SizeNE:
									if(ele.GetType() == (typeof(SvgCircleElement)))
									{
										// At the NE corner, dragging up (a negative Y) grows the
										// shape, so Y is negated before the deltas are compared.
										float val = (float)Math.Min(differenceX, -differenceY);
										differenceX = val;
										differenceY = -val;
									}
									
									transDX = x;
									transDY = y + height;
									transMatrix.Translate(transDX, transDY);
									// A width or height of zero makes the scale infinite.
									scrollx = differenceX / width + 1;
									scrolly = 1 - differenceY / height;
									transMatrix.Scale(scrollx, scrolly);
									transMatrix.Translate(-transDX, -transDY);   
									ele.transMatrix.Multiply(transMatrix, MatrixOrder.Append);
									break;
							
								case TransTyp.SizeSE:
									if(ele.GetType() == (typeof(SvgCircleElement)))
									{
										differenceY = differenceX = (float)Math.Max(differenceX, differenceY);
									}
									transDX = x;
									transDY = y;
									transMatrix.Translate(transDX, transDY);
									scrollx = differenceX / width + 1;
									scrolly = differenceY / height + 1;     
									transMatrix.Scale(scrollx, scrolly);
									transMatrix.Translate(-transDX, -transDY);
									ele.transMatrix.Multiply(transMatrix, MatrixOrder.Append);
									break;
							
								case TransTyp.SizeSW:
									if(ele.GetType() == (typeof(SvgCircleElement)))
									{
										float val = (float)Math.Min(differenceX, -differenceY);
										differenceX = val;
										differenceY = -val;
									}

									transDX = x + width;
									transDY = y;
									transMatrix.Translate(transDX, transDY);
									scrollx = 1 - differenceX / width;
									scrolly = differenceY / height + 1;
									transMatrix.Scale(scrollx, scrolly);
									transMatrix.Translate(-transDX, -transDY);   
									ele.transMatrix.Multiply(transMatrix, MatrixOrder.Append);
									break;
							}
						
							// Create the new region for sensing the mouse-apprach
							ele.CreateRegion();
						}

					}
				}
			}
			// This advances by the delta used, which may differ from the raw pointer move after
			// the circle adjustment.
			transformStart.X += differenceX;
			transformStart.Y += differenceY;
		}
		
		public void EndTransform()
		{
			transforming = false;
		}
		
		/// <summary>
		/// Compares the position of the mouse to the scale-nodes and returns a cursor according to its position 
		/// </summary>
		/// <param name="mouseLocation">Location of the mouse</param>
		/// <returns>the fitting curor</returns>
		public Cursor FindEdgeNodes(Point mouseLocation)
		{
			Cursor currentCursor = Cursors.SCursors.Default;

			// No need to do this if there are no selected shapes
			if(ALSelected.Count > 0)
			{
				// These compares goes clockwise from top left rectangle till bottom left rectangle
				if(rNW.Contains(mouseLocation))
				{
					transTyp = TransTyp.SizeNW;
					return Cursors.SCursors.SizeNW;
				}

				if(rNE.Contains(mouseLocation))
				{
					transTyp = TransTyp.SizeNE;
					return Cursors.SCursors.SizeNE;
				}

				if(rSE.Contains(mouseLocation))
				{
					transTyp = TransTyp.SizeSE;
					return Cursors.SCursors.SizeSE;
				}
		
				if(rSW.Contains(mouseLocation))
				{
					transTyp = TransTyp.SizeSW;
					return Cursors.SCursors.SizeSW;
				}
			}
			return currentCursor;
		}

		/// <summary>
		/// Searches selected elements for a touch with the transfered mouse-position 
		/// </summary>
		/// <param name="mouseLocation">Position of the mouse</param>
		public Cursor FindSelected(Point mouseLocation)
		{
			Cursor currentCursor= Cursors.SCursors.Default;
			
			// No need to search if there are no selected shapes
			if(ALSelected.Count > 0)
			{
				foreach(BaseShape b in ALSelected)
				{
					if(b.IsTouching(mouseLocation, 0))
					{
						transTyp = TransTyp.Move;
						return Cursors.SCursors.DefaultSelected;
					}
				}
			}
			return currentCursor;
		}

		/// <summary>
		/// Searches from last to first for an item that touches the given location and returns it
		/// </summary>
		/// <param name="mouseLocation">Position to search for</param>
		/// <param name="distance">Distance to search</param>
		/// <returns></returns>
		public BaseShape FindSelectable(PointF mouseLocation, double distance)
		{
			foreach(BaseShape b in ALReverse)
			{
				if(b.IsTouching(mouseLocation, distance))
				{
					return b;
				}
			}
			return null;
		}


		/// <summary>
		/// Format every shape in the list
		/// </summary>
		/// <param name="xn">Node, which should be formated</param>
		/// <returns>The formated node</returns>
		public XmlNode Format(XmlNode xn)
		{
			foreach(BaseShape b in this)
			{
				b.FormatMe(xn);
			}
			return xn;
		}

		/// <summary>
		/// Returns an invertzed Arraylist with the same beheviore, but order is invertet
		/// </summary>
		public ArrayList ALReverse
		{
			get
			{
				// Create an clone, so we are able to change the order of elements without touching the original
				ArrayList ar = (ArrayList)this.Clone();
				ar.Reverse(0, this.Count);

				return ar;
			}
		}

		/// <summary>
		/// Builds a new list on every access, so code that loops over it pays for a full scan each
		/// time.
		/// </summary>
		public ArrayList ALSelected
		{
			get
			{
				ArrayList al = new ArrayList();

				foreach(BaseShape b in this)
				{
					if(b.IsSelected)
					{
						al.Add(b);
					}
				}

				return al;
			}
		}

		

		/// <summary>
		/// Deletes all shapes, which are selectewd
		/// </summary>
		public void DeleteSelected()
		{
			// Has to be done in reverse order, otherwise removing shifts the indices of the following shapes
			for(int i = this.Count - 1; i >= 0; i--)
			{
				BaseShape b = this[i];
				if(b.IsSelected)
				{
					this.RemoveAt(i);
				}
			}
		}
		
		/// <summary>
		/// Deselects all shapes
		/// </summary>
		public void DeselectAll()
		{
			foreach(BaseShape b in this)
			{
				b.IsSelected = false;
			}
		}
		
		/// <summary>
		/// Moves selected shapes to front of list
		/// </summary>
		public void ToFront()
		{
			ArrayList li = new ArrayList();

			// Has to be done in reverse order, otherwise removing shifts the indices of the following shapes
			for(int i = (this.Count)-1; i>=0; i--)
			{
				BaseShape b = this[i];
				if(b.IsSelected)
				{
					// Inserting at 0 while walking backwards restores the original order.
					li.Insert(0, b);
					
					RemoveAt(i);
				}
			}
			AddRange(li);
		}

		/// <summary>
		/// Moves selected shapes to back of list
		/// </summary>
		public void ToBack()
		{
			ArrayList li = new ArrayList();

			// Has to be done in reverse order, otherwise removing shifts the indices of the following shapes
			for(int i = this.Count -1; i>=0; i--)
			{
				BaseShape b = this[i];
				if(b.IsSelected)
				{
					li.Insert(0, b);
					
					RemoveAt(i);
				}
			}
			InsertRange(0, li);
		}
		
		
		/// <summary>
		/// Draws all shapes in the list
		/// </summary>
		/// <param name="g">Graphic on which should be drawn</param>
		public void Draw(Graphics g)
		{
			foreach(BaseShape b in this)
			{
				b.DrawMe(g);
			}
		}
	}

}
