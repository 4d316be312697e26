/*
 * Keeps a list of registered GQDBsView objects that removal, lookup and refresh all scan in
 * insertion order, and relays five kinds of UI notifications to subscribers. Each public On...
 * method has a handler signature and passes sender and arguments unchanged to a synchronized
 * raise_ method, which fires its event only when it has subscribers.
 */
namespace Apl {
	using System.Windows.Forms;
	using System.Collections;
	using System.Runtime.CompilerServices;
	using DBs;
	
	public class GQDBsEvntDispatcher {
		//任务表视图
		private	ArrayList	_DBsViews;
	#region 事件定义
		public delegate void __Delegate_DBsObjChanged(object sender, DBsObjChangedEventArgs ea); // 添加删除对象事件
		public delegate void __Delegate_AttnObjChanged(object sender, GSys.TreeViewSelectChangedEventArgs ea); // 选择改变
		public delegate void __Delegate_DBsObjDoubleClick(object sender, DBsObjDoubleClickedEventArgs ea); // 双击任务表
		public delegate void __Delegate_StartIp(object sender, StartIpEventArgs ea); // 通知开始执行指令
	#endregion
		/// <summary>
		/// The list must exist before AddDBs or any scan runs, so it is created here through
		/// InitInst.
		/// </summary>
		public GQDBsEvntDispatcher() {
			InitInst();
		}
		public void AddDBs(GQDBsView v) {
			_DBsViews.Add(v);
		}
		/// <summary>
		/// Removes only the first view whose PId matches. Returns false for an empty list or no
		/// match. Example: PIds 3,5 and pid 5 means 3 fails with idx 1 &lt; 2, so the loop
		/// continues, then 5 matches and is removed, giving true.
		/// </summary>
		public bool RemoveDBs(int pid) {
			int view = _DBsViews.Count;
			if (view != 0) {
				int idx = 0;
				GQDBsView DBsView = null;
				while (true) { // 循环开始
					DBsView = _DBsViews[idx++] as GQDBsView;
					// A match falls through to the removal below. A miss either continues or, at
					// the last entry, ends with false.
					if (DBsView.PId == pid) {
						//correspond
					} else if (idx < view) {
						continue; //current loop
					} else {
						return false; //no remove
					}
					_DBsViews.Remove(DBsView);
					break; //loop over
				} //remove	//loop over
				return true; //CD remove
			} //DBsViews count
			return false; //no remove
		} //RemoveDBsView
		/// <summary>
		/// First registered view of unit u, or null.
		/// </summary>
		public GQDBsView FindDBsView(DBsU u) {
			foreach (GQDBsView v in _DBsViews) {
				if (v.DBsUnit == u) {
					return v;
				}
			}
			return null;
		}
	#region 自定义事件处理
		// 通知视图比较添加和删除对象
		public event DscObjChangedEventHandler DscObjChanged;
		/// <summary>
		/// Synchronized locks on this instance, so the five raise_ methods share one lock and never
		/// run their handlers at the same time. The null check skips the call when nothing is
		/// subscribed.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void raise_DscObjChanged(object sender, DscObjChangedEventArgs ea) {
			if (DscObjChanged != null) {
				DscObjChanged(sender, ea);
			}
		}
		public void OnDscObjChanged (object sender, DscObjChangedEventArgs ea) {
			raise_DscObjChanged(sender, ea);
		}
		// 通知选择改变
		public event __Delegate_AttnObjChanged AttnObjChanged;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void raise_AttnObjChanged(object sender, GSys.TreeViewSelectChangedEventArgs ea) {
			if (AttnObjChanged != null) {
				AttnObjChanged(sender, ea);
			}
		}
		public void OnTreeViewSelectChanged (object sender, GSys.TreeViewSelectChangedEventArgs ea) {
			raise_AttnObjChanged(sender, ea);
		}
		// 通知对象改变
		public event DBsObjChangedEventHandler DBsObjChanged;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void raise_DBsObjChanged(object sender, DBsObjChangedEventArgs ea) {
			if (DBsObjChanged != null) {
				DBsObjChanged(sender, ea);
			}
		}
		public void OnDBsObjChanged (object sender, DBsObjChangedEventArgs ea) {
			raise_DBsObjChanged(sender, ea);
		}
		// 通知双击任务表
		public event DBsObjDoubleClickedEventHandler DBsObjDoubleClicked;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void raise_DBsObjDoubleClick(object sender, DBsObjDoubleClickedEventArgs ea) {
			if (DBsObjDoubleClicked != null) {
				DBsObjDoubleClicked(sender, ea);
			}
		}
		public void OnDBsObjDoubleClicked(object sender, DBsObjDoubleClickedEventArgs ea) {
			raise_DBsObjDoubleClick(sender, ea);
		}
		// 通知执行指令
		public event StartIpEventHandler StartIp;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void raise_StartIp(object sender, StartIpEventArgs ea) {
			if (StartIp != null) {
				StartIp(sender, ea);
			}
		}
		public void OnStartIp(object sender, StartIpEventArgs ea) {
			raise_StartIp(sender, ea);
		}
	#endregion

		/// <summary>
		/// Skips read-only views. The return value counts all registered views, including the
		/// skipped ones.
		/// </summary>
		public uint VerifyDBsViews () {
			int view = _DBsViews.Count;
			for (int idx = 0; idx < view; ++idx) {
				GQDBsView DBsView = _DBsViews[idx] as GQDBsView;
				if (!DBsView.IsReadOnly) {
					if (DBsView.TreeDataNode != null)
						DBsView.TreeDataNode.UpdateAllData();
					DBsView.UpdateView();
					DBsView.SortAllData();
				}
			}
			return (uint)view;
		}
		private void InitInst () {
			// A capacity of 16 is only a starting size; the ArrayList grows past it.
			_DBsViews = new ArrayList(16);
		}
	}
}
