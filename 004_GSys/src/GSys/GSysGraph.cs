/*
 * Keeps named GDI+ solid brushes in a sorted cache and two hatch brushes, one for hills and one
 * for valleys, and holds simple circle, line and font-size records for drawing. Brush lookups
 * resolve a name or a one-digit id to a colour through the shared colour table from
 * Module1.GetColors(), create the brush on first use and store it under that name. GetSolidBrush
 * remembers the last brush it resolved, so repeated requests for the same name skip the list
 * lookup. Each KString* overload reads the pointer stored 16 bytes into the KString, wraps it in a
 * GSysString and calls the GSysString overload.
 */
using System;
using System.Drawing;
using System.Collections;

namespace GSys
{
	/// <summary>
	/// Sorted list from brush name (GSysString) to brush, plus a cached "active" solid brush and
	/// the hill and valley hatch brushes that DfnFillBrush can replace.
	/// </summary>
	[System.Reflection.DefaultMember("Item")]
	public   class GBrushes : SortedList	
	{
		
		/// <summary>
		/// The brush returned by the last non-empty GetSolidBrush call; it is null until the first
		/// such call.
		/// </summary>
		protected System.Drawing.SolidBrush _ActiveSolidBrush;
		/// <summary>
		/// Name of _ActiveSolidBrush. It is compared against each request to decide whether the
		/// cached brush can be reused.
		/// </summary>
		protected GSysString _ActiveSolidBrushName;
		protected System.Drawing.Drawing2D.HatchBrush _ValleyBrush;
		protected System.Drawing.Drawing2D.HatchBrush _HillBrush;
		

		/// <summary>
		/// Default hatch brushes: vertical red on light pink for hills, horizontal blue on light
		/// blue for valleys. DfnFillBrush's default case keeps the same vertical and horizontal
		/// split.
		/// </summary>
		public GBrushes()
		{
			
			Color cv,ch;
			
			ch = System.Drawing.Color.LightPink; 
			cv = System.Drawing.Color.Red; 
			
			_HillBrush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Vertical,cv,ch);
			
			ch = System.Drawing.Color.LightBlue; 
			cv = System.Drawing.Color.Blue; 
			
			_ValleyBrush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Horizontal,cv,ch);
			
			
			
		}
		
		/// <summary>
		/// These four return the framework's shared stock brushes, not brushes owned by this list.
		/// </summary>
		public  SolidBrush  GetWhiteBrush()
		{
			return (System.Drawing.Brushes.White as   SolidBrush);
		}
		
		public  SolidBrush  GetBlackBrush()
		{
			return (System.Drawing.Brushes.Black as   SolidBrush);
		}
		
		public  SolidBrush  GetBlueBrush()
		{
			return (System.Drawing.Brushes.Blue as SolidBrush);
		}
		
		public  SolidBrush  GetRedBrush()
		{
			return (System.Drawing.Brushes.Red as SolidBrush);
		}
		
	 
		unsafe public   SolidBrush  AddSolidBrush(KString* name, KString* colors)
		{
			
			return AddSolidBrush(new GSysString(*(byte**)((byte*)name + 16)),new GSysString(*(byte**)((byte*)colors + 16)));
			
		}		
		

		/// <summary>
		/// Registers the colour definition under name in the colour table and caches a brush of the
		/// colour AddColor returns. If name is already a key, nothing is added or registered and
		/// the result is null, not the existing brush.
		/// </summary>
		public SolidBrush  AddSolidBrush(GSysString  name, GSysString colors)
		{
			SolidBrush ret = null;
			if(this.IndexOfKey(name) < 0)
			{
				ret = new System.Drawing.SolidBrush(Module1.GetColors().AddColor(name,colors));
				
				AddNew(name,ret);
			}

			return ret;
		}
		
		unsafe public System.Drawing.SolidBrush  GetBrushOrNil(KString* brsh)
		{
			
			GSysString brs  = new GSysString(*(byte**)((byte*)brsh + 16));
			return GetBrushOrNil(brs);
			
		}
		
		/// <summary>
		/// Returns null for an empty name. A first character from '1' to '9' is treated as a colour
		/// id: the character code itself (for example '3' gives 51) is passed to
		/// GetColorNameFromId, and the name it fills in is looked up. Any other first character,
		/// including '0', means the whole string is used as the colour name.
		/// </summary>
		public SolidBrush GetBrushOrNil(GSysString brsh)
		{
			
			GSysString colors;
			GSysString colidstring;
			
			int  id; 
			
			SolidBrush ret = null;
			colidstring = null;
			
			if(brsh.Len() != 0)
			{
				
				id = (int) brsh.FirstChar();
				
				if((id > '0')&&(id <= '9'))
				{
					
					colors = new GSysString();
					Module1.GetColors().GetColorNameFromId(id,colors);
					colidstring = new GSysString(colors);
				}
				else
				{
					colidstring = new GSysString(brsh);
				}
				
				ret  = this.GetSolidBrush(colidstring);
				
			}
			
			return ret;
			
		}
		
		 unsafe public System.Drawing.SolidBrush   GetBrushOrDef(KString* brsh)
		{

			GSysString brs  = new GSysString(*(byte**)((byte*)brsh + 16));
			return GetBrushOrDef(brs);
			
		}

		
		/// <summary>
		/// Same as GetBrushOrNil, but falls back to the black stock brush, so callers never receive
		/// null from this overload.
		/// </summary>
		public SolidBrush GetBrushOrDef(GSysString brsh)
		{
			
			SolidBrush ret;
			ret = GetBrushOrNil(brsh);
			
			if(ret == null)
			{
				ret = this.GetBlackBrush();
			}

			return ret;
			
			
		}		
		
		unsafe public System.Drawing.SolidBrush   GetSolidBrush(KString* colors)
		{
			return GetSolidBrush(new GSysString(*(byte**)((byte*)colors + 16)));
		}
		
		/// <summary>
		/// An empty colour, or one equal to the cached name, returns _ActiveSolidBrush unchanged,
		/// which may be null before any lookup. Otherwise the brush is found or created and becomes
		/// the new active brush.
		/// </summary>
		public SolidBrush GetSolidBrush(GSysString color)
		{
			
			int index;
			
			SolidBrush brsh;
			
			if((_ActiveSolidBrushName != color)&& (!color.LenIs0()))
			{
				index = this.IndexOfKey(color);
				
				// The first request for a name creates its brush from the colour table's GetColor
				// and caches it.
				if(index < 0)
				{
					brsh = new System.Drawing.SolidBrush
					( Module1.GetColors().GetColor(color)); 
					AddNew(color,brsh);
					// Adding to a SortedList shifts the indices of later keys, so the index is
					// looked up again after the insert.
					index = this.IndexOfKey(color);
				}
				
				brsh = this.GetSolidBrushAt(index);
				_ActiveSolidBrush = brsh;
				// Stores its own GSysString for the name instead of the caller's instance.
				_ActiveSolidBrushName = new GSysString(color);
				
			}
			else
			{ 
				brsh = _ActiveSolidBrush;
			}
			
			return brsh;
		}
		
		public System.Drawing.Drawing2D.HatchBrush GetHillBrush()
		{

			return _HillBrush;
		}
		
		public System.Drawing.Drawing2D.HatchBrush GetValleyBrush()
		{	

			return _ValleyBrush;
		}

		unsafe public void  DfnFillBrush(uint code,KString* hstyle,KString* col1,KString* col2)
		{
			
			DfnFillBrush(code,new GSysString(*(byte**)((byte*)hstyle + 16)),new GSysString(*(byte**)((byte*)col1 + 16)),new GSysString(*(byte**)((byte*)col2 + 16)));
		}
		
		/// <summary>
		/// Replaces the hill brush (code != 0) or the valley brush (code == 0) with a hatch brush
		/// whose style is chosen by name from the list below. col1 is the foreground colour; col2
		/// is the background colour when it is not empty.
		/// </summary>
		public void  DfnFillBrush(uint code,GSysString hstyle,GSysString col1,GSysString col2)
		{
			
			#region buildswitch
			// Style names in alphabetical order, each padded to a fixed 23-character slot; their
			// order must match the case numbers of the switch.
			var hatchStyleNames = new GSysString("BackwardDiagonal       Cross                  DarkDownwardDiagonal   DarkHorizontal         DarkUpwardDiagonal     DarkVertical           DashedDownwardDiagonal DashedHorizontal       DashedUpwardDiagonal   DashedVertical         DiagonalBrick          DiagonalCross          Divot                  DottedDiamond          DottedGrid             ForwardDiagonal        Horizontal             HorizontalBrick        LargeCheckerBoard      LargeConfetti          LargeGrid              LightDownwardDiagonal  LightHorizontal        LightUpwardDiagonal    LightVertical          Max                    Min                    NarrowHorizontal       NarrowVertical         OutlinedDiamond        Percent05              Percent10              Percent20              Percent25              Percent30              Percent40              Percent50              Percent60              Percent70              Percent75              Percent80              Percent90              Plaid                  Shingle                SmallCheckerBoard      SmallConfetti          SmallGrid              SolidDiamond           Sphere                 Trellis                Vertical               Wave                   Weave                  WideDownwardDiagonal   WideUpwardDiagonal     ZigZag                 ");
			#endregion buildswitch 

			System.Drawing.Drawing2D.HatchStyle  hs;
			System.Drawing.Color   col;
			
			// After one is subtracted, case n selects the style at position n in the list (0 =
			// BackwardDiagonal, 55 = ZigZag). Any other result goes to the default case.
			switch(hatchStyleNames.Index(hstyle,0,1) - 1)
			{
			
			case 0 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal;
					  
					break;
				}
			
			case 1 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Cross;
					  
					break;
				}
			
			case 2 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal;

					  
					break;
				}
			
			case 3 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.DarkHorizontal;
					
					break;
				}
			
			case 4 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;
					
					break;
				}
			
			case 5 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.DarkVertical;
					
					break;
				}
			
			case 6 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
					
					break;
				}
			
			case 7 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;
					
					break;
				}
			
			case 8 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal;
					
					break;
				}
			
			case 9 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.DashedVertical;
					
					break;
				}
			
			case 10 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.DiagonalBrick;
					
					break;
				}
			
			case 11 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.DiagonalCross;
					
					break;
				}
			
			case 12 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Divot;
					
					break;
				}
			
			case 13 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
					  
					break;
				}
			
			case 14 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.DottedGrid;
					
					break;
				}
			
			case 15 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal;
					
					break;
				}
			
			case 16 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Horizontal;
					
					break;
				}
			
			case 17 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;
					  
					break;
				}
			
			case 18 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;
					
					break;
				}
			
			case 19 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.LargeConfetti;
					  
					break;
				}
			
			// In the framework's HatchStyle enum, LargeGrid has the same value as Cross, so the
			// two choices are equivalent.
			case 20 :
				{
					hs = // LargeGrid
					  System.Drawing.Drawing2D.HatchStyle.Cross;
					  
					break;
				}
			
			case 21 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
					  
					break;
				}
			
			case 22 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.LightHorizontal;
					  
					break;
				}
			
			case 23 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
					  
					break;
				}
			
			case 24 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.LightVertical;
					  
					break;
				}
			
			// Position 25 is "Max". In the enum, Max has the same value as LargeGrid and Cross.
			case 25 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Cross; 
					  	
					break;
				}
			
			// Position 26 is "Min". In the enum, Min has the same value as Horizontal.
			case 26 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Horizontal;
					
					break;
				}
			
			case 27 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal;
					  
					break;
				}
			
			case 28 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.NarrowVertical;
					  
					break;
				}
			
			case 29 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond;
					
					break;
				}
			
			case 30 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Percent05;
					  	
					break;
				}
			
			case 31 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Percent10;
					  
					break;
				}
			
			case 32 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Percent20;
					  
					break;
				}
			
			case 33 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Percent25;
					  
					break;
				}
			
			case 34 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Percent30;
					  
					break;
				}
			
			case 35 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Percent40;
					  
					break;
				}
			
			case 36 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Percent50;
					  
					break;
				}
			
			case 37 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Percent60;
					  
					break;
				}
			
			case 38 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Percent70;
					  
					break;
				}
			
			case 39 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Percent75;
					  
					break;
				}
			
			case 40 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Percent80;
					  
					break;
				}
			
			case 41 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Percent90;
					  
					break;
				}
			
			case 42 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Plaid;
					
					break;
				}
			
			case 43 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Shingle;
					  
					break;
				}
			
			case 44 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard;
					
					break;
				}
			
			case 45 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.SmallConfetti;
					
					break;
				}
			
			case 46 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.SmallGrid;
					  
					break;
				}
			
			case 47 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.SolidDiamond;
					
					break;
				}
			
			case 48 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Sphere;
					  
					break;
				}
			
			case 49 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Trellis;
					  
					break;
				}
			
			case 50 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Vertical;
					  
					break;
				}
			
			case 51 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Wave;
					  
					break;
				}
			
			case 52 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.Weave;
					  
					break;
				}
			
			case 53 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal;
					  
					break;
				}
			
			case 54 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;
					  
					break;
				}
			
			case 55 :
				{
					hs =
					  System.Drawing.Drawing2D.HatchStyle.ZigZag;
					  
					break;
				}
			
			// An unmatched name falls back to the constructor's defaults: Vertical for hills,
			// Horizontal for valleys.
			default :
				{
					if (code != 0)
					  hs =
					  System.Drawing.Drawing2D.HatchStyle.Vertical;
					else
					   hs =
						  System.Drawing.Drawing2D.HatchStyle.Horizontal;

					  
					break;
				}
			}
			var gs1 = new GSysString(col1);
			col = Module1.GetColors().GetColor(col1);
			// With no second colour, the two-argument HatchBrush constructor is used, which gives
			// the library's default background colour.
			if(col2.Len() == 0)
			{
				if(code != 0)
				{
					_HillBrush =
					  new System.Drawing.Drawing2D.HatchBrush(hs,col);
				}
				else
				{
					_ValleyBrush =
					  new System.Drawing.Drawing2D.HatchBrush(hs,col);
				}
				
				
			}
			else
			{
				System.Drawing.Color col2c =
				  Module1.GetColors().GetColor(col2);
				if(code != 0)
				{
					_HillBrush =
					  new System.Drawing.Drawing2D.HatchBrush(hs,col,col2c);
				}
				else
				{
					_ValleyBrush =
					  new System.Drawing.Drawing2D.HatchBrush(hs,col,col2c);
				}
				
			}

		}
		
		
		
		
		/// <summary>
		/// Returns null if the value at that index is not a SolidBrush, for example a HatchBrush
		/// added through AddNew.
		/// </summary>
		protected  SolidBrush GetSolidBrushAt(int at)
		{
			return  (this.GetByIndex(at) as System.Drawing.SolidBrush);
		}

		/// <summary>
		/// Uses a new GSysString built from the name as the key, not the caller's instance. Add
		/// throws if the key already exists, so callers check IndexOfKey first.
		/// </summary>
		protected void AddNew(GSysString brsh, Brush b)
		{
			Add(new GSysString(brsh),b);
		}
	}
	
	[System.Reflection.DefaultMember("Item")]
	public partial class GColors : SortedList
	{
		
		public GColors()
		{

		}
	
		
		/// <summary>
		/// Known colours return their framework name. Any other colour returns "#" plus its ARGB
		/// value as eight lowercase hex digits, so opaque (255,16,32,48) gives "#ff102030".
		/// </summary>
		public GSysString  GetColorName(Color col)
		{
			
			int arx;
			GSysString ret;
		
			if (col.IsKnownColor)
			{
				ret =
				  new GSysString(col.Name);
			}else
			{
				arx = col.ToArgb();
				
				ret =
				  new GSysString("#" + arx.ToString("x8") ) ;
			}

			return ret;
		}

		/// <summary>
		/// Passes the wrapped string value to the string overload of GetColor.
		/// </summary>
		public  System.Drawing.Color   GetColor(GSysString cna)
		{
			return GetColor(cna.Value);
		}

		unsafe  public Color AddColor(KString* cname, KString* coldef)
		{
			return AddColor(new GSysString(*(byte**)((byte*)cname + 16)),new GSysString(*(byte**)((byte*)coldef + 16)));
		}
		
		
	}

	/// <summary>
	/// Circle to draw: a pen reference, a centre (_x0, _y0) and a radius. The default constructor
	/// leaves the pen null and every number at zero.
	/// </summary>
	public class GCircle
	{
		
		protected System.Drawing.Pen _pen;
		
		protected float _x0;protected float _y0;protected float _rad;
		
		public GCircle(System.Drawing.Pen pen, float x, float y, float r)
		{
			_pen = pen;_x0 = x;
			_y0 = y;_rad = r;
		}
		
		
		public GCircle()
		{
			_pen = null;
			
			_x0 = 0f;_y0 = 0f;_rad = 0f;
		}
		
		
		public System.Drawing.Pen GetPen()
		{
			return _pen;
		}
		
		public float GetX0()
		{
			return _x0;
		}
		
		public float GetY0()
		{
			return _y0;
		}
		
		public float GetRad()
		{
			return _rad;
		}
		
		/// <summary>
		/// Replaces all four values at once. The pen is only referenced here; this class never
		/// disposes it.
		/// </summary>
		public void SetAll(System.Drawing.Pen pen, float x, float y, float r)
		{
			_pen = pen;_x0 = x;_y0 = y;_rad = r;
		}
		
		private void Init()
		{
			_pen = null;
			
			_x0 = 0f;_y0 = 0f;_rad = 0f;

		}
		
		
	}

	/// <summary>
	/// Sort key for fonts: by name, then by size. Sizes whose difference is within
	/// Module1.FontSizeTolerance compare as equal.
	/// </summary>
	internal class GFontInfo : System.IComparable
	{
		
		protected GSysString _FontName;protected float _FontSize;
		
		internal GFontInfo(float sz)
		{
			_FontName = new GSysString("");_FontSize = sz;
		}
		
		internal GFontInfo(GSysString name, float sz)
		{
			_FontName = name;_FontSize = sz;
		}
		
		 internal float Size()
		{
			return _FontSize;
		}
		
		/// <summary>
		/// obj must be a GFontInfo. Otherwise the "as" cast yields null and reading fi._FontName
		/// throws. Names are compared with String.Compare's culture-sensitive, case-sensitive
		/// rules. If the tolerance were 0.5, sizes 10 and 10.3 would compare as 0, and 10 against
		/// 11 would give -1.
		/// </summary>
		public virtual int CompareTo(object obj)
		{
			int ret;
			GFontInfo fi;
			fi = obj as GFontInfo;
			
			ret =
			  String.Compare(_FontName.Value,fi._FontName.Value);
			
			// Sizes are checked only when the names match, so the name always takes precedence
			// over the size.
			if((ret == 0)&&
			(Math.Abs(_FontSize - fi._FontSize) > Module1.FontSizeTolerance))
			{
				
				if (_FontSize > fi._FontSize)
				{
					ret = 1;
				}else
				{
					ret = -1;
				}
			}


			return ret;
		}
		
	}
	
	/// <summary>
	/// Line segment to draw, from (_x1, _y1) to (_x2, _y2), with the pen to draw it with. The
	/// default constructor leaves the pen null and every coordinate at zero.
	/// </summary>
	public class GLine
	{
			
		protected System.Drawing.Pen _pen;

		protected float _x1; protected float _y1;

		protected float _x2; protected float _y2;

		public GLine(System.Drawing.Pen pen, float x1, float y1, float x2, float y2)
		{
			_pen = pen;

			_x1 = x1;	_y1 = y1;

			_x2 = x2;	_y2 = y2;

		}
		
		public GLine()
		{

			_pen = null;

			_x1 = 0f;	_y1 = 0f;

			_x2 = 0f;	_y2 = 0f;

		}
		
		/// <summary>
		/// Overwrites the pen and both endpoints together so one instance can be reused for another
		/// segment.
		/// </summary>
		public void SetAll(System.Drawing.Pen pen, float x1, float y1, float x2, float y2)
		{
			_pen = pen;

			_x1 = x1;	_y1 = y1;

			_x2 = x2;	_y2 = y2;
		}
		
		public System.Drawing.Pen GetPen()
		{
			return _pen;
		}
		
		public float X1()
		{
			
			return _x1;
		}
		
		public float Y1()
		{
			
			return _y1;
		}
		
		public float X2()
		{
			
			return _x2;
		}
		
		public float Y2()
		{
			
			return _y2;
		}
		
		private void Init()
		{

			_pen = null;

			_x1 = 0f;	_y1 = 0f;

			_x2 = 0f;	_y2 = 0f;
		}
	}

}
