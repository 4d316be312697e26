/*
 * Keeps a single process-wide table of GCadItem entries, each stored as both key and value, and
 * raises Changed after each add, removal, clear or explicit Update. The indexer finds an entry by
 * name through a probe item, Clear(Type), GetTypes and GetItems(Type) sort entries by the runtime
 * type of their Item, and GetNames and GetTypes return duplicate-free lists. Unselect changes
 * entries without raising Changed, so a caller that needs listeners to redraw follows it with
 * Update.
 */
namespace GCad {

  using System ;
  using System.Collections ;

  // GCadDb
  public class GCadDb {

    #region Events
    /// <summary>
    /// Raised with EventArgs.Empty; handlers run on the thread that changed the table.
    /// </summary>
    public event EventHandler Changed ;
    #endregion

    #region Static Initializer
    /// <summary>
    /// Runs once before first use, so Instance is never null.
    /// </summary>
    static GCadDb() {
      _instance = new GCadDb() ;
    }
    #endregion

    #region Properties
    public static GCadDb Instance {
      get { return _instance ; }
    }

    public GCadItem this[string name] {
      get {
        // The probe carries only the name; it finds a stored entry only if GCadItem equality and
        // hashing treat it as equal to that entry, and the lookup yields null when nothing
        // matches.
        GCadItem item = new GCadItem( name, null ) ;
        return _table[item] as GCadItem ;
      }
    }
    #endregion

    #region Constructors
    private GCadDb() {
      // Initial capacity of 1024 buckets; the table still grows past that.
      _table = new Hashtable( 1024 ) ;
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// A null type selects the entries whose Item is null, since both sides of the comparison are
    /// null then.
    /// </summary>
    public virtual void Clear( Type type ) {
      // Matches are collected first and removed afterwards, because changing a Hashtable while
      // enumerating its Values makes the enumerator throw.
      ArrayList keys = new ArrayList() ;
      IEnumerator iter = _table.Values.GetEnumerator() ;
      if( iter.MoveNext() ) {
        do {
          GCadItem item = iter.Current as GCadItem ;
          Type t ;
          if( item.Item == null )
            t = null ;
          else
            t = item.Item.GetType() ;
          // Exact type match: an Item of a derived type is not removed for its base type.
          if( t == type )
            keys.Add( item ) ;
        } while( iter.MoveNext() ) ;
      }
      iter = keys.GetEnumerator() ;
      if( iter.MoveNext() ) {
        do {
          _table.Remove( iter.Current ) ;
        } while( iter.MoveNext() ) ;
      }
      // Raised even when no entry matched.
      OnChanged() ;
    }

    public virtual void Clear() {
      if( _table.Count > 0 ) {
        // Changed fires here only when something was actually removed.
        _table.Clear() ;
        OnChanged() ;
      }
    }

    public virtual void Add( GCadItem item ) {
      // Hashtable.Add throws on a duplicate key, so an equal entry is taken out first; this also
      // makes the new instance the stored key and value.
      if( _table.Contains( item ) )
        _table.Remove( item ) ;
      _table.Add( item, item ) ;
      OnChanged() ;
    }

    /// <summary>
    /// A missing item is ignored and raises no event.
    /// </summary>
    public virtual void Remove( GCadItem item ) {
      if( _table.Contains( item ) ) {
        _table.Remove( item ) ;
        OnChanged() ;
      }
    }

    public void Unselect() {
      IEnumerator iter = _table.Values.GetEnumerator() ;
      if( iter.MoveNext() ) {
        do {
          GCadItem item = iter.Current as GCadItem ;
          // Changed is not raised.
          item.Selected = false ;
        } while( iter.MoveNext() ) ;
      }
    }

    public void Update() {
      OnChanged() ;
    }

    public ICollection GetNames() {
      ArrayList names = new ArrayList() ;
      IEnumerator iter = _table.Values.GetEnumerator() ;
      if( iter.MoveNext() ) {
        do {
          GCadItem item = iter.Current as GCadItem ;
          // ArrayList.Contains is a linear scan, so this costs quadratic time in the number of
          // entries.
          if( !names.Contains( item.Name ) )
            names.Add( item.Name ) ;
        } while( iter.MoveNext() ) ;
      }
      return names ;
    }

    public ICollection GetTypes() {
      ArrayList types = new ArrayList() ;
      IEnumerator iter = _table.Values.GetEnumerator() ;
      if( iter.MoveNext() ) {
        do {
          GCadItem item = iter.Current as GCadItem ;
          Type itemTyp;
          {
            if( item.Item == null )
              itemTyp = null;
            else
              itemTyp = item.Item.GetType();
          }
          // Entries with a null Item add nothing to the type list.
          if( ( itemTyp != null ) && !types.Contains( itemTyp ) ) {
            types.Add( itemTyp ) ;
          }
        } while( iter.MoveNext() ) ;
      }
      return types ;
    }

    public IDictionary GetItems( Type type ) {
      GCadItem item ;
      IEnumerator iter ;
      // SortedList with no comparer orders keys through IComparable, so GCadItem must implement it
      // or the first comparison throws.
      SortedList list = new SortedList() ;
      iter = _table.Values.GetEnumerator() ;
      if( iter.MoveNext() ) {
        do {
          item = iter.Current as GCadItem ;
          Type itemTyp;
          if( item.Item == null )
            itemTyp = null;
          else
            itemTyp = item.Item.GetType();

          if( itemTyp == type ) {
            list.Add( item, item ) ;
          }
        } while( iter.MoveNext() ) ;
      }
      return list ;
    }

    public IDictionary GetItems() {
      // Returns a sorted copy; later changes to the table do not show in it.
      return new SortedList( _table ) ;
    }
    #endregion

    #region Protected Methods
    protected void OnChanged() {
      if( Changed != null )
        Changed( this, EventArgs.Empty ) ;
    }
    #endregion

    #region Private Fields
    private static GCadDb _instance ;
    private Hashtable _table ;
    #endregion
  }
}
