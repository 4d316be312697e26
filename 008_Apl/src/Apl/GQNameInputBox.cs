/*
 * A text input dialog that takes its title and info text from native KString buffers before the
 * form is shown. The ShowOk overloads turn the dialog result into true when it is OK.
 */
using System;
using System.Data.OracleClient;
using System.Windows.Forms;
using DBs;

namespace Apl
{
	public partial class GQNameInputBox : GQTextInputBox
	{
		public GQNameInputBox()
		{
		}
		/// <summary>
		/// Der anzuzeigende Titel des gesamtes InputBoxes
		/// </summary>
		public override string Title 
		{
			set 
			{
				this.Text = value;
			}

		}

		public override string Info
		{
			set 
			{
				_InfoText.Text = value;
			}
		}

		public unsafe bool ShowOk(KString *info, KString *title)
		{
			return Show(info,title) == DialogResult.OK;
		}

		public unsafe bool ShowOk(TypeId.QDaTy typ, KString *name, int idx, KString *title)
		{
			return ShowOk((int)typ.ToUC(),'O',name,idx,title);
		}

		public unsafe bool ShowOk(DBsU u, DBs.TypeId.QDaTy typ, KString *name, int idx, KString *title)
		{
			return Show((int)u,(int)typ,name,idx,title) == DialogResult.OK;
		}
    
		/// <summary>
		/// Both strings are read from the aS bytes up to the first zero byte, so each KString must
		/// be valid and zero-terminated.
		/// </summary>
		public new unsafe DialogResult Show(KString *info, KString *title)
		{
			byte *a;
			a = info->aS;
			this.Info = new String((sbyte*)a);
			a = title->aS;
			this.Title = new String((sbyte*)a);
			return base.ShowForm();
		}
	}
}
