using System.Linq;

namespace GSys
{
  /// <summary>
  ///  An interface between stuff and XML.
  /// </summary>
  public interface IXmlFormatted
  {

    /// <summary>
    ///  Read in your state from an xml doc.
    /// </summary>
    void StateFromXmlDoc(GXmlElement inxml);

    /// <summary>
    ///  Store your state into an xml doc.
    /// </summary>
    void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt);

  }; // end-public-interface-IXmlFormatted


}; // end-namespace-GSys
