/*
 * A named holder for any object, with a selection flag. Null names are stored as an empty string
 * everywhere, so hashing never meets null. Equality and hashing use the name alone. Sorting puts
 * items holding no object first, ordered by name. Items holding an object follow, ordered by the
 * object's type name and then by name.
 */
using System;
using System.Text ;

namespace GCad
{
  /*************************************************************************
  *                                                                       *
  *   class GCadItem.                                                     *
  *                                                                       *
  *************************************************************************/
  public class GCadItem : IComparable
  {
    string 		_name ;
    object		_item ;
    bool		_seld ;

    public GCadItem (string name,object item)
    {
      InitInst() ;
      // InitInst resets every field first, then the name and object given are stored over those
      // defaults.
      _name = (name != null) ? name : "" ;
      _item = item ;
    }
    public GCadItem (string name)
    {
      InitInst() ;
      _name = (name != null) ? name : "" ;
    }
    public GCadItem ()
    {
      // The condition is always false, so the name starts as the empty string.
      _name = (null != null) ? null : "" ;
      _item = null ;
      _seld = false ;
    }
    public string Name
    {
      get { return _name ; }
      set { _name = (value != null) ? value : "" ; }
    }
    public object Item
    {
      get { return _item ; }
      set { _item = value ; }
    }

    public bool Selected
    {
      get { return _seld ; }
      set { _seld = value ; }
    }

    public Type ItemType
    {
      get
      {
	Type		t = null ;
	object		o = _item ;

	if ( o != null )
	{
	  t = o.GetType() ;
	}
	return t ;
      }
    }
    public bool IsEmpty
    {
      get { return (_item == null) ; }
    }

    public override bool Equals (object obj)
    {
      GCadItem	cai = obj as GCadItem ;

      // Only names are compared, with ordinal ==, so two items holding different objects but the
      // same name are equal; this matches GetHashCode.
      return (cai != null && cai._name == _name) ;
    }
    public override int GetHashCode ()
    {
      return _name.GetHashCode() ;
    }
    public override string ToString ()
    {
      StringBuilder	s = new StringBuilder() ;

      s.Append("[") ;
      s.Append(_name) ;
      s.Append("]: ") ;
      object	o = _item ;
      if ( o != null )
      {
	object		oo = o ;
	// Only the held object's short type name is shown; a name "Axis" holding a double gives
	// "[Axis]: Double".
	s.Append(oo.GetType().Name) ;
      }
      else
      {
	s.Append("<null>") ;
      }
      return s.ToString() ;
    }
/**************
**
**    CompareTo ()
**
**************/
    public virtual int CompareTo (object obj)
    {
      GCadItem	cai = obj as GCadItem ;
      int	rslt ;
      string	nm ;

      if ( cai == null )
      {
	// A null argument or one that is not a GCadItem throws instead of being ordered.
	throw new ArgumentException("Object has wrong type") ;
      }
      object	rhs = cai._item ;
      // When neither item holds an object, the order comes from the names alone.
      if ( rhs == null && _item == null )
      {
	nm = cai._name ;
	return _name.CompareTo(nm) ;
      }
      if ( rhs == null )
      {
	// An empty item sorts before one that holds an object, so this one, which holds an object,
	// comes after.
	return 1 ;
      }
      if ( _item == null )
      {
	return -1 ;
      }
      // Only short type names are compared, so two types with the same simple name in different
      // namespaces tie and fall through to the names.
      rslt = ItemType.Name.CompareTo(cai.ItemType.Name) ;
      if ( rslt == 0 )
      {
	nm = cai._name ;
	rslt = _name.CompareTo(nm) ;
      }
      return rslt ;
    }
    void InitInst ()
    {
      _name = (null != null) ? null : "" ;
      _item = null ;
      _seld = false ;
    }
  }
}
