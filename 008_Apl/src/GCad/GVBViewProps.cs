/*
 * A view-box mode for editing display properties: profile colors, transparencies and scale,
 * quadrant point and axis sizes, and evaluation-shape settings. Menu actions load, save or reset
 * profiles, and most of them then reload the shared dialog page so it shows the new values.
 * OnActivate stores a reset profile that action 49 loads back, and OnDeActivate erases the
 * evaluation shape. The _activated flag is shared state: Apply and SetScale reload the dialog only
 * while the mode is active. GetDscCnt and GetDscObj expose the three data objects that the dialog
 * edits.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Apl;
using GSys;
using OCAS;

namespace GCad
{
	public partial class GVBViewProps : GVBPnts
	{
		/// <summary>
		/// Selection mode read from Viewer on activation; Init sets it to 0.
		/// </summary>
		public int _selMode;
		/// <summary>
		/// True from OnActivate until OnDeActivate.
		/// </summary>
		public bool _activated;


		/// <summary>
		/// Group that ClearLayoutView reselects once and then drops.
		/// </summary>
		public GShapeGroup _grp;
		private bool bixo;


		public GVBViewProps(GQBaseViewBox cvb) : base(cvb)
		{
			Init();
		}

		public override void HandleMenuItemAction(ActionId acId)
		{
			// The action id is offset by 8, so case 0 is ActionId 8. Cases that break reload the
			// dialog page below; cases that return skip that reload.
			switch ((int)acId - 8)
			{
				// ActionId 8. This reloads either the standard default profile or the named
				// profile, then ReDraw rebuilds the points and shapes from the reloaded data.
				case 0:
					if (ViewBox.ProfilData.ProfilType == GCadProfilData.ActivePropTypes.PRPSTD)
					{
						GPropsXmlFormat.LoadDefaultProfile(ViewBox);
					}
					else
					{
						GPropsXmlFormat.LoadProfile(ViewBox, ViewBox.ProfilData.ProfilName.Value);
					}
					ReDraw();
					break;
				case 5:
					if (ViewBox.ProfilData.ProfilType == GCadProfilData.ActivePropTypes.PRPSTD)
					{
						GPropsXmlFormat.SaveDefaultProfile(ViewBox);
						return;
					}
					GPropsXmlFormat.SaveProfile(ViewBox, ViewBox.ProfilData.ProfilName.Value);
					return;
				case 38:
					GPropsXmlFormat.LoadDefaultProfileDrarenoStd(ViewBox);
					break;
				// ActionId 57. This loads the reset profile and closes the dialog, so there is no
				// page to reload.
				case 49:
					GPropsXmlFormat.LoadResetProfile(ViewBox);
					ViewBox.CloseDialog();
					return;
				case 53:
					ViewBox.CloseDialog();
					return;
				// Cases 215 to 218 are ActionIds 223 to 226. Each sets a point-length or
				// axis-length flag to false or true and redisplays only the affected points.
				case 215:
					QdsPntsData.SetPntLen(false);
					DisplayQdsPts();
					break;
				case 216:
					QdsPntsData.SetPntLen(true);
					DisplayQdsPts();
					break;
				case 217:
					QdsPntsData.SetCSYLen(false);
					DisplayTmpPts();
					break;
				case 218:
					QdsPntsData.SetCSYLen(true);
					DisplayTmpPts();
					break;
				default:
					return;
			}
			GCadStatic.DialogPage.ReloadData();
			(GCadStatic.DialogPage as GSysDialogPage).MustUpdate();
		}

		public override void OnActivate()
		{
			_selMode = Viewer.SelectionMode;
			_activated = true;

			// Runs before any edit, so that LoadResetProfile in case 49 goes back to the settings
			// as they were on entry.
			GPropsXmlFormat.SaveResetProfile(ViewBox);

			this.SetScale();
			UpdateColorImg();

			// The shape is drawn only if at least one of the two evaluation display flags is set.
			if (ViewBox.EvaPntsData.WCT || ViewBox.EvaPntsData.ASF)
			{
				DrawEvaShape();
				ViewBox.ReFresh(false);
			}
		}

		public override bool OnDeActivate()
		{
			RemoveEvaShape();

			_activated = false;
			ViewBox.ReFresh(false);

			return true;
		}

		/// <summary>
		/// Copies settings field by field from another box into this box's profile, quadrant point
		/// and evaluation data. Nothing is redrawn here. Callers that need the new colors on screen
		/// must redraw separately.
		/// </summary>
		public unsafe void Apply(GQViewBox box)
		{
			GCadProfilData profile = box.ProfilData;

			ViewBox.ProfilData.BackColor = profile.BackColor;
			ViewBox.ProfilData.SelectionColor = profile.SelectionColor;
			ViewBox.ProfilData.HilightColor = profile.HilightColor;
			ViewBox.ProfilData.PartColor = profile.PartColor;
			ViewBox.ProfilData.GroupColor = profile.GroupColor;
			ViewBox.ProfilData.RemainColor = profile.RemainColor;
			ViewBox.ProfilData.PartTrnsp = profile.PartTrnsp;
			ViewBox.ProfilData.GroupTrnsp = profile.GroupTrnsp;
			ViewBox.ProfilData.RemainTrnsp = profile.RemainTrnsp;
			ViewBox.ProfilData.ImageScale = profile.ImageScale;
			ViewBox.ProfilData.Material = profile.Material;

			// Apply QdsPnts

			GCadQdsPntsData qds = box.QdsPntsData;

			QdsPntsData.qdsPntLen = qds.qdsPntLen;
			QdsPntsData.qdsPntWdt = qds.qdsPntWdt;

			QdsPntsData.qdsPntArr = qds.qdsPntArr;
			QdsPntsData.qdsPntColor = qds.qdsPntColor;
			QdsPntsData.tmpPntColor = qds.tmpPntColor;

			QdsPntsData.CsyAxiSize = qds.CsyAxiSize;
			QdsPntsData.CsyXColor = qds.CsyXColor;
			QdsPntsData.CsyYColor = qds.CsyYColor;
			QdsPntsData.CsyZColor = qds.CsyZColor;
			QdsPntsData.CsyFitUse = qds.CsyFitUse;
			QdsPntsData.CsyTxtUse = qds.CsyTxtUse;

			// Apply EvaPnts
			GCadEvaPntsData eva = box.EvaPntsData;

			ViewBox.EvaPntsData.oTol = eva.oTol;
			ViewBox.EvaPntsData.uTol = eva.uTol;
			ViewBox.EvaPntsData.warn = eva.warn;
			ViewBox.EvaPntsData.ClrNam = eva.ClrNam;
			ViewBox.EvaPntsData.magni = eva.magni;
			ViewBox.EvaPntsData.freq = eva.freq;
			ViewBox.EvaPntsData.TxtFlag = eva.TxtFlag;

			ViewBox.EvaPntsData.SPK = eva.SPK;
			ViewBox.EvaPntsData.SPC = eva.SPC;
			ViewBox.EvaPntsData.WCT = eva.WCT;
			ViewBox.EvaPntsData.ASF = eva.ASF;

			ViewBox.EvaPntsData.LVL = eva.LVL;

			ViewBox.EvaPntsData.LevBlack = eva.LevBlack;
			ViewBox.EvaPntsData.LevVals = eva.LevVals;

			if (_activated)
			{
				GCadStatic.DialogPage.ReloadData();
				(GCadStatic.DialogPage as GSysDialogPage).MustUpdate();
			}
		}

		/// <summary>
		/// Returning false leaves mouse presses unhandled in this mode.
		/// </summary>
		public override bool HandleMouseDown(MouseEventArgs e)
		{
			return false;
		}

		public void ReloadDialogData()
		{
			GCadStatic.DialogPage.ReloadData();
			(GCadStatic.DialogPage as GSysDialogPage).MustUpdate();
		}

		public GCadProfilData ProfilData
		{
			get
			{
				return ViewBox.ProfilData;
			}
		}

		public GCadEvaPntsData EvaPntsData
		{
			get
			{
				return ViewBox.EvaPntsData;
			}
		}

		/// <summary>
		/// Only stores the flag in bixo. It is marshalled as a one-byte boolean.
		/// </summary>
		public bool DoRadCor
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return bixo;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				bixo = value;
			}
		}

		public override uint GetDscCnt()
		{
			return 3U;
		}

		/// <summary>
		/// Index 1 gives the profile and 2 gives the quadrant point data. Any other index,
		/// including 0 and 3, falls through to the evaluation data.
		/// </summary>
		public override GKQDBUVS GetDscObj(uint n)
		{
			if (n == 1U)
				return this.ViewBox.ProfilData;
			if (n == 2U)
				return this.QdsPntsData;
			return this.ViewBox.EvaPntsData;
    	}

    	/// <summary>
    	/// Shows a wait cursor while the shape is removed or rebuilt, then restores the arrow
    	/// cursor.
    	/// </summary>
    	public void DrawEvaShape()
		{
			ViewBox.SetWaitCrs();

			if (!ViewBox.EvaPntsData.ASF && !ViewBox.EvaPntsData.WCT)
			{
				RemoveEvaShape();
			}
			else
			{
				DisplayEvaShape(true);
			}

			ViewBox.SetArrowCrs();
		}

		public unsafe void RemoveEvaShape()
		{
			// The shape is erased only when both the entry and its shape exist, but the pool entry
			// is cleared in every case.
			if (QdsPtsPool.EvaShape != null && QdsPtsPool.EvaShape.EShape != null)
				Viewer.Erase((KOCAISShape*)QdsPtsPool.EvaShape.EShape);

			QdsPtsPool.EvaShape = null;
		}

		// Commands

		public void ChgToACN()
		{
			this.ViewBox.ProfilData.PropType = GCadProfilData.ActivePropTypes.PRPACN;
			GCadStatic.DialogPage.ReloadData();
			(GCadStatic.DialogPage as GSysDialogPage).MustUpdate();
		}

		public void ChgToMDL()
		{
			ViewBox.ProfilData.PropType = GCadProfilData.ActivePropTypes.PRPMDL;
			GCadStatic.DialogPage.ReloadData();
			(GCadStatic.DialogPage as GSysDialogPage).MustUpdate();
		}

		public unsafe void ClearLayoutView()
		{
			// Backcolor

			Color bc = this.ViewBox.ProfilData.BackColor;
			// Each color channel is scaled to the 0 to 1 range. For example, R = 255 gives 1.0 and
			// G = 51 gives 0.2.
			double b = (double)(uint)(bc.B) / 255.0, g = (double)(uint)(bc.G) / 255.0, r = (double)(uint)(bc.R) / 255.0;

			Module1.ViewSetBackground(*(int*)((ulong)this.ViewBox.View + 4UL), ((Quantity_TypeOfColor)0), r, g, b);

			// Erase TempPntsss

			TmpPtsPool.ClearPnts();
			this.DisplayTmpPts();

			this.ViewBox.ShapeSelChanged();

			// Reselects the stored subgroup once, then clears _grp so a later call does not select
			// it again.
			var cg = this._grp;

			if (cg != null)
				this.ViewBox.SelectSubgroup(cg.Group);

			this._grp = null;

			// Both temporary shapes are erased if present and their pool entries are then nulled,
			// so they are not erased twice.
			if (TmpPtsPool.EvaShape != null && TmpPtsPool.EvaShape.EShape != null)
				Viewer.Erase((KOCAISShape*)TmpPtsPool.EvaShape.EShape);

			TmpPtsPool.EvaShape = null;

			if (TmpPtsPool.GeoShape != null && TmpPtsPool.GeoShape.Shape != null)
				Viewer.Erase((KOCAISShape*)TmpPtsPool.GeoShape.Shape);

			TmpPtsPool.GeoShape = null;

			ViewBox.UpdateSelection();
			ViewBox.ReFresh(false);
		}

		public void SetScale()
		{
			Size sz = ViewBox.ClientSize;
			// The profile scale is derived from the current client width and height.
			ViewBox.ProfilData.SetScale(sz.Width, sz.Height);

			if (_activated)
			{
				GCadStatic.DialogPage.ReloadData();
				(GCadStatic.DialogPage as GSysDialogPage).MustUpdate();
			}
		}

    	/// <summary>
    	/// Clears both display flags and reloads the dialog. It does not erase an evaluation shape
    	/// that is already drawn.
    	/// </summary>
    	public void NoEvaShape()
		{
			ViewBox.EvaPntsData.ASF = false;
			ViewBox.EvaPntsData.WCT = false;

			GCadStatic.DialogPage.ReloadData();
			(GCadStatic.DialogPage as GSysDialogPage).MustUpdate();
		}

		private void Init()
		{
			this._activated = false;
			this._selMode = 0;
		}

		private void UpdateSelectionMode()
		{
		}

		/// <summary>
		/// Runs in a fixed order: classify the points against the evaluation data, update them,
		/// rebuild the shape and the point displays, and refresh once at the end.
		/// </summary>
		private void ReDraw()
		{
			//Classify shapes

			QdsPtsPool.QdsPntAry.UpdateEvaData(this.ViewBox.EvaPntsData);

			//Update shapes

			QdsPtsPool.UpdatePnts(this.ViewBox.EvaPntsData, GenPntsData);

			DrawEvaShape();

			DisplayQdsPts();

			DisplayTmpPts();

			ViewBox.ReFresh(false);
		}
	}
}
