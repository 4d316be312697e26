/*
 * Scans a text template line by line, picking out fields enclosed in '#' pairs and runs of literal
 * characters. It records each one's position both as a character row and column and as a cell in a
 * grid of fields. SlcScanner drives a small state machine over the text. Fields become SlcToken
 * objects, stored by position and then sorted; literals become SlcLiteral objects in the order
 * they appear. Both token types share SlcTokenBase, whose equality, hash and ordering use only row
 * and column. SlcTableText separately holds a row, column and text read from XML attributes.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;

namespace CyveRio.DsgControls {

  /// <summary>
  /// Equality, hashing and ordering ignore Text, so two tokens at the same row and column count as
  /// the same key. SlcScanner relies on this to store fields in a Hashtable and to find them with a
  /// probe that has no text.
  /// </summary>
  internal abstract class SlcTokenBase : System.IComparable
  {
    private int _row;
    private int _col;
    private string _text;

    public SlcTokenBase( int row, int col, string text )
    {
      _row = row;
      _col = col;
      _text = text;
    }

    public int Row
    {
      get { return _row; }
    }

    public int Col
    {
      get { return _col; }
    }

    public string Text
    {
      get { return _text; }
    }

    public override bool Equals( object obj )
    {
      SlcToken token = (SlcToken)obj;
      return ( Row == token.Row && Col == token.Col );
    }

    public override int GetHashCode()
    {
      // Agrees with Equals because it uses only Row and Col; for example, row 2, column 5 hashes
      // to 2*991+5 = 1987.
      return Row * 991 + Col;
    }

    /// <summary>
    /// Orders row-major, first by Row and then by Col; SlcScanner.Tokens is in this order after
    /// sorting.
    /// </summary>
    public int CompareTo( object obj )
    {
      SlcToken token = (SlcToken)obj;

      // sort on row first
      if ( Row != token.Row )
      {
        return ( Row < token.Row ? -1 : 1 );
      }

      // if we get here, the rows are the same
      // sort on col
      if ( Col < token.Col )
      {
        return -1;
      }
      else if ( Col > token.Col )
      {
        return 1;
      }

      // if we get here, the cols are the same too
      return 0;
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();

      sb.Append( '[' );
      // Drops the first three characters of the class name, so SlcToken prints as 'Token' and
      // SlcLiteral as 'Literal'. With the two-digit padding below, a token at row 3, column 12 in
      // table cell 1, 2 reads [Token: 03, 12, <01, 02>] 'abc'.
      sb.Append( GetType().Name.Substring( 3 ) );
      sb.Append( ": " );
      sb.Append( Row.ToString("00") );
      sb.Append( ", " );
      sb.Append( Col.ToString("00") );
      sb.Append( this.FormatTable() );
      sb.Append( "] '" );
      sb.Append( Text );
      sb.Append( '\'' );

      return sb.ToString();
    }

    /// <summary>
    /// Lets subclasses add text after the position; the base adds nothing, so literals print
    /// without a table cell.
    /// </summary>
    protected virtual string FormatTable()
    {
      return string.Empty;
    }
  }

  /// <summary>
  /// A '#'-delimited field. TableRow and TableCol place it in the field grid; they stay 0 until the
  /// scanner sets them.
  /// </summary>
  internal class SlcToken : SlcTokenBase
  {
    private int _tblRow;
    private int _tblCol;

    public SlcToken( int row, int col )
      : this( row, col, string.Empty )
    {
    }

    public SlcToken( int row, int col, string text )
      : base( row, col, text )
    {
      _tblRow = 0;
      _tblCol = 0;
    }

    public int TableRow
    {
      get { return _tblRow; }
      set { _tblRow = value; }
    }

    public int TableCol
    {
      get { return _tblCol; }
      set { _tblCol = value; }
    }

    protected override string FormatTable()
    {
      StringBuilder sb = new StringBuilder();

      sb.Append( ", <" );
      sb.Append( TableRow.ToString("00") );
      sb.Append( ", " );
      sb.Append( TableCol.ToString("00") );
      sb.Append( ">" );

      return sb.ToString();
    }
  }

  internal class SlcLiteral : SlcTokenBase
  {
    public SlcLiteral( int row, int col, string text )
      : base( row, col, text )
    {
    }
  }

  internal class SlcScanner
  {
    private int _rows;
    private int _cols;

    private int _ovRows;
    private int _ovCols;

    private Hashtable _fields;
    private ArrayList _tokens;
    private ArrayList _literals;
    private bool _valid;
    /// <summary>
    /// Passed to IsLiteral to choose which characters may form a literal.
    /// </summary>
    private int _typ;

    public SlcScanner( string text, int typ )
    {
      _typ = typ;
      TryScan( text );
    }

    /// <summary>
    /// Resets every counter and collection before scanning. If Scan throws, the exception is
    /// written to the console and IsValid stays false.
    /// </summary>
    private void TryScan( string text )
    {
      // initialize fields
      _rows = 1;
      _cols = 1;

      _ovRows = 1;
      _ovCols = 1;

      _fields = new Hashtable();
      _literals = new ArrayList();
      _valid = false;

      try
      {
        Scan( text );
      }
      catch ( Exception ex )
      {
        Console.WriteLine( ex );
      }

      return;
    }

    public bool IsValid
    {
      get { return _valid; }
    }

    public int TableRows
    {
      get { return _rows; }
    }

    public int TableCols
    {
      get { return _cols; }
    }

    public int Rows
    {
      get { return _ovRows; }
    }

    public int Cols
    {
      get { return _ovCols; }
    }

    public System.Collections.IList Tokens
    {
      get { return _tokens; }
    }

    public System.Collections.IList Literals
    {
      get { return _literals; }
    }

    public SlcToken GetToken( int row, int col )
    {
      // Finds a field by the character row and column of its opening '#'. The probe token matches
      // because equality ignores text. Returns null when no field starts there.
      return _fields[ new SlcToken( row, col ) ] as SlcToken;
    }

    /// <summary>
    /// Runs a three-state machine. State 0 is between items, state 1 is inside a '#...#' field
    /// collecting text in sb1, and state 2 is inside a literal run collecting text in sb2. tblCol
    /// is the 1-based character position on the current line, while tblRow counts fields on the
    /// line, so it becomes each field's table column.
    /// </summary>
    private void Scan( string text )
    {
      // state machine variables
      int state = 0;
      int tblRow = 1;
      int tblCol = 0;

      int colStart = 0;

      StringBuilder sb1 = new StringBuilder();
      StringBuilder sb2 = new StringBuilder();

      foreach ( char ch in text )
      {
        tblCol ++;

        // are we at the end of a line?
        if ( ch == '\n' )
        {
          // save off the overall rows and cols
          _ovCols = Math.Max( tblCol - 1, _ovCols );
          tblCol = 0;

          if ( sb2.Length > 0 )
          {
            _literals.Add( new SlcLiteral( _ovRows, colStart, sb2.ToString() ) );
            sb2.Length = 0;
            state = 0;
          }

          _ovRows ++;

          // save off the rows and cols in the table
          if ( tblRow > 1 )
          {
            _rows ++;
          }
          _cols = Math.Max( _cols, ( tblRow - 1 ) );

          // reset the rows
          tblRow = 1;
        }

        switch ( state )
        {
          case 0:
            if ( ch == '#' )
            {
              sb1.Length = 0;
              colStart = tblCol;
              state = 1;
            }
            else
            {
              if ( IsLiteral( ch ) )
              {
                sb2.Length = 0;
                sb2.Append( ch );
                colStart = tblCol;
                state = 2;
              }
            }
            break;

          case 1:
            if ( ch == '#' )
            {
              // A closing '#' emits the field at the column of its opening '#'. _rows is 1 plus
              // the number of earlier lines holding fields, so it serves as the table row.
              SlcToken tok = new SlcToken( _ovRows, colStart, sb1.ToString() );
              tok.TableRow = _rows;
              tok.TableCol = tblRow;
              _fields[ tok ] = tok;

              tblRow ++;
              state = 0;
            }
            else
            {
              sb1.Append( ch );
            }
            break;
          case 2:
            if ( IsLiteral( ch ) )
            {
              sb2.Append( ch );
            }
            else
            {
              // Any non-literal character ends the run; a '#' ends it and opens a field at once.
              _literals.Add( new SlcLiteral( _ovRows, colStart, sb2.ToString() ) );
              sb2.Length = 0;
              state = 0;
              if ( ch == '#' )
              {
                sb1.Length = 0;
                colStart = tblCol;
                state = 1;
              }
            }
            break;
        }
      }

      // _rows started at 1 and went up after each line with fields, so this leaves the count of
      // such lines. Scanning is valid only if it ended between items. An unclosed field, or a
      // literal run that reaches the end of the text without a newline, leaves IsValid false and
      // that item unrecorded.
      _rows--;
      _valid = ( state == 0 );
      _tokens = new ArrayList( _fields.Values );
      _tokens.Sort();
    }

    /// <summary>
    /// Whitespace and '#' always end a literal; when _typ is below 2, lowercase letters end it too.
    /// </summary>
    private bool IsLiteral( char ch )
    {
      if ( _typ < 2 )
        return ( !Char.IsLower( ch ) && ch != '#' && !Char.IsWhiteSpace( ch ) );
      else
        return ( ch != '#' && !Char.IsWhiteSpace( ch ) );
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();

      sb.Append( "Rows: " );
      sb.Append( Rows );
      sb.Append( ", Table: (" );
      sb.Append( TableRows );
      sb.Append( ", " );
      sb.Append( TableCols );
      sb.Append( "), IsValid: " );
      sb.Append( IsValid );
      sb.Append( ",\n" );

      sb.Append( "-------------------------------------------------\n" );
      if ( _tokens.Count > 0 )
      {
        sb.Append( "Tokens:\n" );
        foreach ( SlcToken token in _tokens )
        {
          sb.Append( token );
          sb.Append( '\n' );
        }
        sb.Append( "-------------------------------------------------\n" );
      }
      
      if ( _literals.Count > 0 )
      {
        sb.Append( "Literals:\n" );
        foreach ( SlcLiteral lit in _literals )
        {
          sb.Append( lit );
          sb.Append( '\n' );
        }
        sb.Append( "-------------------------------------------------" );
      }
      
      return sb.ToString();
    }
  }

  /// <summary>
  /// Stores an individual text string within a table cell value.
  /// </summary>
  public class SlcTableText
  {
    private int _row;
    private int _col;
    private string _text = "";

    /// <summary>
    /// Constructor for creating a table entry from an XmlNode
    /// </summary>
    /// <param name="xn">The XmlNode that contains the entry information</param>
    public SlcTableText( XmlNode xn )
    {
      // Expects an element with Row, Col and Text attributes. A missing Row or Col yields an empty
      // string, which Convert.ToInt32 rejects with a FormatException; a node that is not an
      // element fails the cast.
      XmlElement node = (XmlElement)xn;
      _row = Convert.ToInt32( node.GetAttribute( "Row" ) );
      _col = Convert.ToInt32( node.GetAttribute( "Col" ) );
      _text = node.GetAttribute( "Text" );
    }

    /// <summary>
    /// Accessor for the row of this entry
    /// </summary>
    public int Row
    {
      get { return _row; }
      set { _row = value; }
    }

    /// <summary>
    /// Accessor for the column of this entry
    /// </summary>
    public int Col
    {
      get { return _col; }
      set { _col = value; }
    }

    /// <summary>
    /// Accessor for the text of this entry
    /// </summary>
    public string Text
    {
      get { return _text; }
      set { _text = value; }
    }
  }
}
