/*
 * Wraps native document, group, label and shape pointers in WinForms tree nodes, and the tree
 * builders expand those nodes by their type or move nodes under the document node. Also defines
 * event arguments that carry a source id, and a dispatcher that forwards visualization and key
 * events to subscribers under the instance lock. Provides static color and transparency conversion
 * helpers for property classes, and 2D/3D points that record whether they were edited since their
 * last Reset.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using GSys;

namespace GCad
{
	public class GDocData : TreeNode, IComparable
	{
		string _name;
		unsafe OCAS.KOCXDEDoc* _doc;

		/// <summary>
		/// Converts a managed string to ANSI in unmanaged memory and has KString_FromChars fill
		/// outp from it. The buffer is freed as soon as that call returns, so the pointer it was
		/// given is invalid afterwards.
		/// </summary>
		public static unsafe void ToAscii(string inp, KString* outp)
		{
			IntPtr ip = Marshal.StringToHGlobalAnsi(inp);
			unsafe
			{
				byte *dst = (byte*)ip.ToPointer();
				TypesAndConstantsWrapper.KString_FromChars(outp,dst);
				IntPtr temp = new IntPtr(dst);
				Marshal.FreeHGlobal(temp);
			}
		}

		/// <summary>
		/// Copies the native document pointer, not the document, so both nodes refer to the same
		/// native object. The name and the tree icons are copied as well.
		/// </summary>
		public unsafe GDocData(GDocData orig)
		{
			_doc = orig.Document;
			_name = orig.Name;
			Text = orig.Text;

			this.ImageIndex = orig.ImageIndex;
			this.SelectedImageIndex = orig.SelectedImageIndex;
			this.Text = orig.Text;
		}

		/// <summary>
		/// Equality depends only on the name. Any object that is not a GDocData, including null, is
		/// unequal.
		/// </summary>
		public override bool Equals(object o)
		{
			GDocData right = o as GDocData;
			return (right == null) ? false : (_name.CompareTo(right._name) == 0);
		}

		public override int GetHashCode()
		{
			int code = _name.GetHashCode();
			return code;
		}

		/// <summary>
		/// Orders nodes by name. Throws ArgumentException when o is null or is not a GDocData.
		/// </summary>
		public virtual int CompareTo(object o)
		{
			GDocData right = o as GDocData;

			if(right == null)
				throw new ArgumentException();

			//compare labels' entry.
			int code = _name.CompareTo(right._name);

			return code;
		}

		/// <summary>
		/// Hides TreeNode.Name with the stored document name and has no setter.
		/// </summary>
		public new string Name
		{
			get { return _name; }
		}

		public unsafe OCAS.KOCXDEDoc* Document
		{
			get { return _doc; }
		}

		/// <summary>
		/// True when the node holds a non-null document pointer.
		/// </summary>
		public unsafe bool IsValid
		{
			get { return (_doc != null); }
		}
	}

	public class GGroupData : TreeNode
	{
		unsafe OCAS.KOCGroup* _group;

		public unsafe OCAS.KOCGroup* Group
		{
			get { return _group; }
		}
	}

	public class GLabelData : TreeNode
	{
		unsafe OCAS.KOCTDFLabel* _label;

		public unsafe OCAS.KOCTDFLabel* Label
		{
			get { return _label; }
		}
	}

	public class GShapeData : TreeNode
	{
		/// <summary>
		/// Raw pointer to the native shape. HashCode dereferences it, so it must be non-null when
		/// that property is read.
		/// </summary>
		unsafe TopoDS_Shape* _shape;

		/// <summary>
		/// Each table is sized by the last enum value plus one, so every value cast to int is a
		/// valid index. Slots with no name assigned in the static constructor remain null.
		/// </summary>
		static string[] SHAPE_ENUM = new string[(int) TopAbs_ShapeEnum.TopAbs_SHAPE + 1];
		static string[] ORIENT_ENUM = new string[(int) TopAbs_Orientation.TopAbs_EXTERNAL + 1];

		static GShapeData()
		{
			SHAPE_ENUM[(int) TopAbs_ShapeEnum.TopAbs_COMPOUND] = "Compound";
			SHAPE_ENUM[(int) TopAbs_ShapeEnum.TopAbs_COMPSOLID] = "CompSolid";
			SHAPE_ENUM[(int) TopAbs_ShapeEnum.TopAbs_SOLID] = "Solid";
			SHAPE_ENUM[(int) TopAbs_ShapeEnum.TopAbs_SHELL] = "Shell";
			SHAPE_ENUM[(int) TopAbs_ShapeEnum.TopAbs_FACE] = "Face";
			SHAPE_ENUM[(int) TopAbs_ShapeEnum.TopAbs_WIRE] = "Wire";
			SHAPE_ENUM[(int) TopAbs_ShapeEnum.TopAbs_EDGE] = "Edge";
			SHAPE_ENUM[(int) TopAbs_ShapeEnum.TopAbs_VERTEX] = "Vertex";
			SHAPE_ENUM[(int) TopAbs_ShapeEnum.TopAbs_SHAPE] = "Shape";
			
			ORIENT_ENUM[(int) TopAbs_Orientation.TopAbs_FORWARD] = "Forward";
			ORIENT_ENUM[(int) TopAbs_Orientation.TopAbs_REVERSED] = "Reversed";
			ORIENT_ENUM[(int) TopAbs_Orientation.TopAbs_INTERNAL] = "Internal";
			ORIENT_ENUM[(int) TopAbs_Orientation.TopAbs_EXTERNAL] = "External";
		}

		/// <summary>
		/// Adds an attribute child node only when the int flag is non-zero; zero adds nothing.
		/// </summary>
		private static void AppendChild(System.Windows.Forms.TreeNode node, string attrib, int boolean)
		{
			if(boolean != 0)
			{
				node.Nodes.Add(CreateAttribNode(attrib));
			}
		}

		private static System.Windows.Forms.TreeNode CreateAttribNode(string name)
		{
			System.Windows.Forms.TreeNode node = null;

			node = new System.Windows.Forms.TreeNode(name);

			// The same icon index is used for the normal and selected states, so the icon does not
			// change when the node is selected.
			node.ImageIndex = 5;
			node.SelectedImageIndex = 5;

			return node;
		}

		public unsafe TopoDS_Shape* Shape
		{
			get { return _shape; }
		}

		public unsafe long HashCode
		{
			get { return _shape->HashCode(false); }
		}
		
	}

	public partial class GGroupTreeBuilder : GTreeBuilder
	{
		/// <summary>
		/// Expands a node according to its runtime type. A document node expands its top object
		/// group, a group node expands its own group, and a shape node inserts its attributes. A
		/// node of any other type is left unchanged.
		/// </summary>
		unsafe protected override void ExpandChildren(System.Windows.Forms.TreeNode node)
		{
			GDocData    doc   = null;
			GGroupData      group = null;
			GShapeData      shape  = null;

			doc = node as GDocData;

			if(doc != null)
			{
				unsafe
				{
					// Document is dereferenced directly, so a GDocData that reaches this point
					// must hold a non-null document.
					OCAS.KOCGroup* grp = doc.Document->_TObjectGroup;
					InsertNodes(node, grp); //remember that is a GroupNode.
				}
			}
			else
			{
				group = node as GGroupData;

				if(group != null)
				{
					InsertNodes(node, group.Group); //*group is a KOCGroup
				}
				else
				{
					shape = node as GShapeData;

					if(shape != null)
					{
						shape.InsertAttributes(true, shape);
					}
				}
			}
		}

		protected override System.Windows.Forms.TreeNode CreateRootNode(GDocData doc)
		{
			// The document node itself becomes the root of the tree.
			return doc; //cast.
		}
	}
	
	public partial class GLabelTreeBuilder : GTreeBuilder
	{
		private System.Windows.Forms.TreeNode CreateAttribNode(string name)
		{
			System.Windows.Forms.TreeNode node = null;

			node = new System.Windows.Forms.TreeNode(name);

			node.ImageIndex = 5;
			node.SelectedImageIndex = 5;

			return node;
		}
	}

	public partial class GShapeTreeBuilder : GTreeBuilder
	{
		/// <summary>
		/// Moves every child of root under doc, keeping their order. The children are first copied
		/// into a list because Clear empties the collection. They must also be detached before
		/// being added again, since WinForms rejects a node that still has a parent.
		/// </summary>
		protected override void InsertNodes(GDocData doc, System.Windows.Forms.TreeNode root)
		{
			ArrayList children = new ArrayList();

			for(int j = 0;j < root.Nodes.Count;j++)
			{
				children.Add(root.Nodes[j]);
			}

			root.Nodes.Clear();

			for(int i = 0;i < children.Count;i++)
			{
				doc.Nodes.Add(children[i] as System.Windows.Forms.TreeNode);
			}


		}
	}

	/// <summary>
	/// Carries the id of the source, the element to visualize, a line value and a change code.
	/// </summary>
	public class VisualizeEleEventArgs : System.EventArgs
	{
		public IVisuEle _ele;
		int _SourcePId;
		int _code;
		public int _line;

		public VisualizeEleEventArgs(int src, IVisuEle ele, int line, int code)
		{
			_SourcePId = src;
			_ele = ele;
			_line = line;
			_code = code;
		}

		public bool SamePId(int pid)
		{
			return _SourcePId == pid;
		}

		public bool NotSamePId(int pid)
		{
			return _SourcePId != pid;
		}

		public int ChangeCode()
		{
			return _code;
		}

		/// <summary>
		/// A null element acts as a wildcard and matches any element. NotSameVisuEle has no such
		/// rule, so when _ele is null and ele is not, both methods return true.
		/// </summary>
		public bool SameVisuEle(IVisuEle ele)
		{
			return _ele==null || _ele==ele;
		}

		public bool NotSameVisuEle(IVisuEle ele)
		{
			return _ele!=ele;
		}

	}

	public class SomeKeyDownEventArgs : System.EventArgs
	{
		public int _SourcePId;
		public KeyEventArgs _kea;

		public SomeKeyDownEventArgs(int src, KeyEventArgs kea)
		{
			_SourcePId = src;
			_kea = kea;
		}

		public bool SamePId(int pid)
		{
			return _SourcePId == pid;
		}

		public bool NotSamePId(int pid)
		{
			return _SourcePId != pid;
		}
	}

	public class SomeKeyPressEventArgs : System.EventArgs
	{
		public int _SourcePId;
		public KeyPressEventArgs _kpea;

		public SomeKeyPressEventArgs(int src, KeyPressEventArgs kpea)
		{
			_SourcePId = src;
			_kpea = kpea;
		}

		public bool SamePId(int pid)
		{
			return _SourcePId == pid;
		}

		public bool NotSamePId(int pid)
		{
			return _SourcePId != pid;
		}
	}

	/// <summary>
	/// The add, remove and raise members are all Synchronized on the instance. Subscriptions
	/// therefore cannot change while handlers run, and handlers run while that lock is held.
	/// </summary>
	public class GCadEventDispatcher
	{
		private VisualizeEleEventHandler _VisualizeEle;
		private SomeKeyDownEventHandler _SomeKeyDown;
		private SomeKeyPressEventHandler _SomeKeyPress;

		public GCadEventDispatcher()
		{
			_VisualizeEle = null;
			_SomeKeyDown = null;
			_SomeKeyPress = null;
		}

		public uint SaveSelectDBsItemNames()
		{
			uint code = 0;
			return code;
		}

		/// <summary>
		/// Raises only when there is at least one subscriber. The raise method checks again under
		/// the lock.
		/// </summary>
		public void OnVisualizeEle(object sender, VisualizeEleEventArgs ea)
		{
			if(_VisualizeEle != null)
				raise_VisualizeEle(sender, ea);
		}

		public void OnSomeKeyDown(object sender, SomeKeyDownEventArgs ea)
		{
			if(_SomeKeyDown != null)
				raise_SomeKeyDown(sender, ea);
		}

		public void OnSomeKeyPress(object sender, SomeKeyPressEventArgs ea)
		{
			if(_SomeKeyPress != null)
				raise_SomeKeyPress(sender, ea);
		}

		public virtual event VisualizeEleEventHandler VisualizeEle
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _VisualizeEle += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _VisualizeEle -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected virtual void raise_VisualizeEle(object o1, VisualizeEleEventArgs o2)
		{
			if(_VisualizeEle != null)
				_VisualizeEle(o1, o2);
		}

		public virtual event SomeKeyDownEventHandler SomeKeyDown
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _SomeKeyDown += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _SomeKeyDown -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected virtual void raise_SomeKeyDown(object o1, SomeKeyDownEventArgs o2)
		{
			if(_SomeKeyDown != null)
				_SomeKeyDown(o1, o2);
		}

		public virtual event SomeKeyPressEventHandler SomeKeyPress
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _SomeKeyPress += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _SomeKeyPress -= value; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected virtual void raise_SomeKeyPress(object o1, SomeKeyPressEventArgs o2)
		{
			if(_SomeKeyPress != null)
				_SomeKeyPress(o1, o2);
		}
	}

	/// <summary>
	/// Subclasses read settings from a viewer in Init and write them back in Apply. The static
	/// helpers convert between Color channels and reals in the 0..1 range.
	/// </summary>
	public abstract class GCadProperties
	{
		public abstract void Init(IViewBox viewer);

		public abstract void Apply(IViewBox viewer);

		/// <summary>
		/// Two colors are equal only when all four channels match, alpha included.
		/// </summary>
		public static bool EqualCol(ref Color a, ref Color b)
		{
			bool result;

			if(a.A == b.A && a.R == b.R && a.G == b.G && a.B == b.B)
			{
				result = true;
			}
			else
				result = false;

			return result;
		}

		/// <summary>
		/// Absolute tolerance of 0.01. For example, 0.5 and 0.505 are equal, while 0.5 and 0.52 are
		/// not.
		/// </summary>
		public static bool EqualTrp(double a, double b)
		{
			bool result;
			double dif = System.Math.Abs(a - b);

			if(dif < 0.01)
				result = true;
			else
				result = false;

			return result;
		}

		/// <summary>
		/// The three-channel overload yields an opaque color, alpha 255.
		/// </summary>
		public static Color FromArgb(double r,double g, double b)
		{
			Color result;
			Color c = Color.FromArgb(ToByte(r),ToByte(g),ToByte(b));
			result = c;

			return result;
		}

		public static Color FromArgb(double a, double r,double g, double b)
		{
			Color result;
			Color c = Color.FromArgb(ToByte(a),ToByte(r),ToByte(g),ToByte(b));
			result = c;

			return result;
		}

		/// <summary>
		/// Writes only R, G and B; alpha is dropped.
		/// </summary>
		unsafe public static void ToArgb(ref Color c, double *r,double *g,double *b)
		{
			*r = ToReal(c.R);
			*g = ToReal(c.G);
			*b = ToReal(c.B);
		}

		/// <summary>
		/// Scales by 256, truncates and clamps to 0..255. For example, 0.5 gives 128, 1.0 gives 256
		/// and is clamped to 255, and -0.2 gives -51 and is clamped to 0.
		/// </summary>
		public static int ToByte(double val)
		{
			int result = System.Math.Min(System.Math.Max((int) ((val) * 256.0), 0), 255);
			return result;
		}

		/// <summary>
		/// The inverse divides by 256, so 255 gives 0.99609375 and never 1.0. A round trip of 0.5
		/// through 128 returns 0.5 exactly.
		/// </summary>
		public static double ToReal(int val)
		{
			double d = ((double) (val))/256.0;
			return d;
		}
	}

	public class Point2D
	{
		/// <summary>
		/// True once any coordinate has been set since the last Reset. Constructors call Reset, so
		/// a new point starts out unchanged.
		/// </summary>
		protected bool _changed;
		protected double _x;
		protected double _y;

		public Point2D(double x, double y)
		{
			_x = x;
			_y = y;
			Reset();
		}

		public Point2D()
		{
			_x = 0;
			_y = 0;
			Reset();
		}

		public double X
		{
			get {return _x; }
			set {_x = value; _changed = true; }
		}

		public double Y
		{
			get {return _y; }
			set {_y = value; _changed = true; }
		}

		public bool Changed
		{
			get {return _changed;}
		}

		public void Reset()
		{
			_changed = false;
		}

		public void Set(double x, double y)
		{
			_x = x;
			_y = y;
			_changed = true;
		}

		unsafe public void Set(K2DP *p)
		{
			_x = p->mX;
			_y = p->mY;

			_changed = true;
		}

		public override string ToString()
		{
			// Three decimals per coordinate, for example [x=1.000;y=2.500]. The decimal separator
			// follows the current culture.
			string s = string.Format("[x={0:F3};y={1:F3}]",_x,_y);
			return s;
		}
	}

	public class Point3D : Point2D
	{
		protected double _z;

		public Point3D(double x, double y, double z)
			: base(x,y)
		{
			_z = z;
			Reset();
		}

		/// <summary>
		/// The implicit base() call zeroes X and Y and resets the flag before Z is set.
		/// </summary>
		public Point3D()
		{
			_z = 0;
			Reset();
		}

		public double Z
		{
			get {return _z; }
			set {_z = value; _changed = true; }
		}

		public void Set(double x, double y, double z)
		{
			_x = x;
			_y = y;
			_z = z;
			_changed = true;
		}

		unsafe public void Set(KV3 * p)
		{
			_x = p->mX;
			_y = p->mY;
			_z = p->mZ;
			_changed = true;
		}

		/// <summary>
		/// Copies the coordinates and then calls Normalize on the target, so the stored values can
		/// differ from X, Y and Z. ToK3DP copies them unchanged. Neither method clears the changed
		/// flag.
		/// </summary>
		unsafe public void ToKD3(KD3* p)
		{
			p->mX = _x;
			p->mY = _y;
			p->mZ = _z;
			p->Normalize();
		}

		unsafe public void ToK3DP(K3DP *p)
		{
			p->mX = _x;
			p->mY = _y;
			p->mZ = _z;
		} 

		public override string ToString()
		{
			string s = string.Format("[x={0:F3};y={1:F3};z={2:F3}]",_x,_y,_z);
			return s;
		}

	}

}
