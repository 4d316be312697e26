/*
 * Base for the plot data lists: it keeps the items in an ArrayList of PointBase objects, looks
 * them up by tag, tracks their selection and raises ValuesChanged and SelectionChanged. Setting
 * Locked holds the monitor of SyncRoot and turns notifications into pending flags. Unlocking
 * releases the monitor and raises each pending event once, so a batch of edits fires at most one
 * ValuesChanged and one SelectionChanged. Derived classes change _list directly and call
 * OnValuesChanged themselves.
 */
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Drareno.PlotControls.Data
{
  [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
  public abstract class ListBase
  {
    #region Private Members
    private bool _locked;
    private bool _valuesChanged;
    private bool _selectionChanged;
    #endregion
    
    #region Protected Members
    /// <summary>
    /// Every element must be a PointBase, since the lookup and selection methods cast each item to
    /// it.
    /// </summary>
    protected ArrayList _list;
    #endregion
    
    #region Constructors / Destructor
    public ListBase()
    {
      _locked = false;
      _valuesChanged = false;
      _selectionChanged = false;
      _list = new ArrayList();
    }
    #endregion
    
    #region ValuesChanged Event
    private event System.EventHandler ValuesChangedEvent;
    public event System.EventHandler ValuesChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        ValuesChangedEvent += value;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        ValuesChangedEvent -= value;
      }
    }
    #endregion
    
    #region SelectionChanged Event
    private event System.EventHandler SelectionChangedEvent;
    public event System.EventHandler SelectionChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        SelectionChangedEvent += value;
      }
      
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        SelectionChangedEvent -= value;
      }
    }
    #endregion
    
    #region Members
    public bool Locked
    {
      get
      {
        return _locked;
      }
      
      set
      {
        // Locked counts as set for this thread only while it also holds the monitor, so a second
        // thread that locks waits for the first to unlock, and its unlock without a lock does nothing.
        if(value != (_locked && Monitor.IsEntered(this.SyncRoot))) {
          if(value) {
            Monitor.Enter(this.SyncRoot);
            _locked = true;
            // The pending flags start clear for each locked batch.
            _valuesChanged = false;
            _selectionChanged = false;
          } else {
            // The monitor is released before the deferred events are raised, so handlers run
            // without holding SyncRoot, values first, then selection.
            Monitor.Exit(this.SyncRoot);
            _locked = false;
            if(_valuesChanged) {
              OnValuesChanged();
              _valuesChanged = false;
            }
            
            if(_selectionChanged) {
              OnSelectionChanged();
              _selectionChanged = false;
            }
          }
        }
      }
    }
    
    /// <summary>
    /// IsReadOnly and IsFixedSize are false: the list accepts additions and removals.
    /// </summary>
    public bool IsReadOnly
    {
      get
      {
        return false;
      }
    }
    
    public bool IsFixedSize
    {
      get
      {
        return false;
      }
    }
    
    public bool IsSynchronized
    {
      get
      {
        return _list.IsSynchronized;
      }
    }
    
    public int Count
    {
      get 
      {
        return _list.Count;
      }
    }

    public object SyncRoot
    {
      get
      {
        return _list.SyncRoot;
      }
    }
    #endregion

    #region Event handling
    /// <summary>
    /// While locked, the event is only recorded, to be raised by the Locked setter on unlock.
    /// </summary>
    protected void OnValuesChanged()
    {
      if(!_locked) {
        if(ValuesChangedEvent != null)
          ValuesChangedEvent(this, System.EventArgs.Empty);
      } else
        _valuesChanged = true;
    }
    
    protected void OnSelectionChanged()
    {
      if(!_locked) {
        if(SelectionChangedEvent != null)
          SelectionChangedEvent(this, System.EventArgs.Empty);
      } else
        _selectionChanged = true;
    }
    #endregion
                                                
    #region Methods
    /// <summary>
    /// Linear search returning the first item with the tag, or null.
    /// </summary>
    protected PointBase Lookup(int tag)
    {
      foreach(PointBase pt in _list) {
        if(pt.Tag == tag)
          return pt;
      }
      
      return null;
    }
    
    /// <summary>
    /// Absent tags are ignored and raise no event.
    /// </summary>
    public void RemoveByTag(int tag)
    {
      PointBase pt = Lookup(tag);
      if(null != pt) {
        _list.Remove(pt);
        OnValuesChanged();
      }
    }
    
    public void SetTagSelected(int tag, bool sel)
    {
      PointBase pt = Lookup(tag);
      // SelectionChanged is raised only when the flag actually changes.
      if(null != pt && pt.Selected != sel) {
        pt.Selected = sel;
        OnSelectionChanged();
      }
    }
    
    public bool IsTagSelected(int tag)
    {
      PointBase pt = Lookup(tag);
      return (null != pt) ? pt.Selected : false;
    }
    
    /// <summary>
    /// The index must be valid; ArrayList throws ArgumentOutOfRangeException otherwise.
    /// </summary>
    public void SetSelected(int index, bool sel)
    {
      PointBase pt = (PointBase)_list[index];
      if(pt.Selected != sel) {
        pt.Selected = sel;
        OnSelectionChanged();
      }
    }

    public bool IsSelected(int index)
    {
      PointBase pt = (PointBase)_list[index];
      return pt.Selected;
    }
    
    /// <summary>
    /// Raises SelectionChanged even if nothing was selected.
    /// </summary>
    public void ClearSelected()
    {
      foreach(PointBase pt in _list)
        pt.Selected = false;
      OnSelectionChanged();
    }

    public void Clear()
    {
      _list.Clear();
      // Raises ValuesChanged even for a list that was already empty.
      OnValuesChanged();
    }
    
    public void RemoveAt(int index)
    {
      _list.RemoveAt(index);
      OnValuesChanged();
    }
    
    public void CopyTo(System.Array array, int index)
    {
      throw new System.NotSupportedException();
    }
    #endregion
  }
}
