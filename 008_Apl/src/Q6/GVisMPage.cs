/*
 * Shows the selected point element in a four-pane layout: a polar, plane or linear plot at
 * top-left, a data box at top-right, and deviation and histogram controls below.
 * CadDoubleLinkVisualizeEle subscribes the page to element events and RemVisualizeEleDlg
 * unsubscribes it. Each event may replace the held element, and some change codes swap the
 * top-left plot and redraw. Six menu action ids read and set the element's projection and display
 * modes. A native buffer allocated at construction is passed to every CalculateAct call. GKQHis
 * wraps a native record pointer and exposes it as descriptor data.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Drareno.PlotControls;
using Drareno.PlotControls.Data;
using DBs;
using GSys;
using GTool;
using GOut;
using GGeo;
using GCad;
using Drareno.PlotControls.GToolMdlParserVC;
using Microsoft.VisualC;

namespace Q6
{
	public partial class GQVisuMeasPage : GSysTabPage
	{
		private GQVisuPtsEle		_VisuPtsEle;
		private QuadControl			_QuadControl;
		private GQVisuDataBox		_VisuDataBox;
		private DevControl			_DevControl;
		private HistControl			_HistControl;
		private LinearPlotControl	_LinearPlotControl;
		private PlaneControl		_PlaneControl;
		private PolarPlotControl	_PolarPlotControl;
		/// <summary>
		/// Allocated once in InitInst and handed to every CalculateAct call in this class.
		/// </summary>
		private unsafe K3DActPts*			_actpts;

		public GQVisuMeasPage(GXmlElement xml)
		{
			InitInst(xml);
		}

		public void CadDoubleLinkVisualizeEle()
		{
			// Each call adds one more handler, so repeated calls without RemVisualizeEleDlg would
			// run OnVisualizeEle several times per event.
			Module.wri().VisualizeEle += new VisualizeEleEventHandler(
				OnVisualizeEle);
		}

		public void RemVisualizeEleDlg()
		{
			Module.wri().VisualizeEle -= new VisualizeEleEventHandler(
				OnVisualizeEle);
		}

		/// <summary>
		/// Is null when the top-left pane is empty or holds something that is not a ControlBase,
		/// because of the as cast.
		/// </summary>
		public ControlBase TopLeft { get { return _QuadControl.TopLeft as ControlBase; }}
		public GQVisuPtsEle VisuPtsEle { get { return _VisuPtsEle; }}

		/// <summary>
		/// True only after OnVisualizeEle has stored an element that reports itself ready. It gates
		/// every menu, recalculation and update path here.
		/// </summary>
		public bool VisuPtsEleOk
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _VisuPtsEle != null && _VisuPtsEle.VisuEleReady; } 
		}

		[System.Runtime.CompilerServices.IndexerName("ActionEnabled")]
		public override ActionCode this[MenuActionId i]
		{
			get
			{
				// Stays 0 for ids not listed and whenever no ready element is held.
				ActionCode v = 0;

				if (VisuPtsEleOk)
				{
					switch ((int)i)
					{
					// Becomes Enabled when actual data is valid, and upgrades to Checked if
					// ProjToAct is also the current mode. With invalid data it is None even if
					// that mode is set.
					case 131:
						v = _VisuPtsEle.ActDataValid ? ActionCode.Enabled : 
							ActionCode.None;
						if (v == ActionCode.Enabled &&
							_VisuPtsEle.AutoProjMode == GQVisuPtsEle.ProjMode.ProjToAct)
							v = ActionCode.Checked;
						break;
					case 132:
						v = _VisuPtsEle.NomDataValid ? ActionCode.Enabled : 
							ActionCode.None;
						if (v == ActionCode.Enabled &&
							_VisuPtsEle.AutoProjMode == GQVisuPtsEle.ProjMode.ProjToNom)
							v = ActionCode.Checked;
						break;
					case 133:
						v = _VisuPtsEle.ActDataValid ? ActionCode.Enabled : 
							ActionCode.None;
						if (v == ActionCode.Enabled &&
							_VisuPtsEle.ReqMode == GVisuPoint.VisuMode.Coordinate)
							v = ActionCode.Checked;
						break;
					case 134:
						v = _VisuPtsEle.NomDataValid ? ActionCode.Enabled : 
							ActionCode.None;
						if (v == ActionCode.Enabled &&
							_VisuPtsEle.ReqMode == GVisuPoint.VisuMode.Deviation)
							v = ActionCode.Checked;
						break;
					// This case is inverted: it is Checked only when the mode is Unknown and
					// Enabled otherwise, so it never reports None.
					case 135:
						v = _VisuPtsEle.ReqMode != GVisuPoint.VisuMode.Unknown ? 
							ActionCode.Enabled : ActionCode.Checked;
						break;
					case 136:
						v = _VisuPtsEle.AutoProjMode != GQVisuPtsEle.ProjMode.ProjOff ? 
							ActionCode.Enabled : ActionCode.Checked;
						break;
					}
				}

				return v;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool HandleMenuItemAction(GSysMenuItem mi,
			GMenuItemActionInfo ai)
		{
			// Returns true without acting when the page is disabled or has no ready element. It
			// returns false only for an unknown id, after signalling no action.
			bool v = true;

			if (Enabled && VisuPtsEleOk)
			{
				switch (ai.ActionId)
				{
				case 131:
					_VisuPtsEle.AutoProjMode = GQVisuPtsEle.ProjMode.ProjToAct;
					break;
				case 132:
					_VisuPtsEle.AutoProjMode = GQVisuPtsEle.ProjMode.ProjToNom;
					break;
				case 133:
					_VisuPtsEle.ReqMode = GVisuPoint.VisuMode.Coordinate;
					break;
				case 134:
					_VisuPtsEle.ReqMode = GVisuPoint.VisuMode.Deviation;
					break;
				case 135:
					_VisuPtsEle.ReqMode = GVisuPoint.VisuMode.Unknown;
					break;
				case 136:
					_VisuPtsEle.AutoProjMode = GQVisuPtsEle.ProjMode.ProjOff;
					break;
				default:
					Module.wrl().SignalNoAction();
					v = false;
					break;
				}
			}

			return v;
		}

		public void UseEleDataText(string xmlstr)
		{
			// Null or empty text is ignored.
			if (xmlstr != null && xmlstr.Length > 0)
			{
				if (InvokeRequired)
				{
					object[] p = {xmlstr};
					// Invoke blocks until the UI thread has run ExecUseEleDataText.
					Invoke(new SimpleStringDlg(this.ExecUseEleDataText), p);
				}
				else ExecUseEleDataText(xmlstr);
			}
		}

		public override void MakeTopPage()
		{
			base.MakeTopPage();
			UpdChanges();
		}

		public void InitControls()
		{
			// All five collections are cleared while locked, and every lock is released
			// afterwards.
			LockAndClearAllControls();
			UnLockAllControls();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool ReCalculate()
		{
			// Short-circuits: CalculateAct is not called without a ready element.
			return VisuPtsEleOk && _VisuPtsEle.CalculateAct(_actpts);
		}

		public override void OnMouseDown(System.Windows.Forms.MouseEventArgs ea)
		{
			FocusInOnPage();
			base.OnMouseDown(ea);
		}

		private unsafe void InitInst(GXmlElement xml)
		{
			// State is read from XML before the controls and buffer exist.
			if (xml != null)
				ExecStateFromXmlDoc(xml);
			K3DActPts* mem = (K3DActPts*)Module.@new(136u);
			try
			{
				// A null allocation leaves _actpts null. If the call throws, the memory is deleted
				// and the exception is rethrown.
				_actpts = mem != null ? Module.unv(mem, 0u, 1u) : null;
			}
			catch
			{
				Module.delete(mem);
				throw;
			}

			_VisuDataBox		= new GQVisuDataBox(this);
			_DevControl			= new DevControl();
			_HistControl		= new HistControl();
			_LinearPlotControl	= new LinearPlotControl();
			_PlaneControl		= new PlaneControl();
			_PolarPlotControl	= new PolarPlotControl();
			_QuadControl		= new QuadControl();

			// Polar is only the default; a SelEleInst event may replace it.
			_QuadControl.TopLeft  = _PolarPlotControl;
			_QuadControl.TopRight = _VisuDataBox;
			_QuadControl.BottomLeft  = _DevControl;
			_QuadControl.BottomRight = _HistControl;

			_QuadControl.Dock = DockStyle.Fill;
			this.Controls.Add(_QuadControl);
		}

		private void LockAndClearAllControls()
		{
			_DevControl.Deviations.Locked = true;
			_HistControl.Deviations.Locked = true;
			_LinearPlotControl.Points.Locked = true;
			_PlaneControl.Points.Locked = true;
			_PolarPlotControl.Points.Locked = true;

			_DevControl.Deviations.Clear();
			_HistControl.Deviations.Clear();
			_LinearPlotControl.Points.Clear();
			_PlaneControl.Points.Clear();
			_PolarPlotControl.Points.Clear();
		}

		private void UnLockAllControls()
		{
			_DevControl.Deviations.Locked = false;
			_HistControl.Deviations.Locked = false;
			_LinearPlotControl.Points.Locked = false;
			_PlaneControl.Points.Locked = false;
			_PolarPlotControl.Points.Locked = false;
		}

		private unsafe void UpdChanges()
		{
			if (Enabled && VisuPtsEleOk)
			{
				// Controls update once before calculation and again only when CalculateAct returns
				// true, then the page repaints.
				UpdControls();
				if (_VisuPtsEle.CalculateAct(_actpts))
					UpdControls();
				Refresh();
			}
		}

		private void ExecUseEleDataText(string xmlstr)
		{
			_VisuDataBox.UseEleDataText(xmlstr);
		}

		private unsafe void OnVisualizeEle(Object sender, VisualizeEleEventArgs ea)
		{
			if (ea._ele != null)
			{
				// Any element that is not a GQVisuPtsEle sets the field to null through as, which
				// makes VisuPtsEleOk false.
				_VisuPtsEle = ea._ele as GQVisuPtsEle;
			}
			// Events carrying this page's own PId are ignored.
			if (ea.NotSamePId(PId) && VisuPtsEleOk)
			{
				switch (ea.ChangeCode())
				{
				case VisualizeEleEventArgs.ChangeCodes.SelEleInst:
					if (VisuPtsEleOk)
					{
						Module.xvh(_actpts);
						int plotToUse = _VisuPtsEle.PlotToUse;

						// The low four bits choose the top-left plot: 0 none, 1 polar, 2 plane,
						// anything else linear. Nonzero bits 4 to 7 turn DrawCurve off. For
						// example, 0x12 gives the plane plot with DrawCurve false.
						switch (plotToUse & 0xf)
						{
						case 0:
							_QuadControl.TopLeft = null;
							break;
						case 1:
							_QuadControl.TopLeft = _PolarPlotControl;
							break;
						case 2:
							_QuadControl.TopLeft = _PlaneControl;
							break;
						default:
							_QuadControl.TopLeft = _LinearPlotControl;
							break;
						}
						if (TopLeft != null)
							TopLeft.DrawCurve = (plotToUse & 0xf0) == 0;
						UpdControls();
						if (_VisuPtsEle.CalculateAct(_actpts))
							UpdControls();
						Refresh();
					}
					break;
				// These change codes are accepted but cause no update on this page.
				case VisualizeEleEventArgs.ChangeCodes.AddVisPt:
					break;
				case VisualizeEleEventArgs.ChangeCodes.UpdVeAll:
					UpdChanges();
					break;
				case VisualizeEleEventArgs.ChangeCodes.UpdVeNode:
					break;
				case VisualizeEleEventArgs.ChangeCodes.UpdQPnts:
					break;
				case VisualizeEleEventArgs.ChangeCodes.UpdObjMoved:           
					break;
				case VisualizeEleEventArgs.ChangeCodes.UpdObjRotated:         
					break;
				case VisualizeEleEventArgs.ChangeCodes.UpdCodAng:
					UpdChanges();
					break;
				case VisualizeEleEventArgs.ChangeCodes.UpdScale:
					break;
				case VisualizeEleEventArgs.ChangeCodes.UpdNomDataPath:
					UpdChanges();
					break;
				}
			}
		}
	}

	public class GKQHis : GQTblObj
	{
		/// <summary>
		/// Either passed in by the caller or allocated by the KQDBHrc constructor.
		/// </summary>
		private unsafe DBs.KQDBHis* _his;

		public unsafe GKQHis(DBs.KQDBHis* his)
		{
			_his = his;
		}

		public unsafe GKQHis(DBs.KQDBHrc* hrc)
		{
			DBs.KQDBHis* mem = (DBs.KQDBHis*)Module.@new(128u);
			try
			{
				// Uses the same pattern as InitInst: a null allocation leaves the pointer null,
				// and a throwing call deletes the memory and rethrows.
				_his = mem != null ? Module.aaod(mem, hrc, 1) : null;
			}
			catch
			{
				Module.delete(mem);
				throw;
			}
		}

		/// <summary>
		/// Reinterprets the record pointer as descriptor data, without any conversion.
		/// </summary>
		public override unsafe KADscData* DscData { get { return (KADscData*)_his; } }

		public override string GetAttrListXml()
		{
			return GQDscData.GetTypeAttrListXml(88);
		}

		private void InitInst()
		{
		}

		/// <summary>
		/// Only suppresses finalization; the record pointer is left untouched.
		/// </summary>
		public void __dtor()
		{
			System.GC.SuppressFinalize(this);
		}
	}

}
