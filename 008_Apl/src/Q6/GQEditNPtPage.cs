using System.Collections.Generic;
using System.Windows.Forms;

using DBs;
using GCad;
using GSys;

namespace Q6
{
	public partial class GQEditNPtPage : Q6.GQTablePage
	{
		private static GQPicTextBox _PicTextBox;

		private static GQViewBox _NPtViewPage = null;
		private static GQViewBox _NPtViewToUse;
		private static bool _viewEnabled = true;

		protected GQVisuPtsEle _VisuEle;

		
		public GQEditNPtPage ( GXmlElement xml ) : base ( xml )
		{
			TypeOfItems = typeof ( GKQNPt );
			// The handler is removed in RemoveDelegates before the page is deleted.
			wri.VisualizeEle += new VisualizeEleEventHandler ( OnVisualizeEle );
		}

		public bool VisuEleReady
		{
			get
			{
				return _VisuEle.VisuEleReady;
			}
		}
		// Properties
		public static GQPicTextBox PicTextBox
		{
			get
			{
				if ( _PicTextBox == null ) _PicTextBox = wrf.MainQPicTextBox;
				return _PicTextBox;
			}
		}
		
		public static GQViewBox NPtViewToUse
		{
			get
			{
				// A view whose control no longer exists is dropped, so the getter falls back to
				// the shared view page.
				if ( _NPtViewToUse != null && !wrf.ControlFound ( _NPtViewToUse.PId ) )
					_NPtViewToUse = null;
				return _NPtViewToUse != null ? _NPtViewToUse : _NPtViewPage;
			}
			set
			{
				_NPtViewToUse = value;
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
				return _VisuEle.Points;
			}
		}
		
		public override ActionCode this[ MenuActionId i ]
		{
			get
			{
				switch ( i )
				{
					case MenuActionId.ProjectNPtToAct:
						// Projection is offered only for nominal point lists whose target data is
						// valid.
						return VisuNPts && _VisuEle.ActDataValid ? ActionCode.ActionEnabled : ActionCode.ActionDisabled;
					case MenuActionId.ProjectNPtToNom:
						return VisuNPts && _VisuEle.NomDataValid ? ActionCode.ActionEnabled : ActionCode.ActionDisabled;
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
				case (int) MenuActionId.ProjectNPtToAct:
					// Marked points take precedence; with none marked, every point is projected.
					if ( MarkedItemsFound )
						ProjectMarkedNPtToAct ();
					else
						ProjectAllNPtToAct ();
					PaintAll ();
					break;
				case (int) MenuActionId.ProjectNPtToNom:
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

			_VisuEle.DeleteEleData();
		}
		
		// Overrides
		public override void ExecEnableUserInput()
		{
			// The view is brought to the top before input is enabled. The shared flag is then
			// cleared and the primary visualization sent.
			if ( Visualize ) NPtViewToUse.MakeTopPage ();
			base.ExecEnableUserInput ();

			_viewEnabled = false;
			DoVisualizeEle ( (int) VisuCode.Primary );
		}
		
		public void CreateNPtViewPage()
		{
			if ( _NPtViewPage == null )
			{
				// The view page is created once and shared by all pages; it starts hidden.
				_NPtViewPage = wrf.AddViewBox ( "MeasNPTView", null, CntnrIdx.ViewCont, true );
				_NPtViewPage.HidePage ();
			}
		}
		
		public override void CollectionChanged()
		{
			DoVisualizeEle ( (int) VisuCode.Remove );
		}
		
		public override void ObjectsChanged()
		{
			if ( ActiveObjOk && ActiveObj.IsDirty )
				DoVisualizeEle ( (int) VisuCode.Modified );
		}
		
		public override void ActiveLineChanged()
		{
			base.ActiveLineChanged ();
			DoVisualizeEle ( (int) VisuCode.MakeActual );
		}
		
		public override void SelectionChanged()
		{
			DoVisualizeEle ( (int) VisuCode.Select );
		}
		
		public override void Leaving()
		{
			LeavingNPtPage ();
		}
		
		public override void AddDataBuffer()
		{
			_VisuEle = new GQVisuPtsEle ();
			// The table and the visu element share one buffer, so table edits are seen directly by
			// the visu element.
			TblObjects = _VisuEle.DataBuffer;
		}
		
		public bool ProjectAllNPtToAct()
		{
			bool ok = _VisuEle.ActDataValid && VisuNPts;
			if ( ok )
			{
				// The loop is 1-based and the count is read once; with zero points it does not
				// run.
				for ( uint i = 1, last = Points; i <= last; i++ )
				{
					GKQNPt gnpt = NPtAtn ( i );
					_VisuEle.ProjNPtToAct ( gnpt, true );
					DoVisualizeEle ( (int) i, (int) VisuCode.Modified );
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
					_VisuEle.ProjNPtToNom ( gnpt, true );
					DoVisualizeEle ( (int) i, (int) VisuCode.Modified );
				}
			}
			return ok;
		}

		public bool ProjectMarkedNPtToAct()
		{
			bool ok = _VisuEle.ActDataValid && VisuNPts;
			if ( ok )
			{
				for ( uint i = 1, last = Points; i <= last; i++ )
				{
					GKQNPt gnpt = NPtAtn ( i );
					// Unmarked points are skipped and not redrawn.
					if ( gnpt.Marked )
					{
						_VisuEle.ProjNPtToAct ( gnpt, true );
						DoVisualizeEle ( (int) i, (int) VisuCode.Modified );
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
						_VisuEle.ProjNPtToNom ( gnpt, true );
						DoVisualizeEle ( (int) i, (int) VisuCode.Modified );
					}
				}
			}
			return ok;
		}

		protected void LeavingNPtPage()
		{
			// Points are cleared and the active line reset before DeleteAll is sent. The view page
			// hidden here must already exist from CreateNPtViewPage.
			NewRAB ();
			_VisuEle.ClearPoints ();
			ActiveLine = 0;
			DoVisualizeEle ( (int) VisuCode.DeleteAll );

			_viewEnabled = true;
			_NPtViewPage.HidePage ();
		}
		
		protected void RemoveDelegates()
		{
			wri.VisualizeEle -= new VisualizeEleEventHandler ( OnVisualizeEle );
		}
		
		protected void DoVisualizeEle ( int line, int code )
		{
			// Visualization events are sent only while the page waits for user input.
			if ( WaitingForUser ) wri.OnVisualizeEle ( this, new VisualizeEleEventArgs ( PId, _VisuEle, line, code ) );
		}
		
		protected void DoVisualizeEle ( int code )
		{
			// Uses the current active line as the target line.
			DoVisualizeEle ( (int) ActiveLine, code );
		}
	}
}
