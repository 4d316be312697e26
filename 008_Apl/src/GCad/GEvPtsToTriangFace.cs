/*
 * Keeps an ArrayList of section records, each holding a section number, a z value and a radius,
 * read back by position through an indexer named Sec.
 */
using System.Collections ;


namespace GCad
{
/****************************************************************
**                                                             **
**    class GEvPtsToTriangFace.                                **
**                                                             **
****************************************************************/
  public class GEvPtsToTriangFace
  {
    ArrayList 		_mySecAry ;

    public class SectionStruct
    {
      public int 	_secnbr ;
      public double 	_zval ;
      public double 	_actrad ;

      /// <summary>
      /// The two doubles are copied out of the pointers, so the record keeps no pointer; both
      /// pointers must address readable doubles.
      /// </summary>
      public unsafe SectionStruct (int snbr,double * z,double * rad)
      {
	_secnbr = snbr ;
	_zval   = * z ;
	_actrad = * rad ;
      }
      public SectionStruct ()
      {}
    }
    public GEvPtsToTriangFace ()
    {
      _mySecAry = new ArrayList() ;
    }
    /// <summary>
    /// IndexerName exposes the indexer as Sec to other .NET languages. An index at or past Count
    /// throws, and an entry that is not a SectionStruct comes back null.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Sec")]
    public SectionStruct this [uint n]
    {
      get { return _mySecAry[(int)n] as SectionStruct ; }
    }
  }

}
