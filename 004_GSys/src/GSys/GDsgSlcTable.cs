/*
 * Provides a selectable table control built on BindableTable. Reading XML state applies the base
 * control state first and the design data second, and writing runs in the opposite order. UpdImm
 * starts true, and bind info can override it before the bound data is arranged. Dirty reports
 * whether a data-source object is attached. Click raises an execute action on the dialog page.
 * Entering the control makes its page the focus page, and leaving it asks the page to update.
 */
#pragma warning disable CS0108
#region imports

using System;
using System.Windows.Forms;

#endregion

namespace GSys
{
	//--------- GSys.GDsgSlcTable ---------

	public class GDsgSlcTable : BindableTable
	{

		#region statics

		/// <summary>
		/// Built once by the static constructor from the IdProp names.
		/// </summary>
		private static GXmlEnumProps _Props;
		private enum IdProp
		{
			PIdDrawGrid,
			PIdDistance,
			PIdTableStyle
		};

		static GDsgSlcTable ()
		{
			InitStatic ();
		}

		#endregion

		#region fields

		#endregion

		#region contructors

		public GDsgSlcTable (GXmlElement xml)
		{
			// InitInst runs before the XML is read, so values from the document override the
			// defaults. On any failure the control is disposed and the exception rethrown.
			try	{
				InitInst ();
				ExecStateFromXmlDoc (xml);
				} catch {
				Dispose (true);
				throw;
				}
			}

		public GDsgSlcTable ()
		{
			try	{
				InitInst ();
				} catch {
				Dispose (true);
				throw;
				}
			}

		#endregion

		#region private instance methods

		private void InitInst ()
			{
			// Immediate update is the default until UseBindInfo reads the attribute.
			UpdImm = true;
			}

		#endregion

		#region private statics

		private static void InitStatic ()
			{
			_Props = new GXmlEnumProps ();
			_Props.Props = System.Enum.GetNames (typeof(IdProp));
			}

		#endregion

		#region instance properties & methods

		public override bool Dirty
			{
			// True whenever a data-source object is attached, whether or not anything has changed.
			// No setter is overridden here.
			get { return DscObj != null; }
			}

		private bool _Dirty;

		//--- virtual instance methodss

		public override string GetValue (out bool ok, out bool b, out double v, out int i)
			{
			ok = false;
			b = false;
			v = 0.0;
			i = 0;

			return null;
			}

		public override bool SetValue (double v,
										string s,
										string t
										)
			{
			// Ignores all three arguments and reports success.
			return true;
			}

		public override void ClearControlData ()
		{
		}

		public override void Reload ()
		{
		}

		/// <summary>
		/// Mirror of ExecStateToXmlDoc: control state, then the design data.
		/// </summary>
		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
		    base.ExecStateFromXmlDoc(inxml);
		    DsgData.StateFromXmlDoc(inxml);
		}
		protected override void ExecStateToXmlDoc (GXmlElement inxml,
															NumberFormat fmt
															)
		{
			// Design data is written before the control state, the reverse of the reading order.
			DsgData.StateToXmlDoc (inxml, fmt);
			base.ExecStateToXmlDoc (inxml, fmt);
			}

		/// <summary>
		/// UpdImm defaults to true when the bind info does not set it; the bound data is loaded either way.
		/// </summary>
		public override void UseBindInfo (GXmlElement bixml)
		{
			if (bixml != null)
				UpdImm = bixml.GetBoolAttr ("UpdImm", true);
			LoadBoundData ();
		}
		public override bool SaveBoundData ()
		{
			// The result of saving ItemDesc is passed through: false when SaveString fails,
			// otherwise true.
			if (!SaveString (ItemDesc))
				{
				return false;
				}

			return true;
			}

		public override	void LoadBoundData ()
			{
			// Arranges only when both bind info and a data-source object are present.
			if (Bound)
				Arrange ();
			}

		#endregion

		#region OnXXX methods

		protected override void OnEnter (EventArgs ea)
			{
			// Runs before base.OnEnter, so the page already has focus when Enter subscribers see
			// the event.
			SelectThisControl ();
			base.OnEnter (ea);
			}

		protected override void OnHelpRequested
								(HelpEventArgs ea)
			{
			// Handled is set from the help call before the base raises HelpRequested.
			ea.Handled = ShowHelpForControl ();
			base.OnHelpRequested (ea);
			}

		protected override void OnLeave (EventArgs ea)
			{
			// The page is asked to update before the base raises Leave.
			MustUpdate ();
			base.OnLeave (ea);
			}

		protected override void OnClick(EventArgs ea)
		{
		// The action is tagged as a button-click origin with the Execute id and handed to the
		// dialog page together with the bind info. This requires a dialog page.
		GMenuItemActionInfo ai = new GMenuItemActionInfo(MenuItemActionBy.ByOnButtonClick);
		ai.ActionId = ActionId.AcIdExecute;
		DialogPage.HandleButtonAction (BindInfo, ai);
		base.OnClick(ea);

		}

		#endregion
		}

	}
#pragma warning restore CS0108
