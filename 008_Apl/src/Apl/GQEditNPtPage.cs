/*
 * Runs a table page for editing GKQNPt point lines and keeps a CAD view of them in step with the
 * table. AddDataBuffer creates a GQVisuPtsEle, and that object's buffer becomes the table's rows,
 * so the table and the visualization share one point list. Page events such as enabling input,
 * collection, line, selection and content changes, and leaving each send a VisualizeEle event
 * through the shared CAD event dispatcher. OnVisualizeEle listens on the same dispatcher and takes
 * line picks from other pages. The constructor subscribes to the dispatcher and BeforeDeletePage
 * unsubscribes.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using DBs;
using GCad;
using GSys;

namespace Apl
{
	public partial class GQEditNPtPage : GQTablePage
	{
		/// <summary>
		/// Filled on the first read of PicTextBox and then shared by all instances.
		/// </summary>
		private static GQPicTextBox _PicTextBox;

		/// <summary>
		/// One flag for all instances: ExecEnableUserInput sets it false and LeavingNPtPage sets it
		/// true again.
		/// </summary>
		private static bool _viewEnabled = true;

		/// <summary>
		/// Created in AddDataBuffer, and other members read it directly, so AddDataBuffer must have
		/// run before them.
		/// </summary>
		protected GQVisuPtsEle _VisuEle;

		
		public GQEditNPtPage ( GXmlElement xml ) : base ( xml )
		{
			_TypeOfItems = typeof ( GKQNPt );
			// Paired with RemoveDelegates in BeforeDeletePage; while subscribed, the dispatcher
			// holds a delegate to this page and keeps calling it.
			Module1.GetCadEvntDispatcher().VisualizeEle += new VisualizeEleEventHandler ( OnVisualizeEle );
		}

		public bool VisuEleReady
		{
			get
			{
				return _VisuEle.EleOk;
			}
		}
		// Properties
		public static GQPicTextBox PicTextBox
		{
			get
			{
				if ( _PicTextBox == null ) _PicTextBox = Module1.GetMainWnd().MainPicTextBox;
				return _PicTextBox;
			}
		}
		
		public static GQViewBox NPtViewToUse
		{
			// The main window's CAD service keeps the view and makes the shared NPt view box.
			get
			{
				return Module1.GetMainWnd().NPtViewToUse;
			}
			set
			{
				Module1.GetMainWnd().NPtViewToUse = value;
			}
		}
		
		public static bool NPtViewToUseEnabled
		{
			get
			{
				return _viewEnabled;
			}
		}
		
		public override void BeforeDeletePage()
		{
			RemoveDelegates ();
			base.BeforeDeletePage();
		}

		/// <summary>
		/// The index n is 1-based, as in the loops below, and the as cast yields null when the item
		/// is not a GKQNPt.
		/// </summary>
		public GKQNPt NPtAtn ( uint n )
		{
			return ValidObjAtn ( (int) n ) as GKQNPt;
		}

		public bool VisuNPts
		{
			get
			{
				return _VisuEle.VisuNPts;
			}
		}
		
		public uint Points
		{
			get
			{
				return _VisuEle.CountPoints;
			}
		}
		
		public override ActionCode this[ ActionId i ]
		{
			get
			{
				switch ( i )
				{
					case ActionId.AcIdProjToAct:
						// Projecting to the actual element needs NPt mode and a valid element, and
						// projecting to nominal needs NPt mode and valid nominal data; every other
						// action falls back to the base page.
						return VisuNPts && _VisuEle.EleOk ? ActionCode.AcCodeEnb : ActionCode.AcCodeDsb;
					case ActionId.AcIdProjToNom:
						return VisuNPts && _VisuEle.NomDataValid ? ActionCode.AcCodeEnb : ActionCode.AcCodeDsb;
				}
				return base[ i ];
			}
		}
		
		// Methods
		public override bool HandleMenuItemAction ( GSysMenuItem mi, GMenuItemActionInfo ai )
		{
			bool ret = true;
			switch ( ai.ActionId )
			{
				case ActionId.AcIdProjToAct:
					// Projects only the marked lines if any exist and otherwise all lines; the
					// bool result is ignored and the page is repainted either way.
					if ( MarkedItemsFound )
						ProjectMarkedNPtToAct ();
					else
						ProjectAllNPtToAct ();
					PaintAll ();
					break;
				case ActionId.AcIdProjToNom:
					if ( MarkedItemsFound )
						ProjectMarkedNPtToNom ();
					else
						ProjectAllNPtToNom ();
					PaintAll ();
					break;
				default:
					ret = base.HandleMenuItemAction ( mi, ai );
					break;
			}
			return ret;
		}

		public void DeleteEleData()
		{
			NewRAB();

			_VisuEle.DeleteAllPoints();
		}
		
		// Overrides
		protected override void ExecEnableUserInput()
		{
			// Brings the NPt view to the front before base input handling, then sends
			// NewCollection for the current active line.
			if ( VisuNPts ) NPtViewToUse.MakeTopPage ();
			base.ExecEnableUserInput ();

			_viewEnabled = false;
			DoVisualizeEle ( (int) CCId.NewCollection );
		}
		
		public override void CollectionChanged()
		{
			DoVisualizeEle ( (int) CCId.CollectionChanged );
		}
		
		public override void ObjectsChanged()
		{
			// Only a dirty active object sends an event, so edits that leave it clean cause no
			// redraw.
			if ( ActiveObjOk && ActiveObj.IsDirty )
				DoVisualizeEle ( (int) CCId.LineContentChanged );
		}
		
		public override void ActiveLineChanged()
		{
			base.ActiveLineChanged ();
			DoVisualizeEle ( (int) CCId.ActiveLineChanged );
		}
		
		public override void SelectionChanged()
		{
			DoVisualizeEle ( (int) CCId.SelectionChanged );
		}
		
		public override void Leaving()
		{
			LeavingNPtPage ();
		}
		
		public override void AddDataBuffer()
		{
			_VisuEle = new GQVisuPtsEle ();
			// The table and the visualization now hold the same buffer, so rows edited in the
			// table are the points that get drawn.
			TblObjects = _VisuEle.DataBuffer;
		}
		
		public bool ProjectAllNPtToAct()
		{
			// Returns false and projects nothing when the element is not ready or the page is not
			// in NPt mode.
			bool ok = _VisuEle.EleOk && VisuNPts;
			if ( ok )
			{
				for ( uint i = 1, last = Points; i <= last; i++ )
				{
					GKQNPt gnpt = NPtAtn ( i );
					_VisuEle.ProjToSurface ( gnpt, PtsProjModes.PtsProjToActEle );
					DoVisualizeEle ( (int) i, (int) CCId.LineContentChanged );
				}
			}
			return ok;
		}

		public bool ProjectAllNPtToNom()
		{
			bool ok = _VisuEle.NomDataValid && VisuNPts;
			if ( ok )
			{
				for ( uint i = 1, last = Points; i <= last; i++ )
				{
					GKQNPt gnpt = NPtAtn ( i );
					_VisuEle.ProjToSurface ( gnpt, PtsProjModes.PtsProjToNomEle );
					DoVisualizeEle ( (int) i, (int) CCId.LineContentChanged );
				}
			}
			return ok;
		}

		public bool ProjectMarkedNPtToAct()
		{
			bool ok = _VisuEle.EleOk && VisuNPts;
			if ( ok )
			{
				for ( uint i = 1, last = Points; i <= last; i++ )
				{
					GKQNPt gnpt = NPtAtn ( i );
					// Unmarked lines are left unchanged and send no event.
					if ( gnpt.Marked )
					{
						_VisuEle.ProjToSurface ( gnpt, PtsProjModes.PtsProjToActEle );
						DoVisualizeEle ( (int) i, (int) CCId.LineContentChanged );
					}
				}
			}
			return ok;
		}

		public bool ProjectMarkedNPtToNom()
		{
			bool ok = _VisuEle.NomDataValid && VisuNPts;
			if ( ok )
			{
				for ( uint i = 1, last = Points; i <= last; i++ )
				{
					GKQNPt gnpt = NPtAtn ( i );
					if ( gnpt.Marked )
					{
						_VisuEle.ProjToSurface ( gnpt, PtsProjModes.PtsProjToNomEle );
						DoVisualizeEle ( (int) i, (int) CCId.LineContentChanged );
					}
				}
			}
			return ok;
		}

		protected void LeavingNPtPage()
		{
			// Clears the points, resets the active line to 0 and sends Cleared while the page is
			// still waiting for the user, then reopens the shared view flag and hides the view.
			NewRAB ();
			_VisuEle.ClearPoints ();
			ActiveLine = 0;
			DoVisualizeEle ( (int) CCId.Cleared );

			_viewEnabled = true;
			NPtViewToUse.HidePage ();
		}
		
		/// <summary>
		/// A line picked in a CAD view of this page's points becomes the active line.
		/// </summary>
		public void OnVisualizeEle ( object sender, VisualizeEleEventArgs ea )
		{
			// Acts only on SelectLine events that pass SameVisuEle for this page's element and
			// NotSamePId for its PageId, with a line above 0.
			if ( ea.SameVisuEle ( _VisuEle ) && ea.NotSamePId ( PageId ) && ea.ChangeCode () == CCId.SelectLine && ea._line > 0 )
				ActiveLine = (uint) ea._line;
		}

		protected void RemoveDelegates()
		{
			Module1.GetCadEvntDispatcher().VisualizeEle -= new VisualizeEleEventHandler ( OnVisualizeEle );
		}
		
		protected void DoVisualizeEle ( int line, int code )
		{
			// Events go out only while the page is waiting for the user, so changes made at other
			// times are not sent.
			if ( WaitingForUser ) Module1.GetCadEvntDispatcher().OnVisualizeEle ( this, new VisualizeEleEventArgs ( PageId, _VisuEle, line, (CCId) code ) );
		}
		
		protected void DoVisualizeEle ( int code )
		{
			// Uses the current ActiveLine, which is 0 right after LeavingNPtPage.
			DoVisualizeEle ( (int) ActiveLine, code );
		}
	}
}
