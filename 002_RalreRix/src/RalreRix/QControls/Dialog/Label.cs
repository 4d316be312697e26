/*
 * A Windows Forms label for the dialog designer that adds language-dependent texts and tooltips,
 * an export name, decimal format settings and a data binding, all grouped for the designer's
 * property grid. Its displayed Text is worked out in UpdateLang: a system string is loaded through
 * the database manager when Content is long enough, and otherwise the LanguageText entry for a
 * language code is used. Setting Content or LanguageText refreshes Text with the active language.
 * A static list of property names is built once, shared by every instance and exposed through
 * RefList. The IDialog members Location and Size forward to the control's own properties.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Design;
using RalreRix.QDesigner;
using DC = CyveRio.DsgControls;
using Util = CyveRio.DsgControls.Util;

namespace RalreRix.QControls.Dialog
{
	[TypeConverter(typeof(PropertyConverter)), 
   Designer (typeof(QLabelDesigner))]   
  public class Label : System.Windows.Forms.Label, IDialog
	{
    /// <summary>
    /// Filled once in the static constructor and returned by RefList, so every Label shares this
    /// same list instance and a change made through one control is seen by all of them.
    /// </summary>
    private static ArrayList refList;
    private DC.LanguageContainer lngC = new CyveRio.DsgControls.LanguageContainer();
    private DC.LanguageContainer lngT = new CyveRio.DsgControls.LanguageContainer();
    private string selLang = "de";
    private string xpoName = "";
    private string helpKwd = "";
    private string decimalLength;
    private string decimalPlaces;
    private BindTo bindTo;
    private bool xpoNameResolution;
    private bool parseValue = true;
    private string content;
		
    static Label(){
      refList = new ArrayList();
      refList.Add("Anchor");
      refList.Add("AutoSize");
      refList.Add("BackColor");
      refList.Add("BindTo");
      refList.Add("BorderStyle");
      refList.Add("Content");
      refList.Add("DecimalLength");
      refList.Add("DecimalPlaces");
      refList.Add("DsgName");
      refList.Add("Font");
      refList.Add("ForeColor");
      refList.Add("LanguageText");
      refList.Add("Location");
      refList.Add("ParseValue");
      refList.Add("Size");
      refList.Add("TabIndex");
      refList.Add("TextAlign");
      refList.Add("ToolTipText");
      refList.Add("Visible");
      refList.Add("XpoName");
      refList.Add ("XpoNameResolution");
      refList.Add ("HelpKwd");
    }

    public Label(){
      // BindTo is created for the runtime type, so a subclass gets a binding for its own type
      // rather than for Label.
      bindTo = new BindTo (this.GetType());
      this.Height = 21;
      this.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
    }

    [ Description("Content of Label (i.e. HLP:AUTZER)"), Category ("Quindos specific") ]
    public string Content
    {
      get { return content; }
      set { 
        content = value;
        UpdateText ();
      }
    }

    [ Category ("Quindos specific"), Description("DsgName") ]
	  public string DsgName
    {
      // Reads and writes the name of the component's Site, so it needs a sited control, as in the
      // designer; without a Site both accessors throw.
      get{ return this.Site.Name; }
      set
      {
        // A name already used by another component in the same container is refused: a message is
        // shown and the old name stays.
        if (this.Site.Container.Components [value] != null)
        {
          System.Windows.Forms.MessageBox.Show(value.ToString()+Util.GetLng(" already exists!"));
          return;
        }
        this.Site.Name = value;
      }
    }

    [ Description("HelpKeyword"), Category ("Quindos specific") ]
    public string HelpKwd
    {
      get { return helpKwd; }
      set{ helpKwd = value;}
    }

    [TypeConverter(typeof(DC.LngTextConverter)), Category("Quindos specific"),
    Description ("sprachabhängige Texte"), 
	  Editor (typeof(DC.NullEditor), typeof(UITypeEditor))]	
    public DC.LanguageContainer LanguageText
    {
      get{ return lngC; }
      set{ lngC = value; UpdateText(); }		
    }

    [TypeConverter(typeof(DC.LngTextConverter)),
    Category("Quindos specific"),
    Editor (typeof(DC.NullEditor), typeof(UITypeEditor)),
    Description ("sprachabhängige ToolTips")]
    public DC.LanguageContainer ToolTipText
    {
      get{ return lngT; }
      set{ lngT = value; }		
    }

    [ Category ("Quindos specific"), Description("Export Name für Process Instructions") ]
    public string XpoName
    {
      get{ return xpoName; }
      set
      {
        // xpo starts as the requested name and is passed by reference; when XpoNameValid returns
        // false, whatever it leaves in xpo is stored instead of the input.
        string xpo = value;
        xpoName = Util.XpoNameValid(value, ref xpo) ? value : xpo;
      }
    }

    [ Category ("Quindos specific"), Description ("Name Resolution for Export Name") ]
    public bool XpoNameResolution
    {
      get{return xpoNameResolution; }
      set{ xpoNameResolution = value; }
    }

    [ Category ("Quindos specific"), Description ("if false, values will not formatted")]
    public bool ParseValue
    {
      get { return parseValue; }
      set { parseValue = value; }
    }

    [ Description("DecimalLength"), Category ("Quindos specific") ]
    public string DecimalLength
    {
      get { return decimalLength; }
      set
      { 
        // Blank or whitespace-only input clears the setting to null.
        if (string.IsNullOrEmpty (value.Trim ()))
        {
          decimalLength = null;
          return;
        }
        // Parsing and reformatting normalizes the number, e.g. " 007 " becomes "7"; text that is
        // not an int makes Convert.ToInt32 throw, and the old value stays.
        decimalLength = Convert.ToString(Convert.ToInt32 (value)); 
      }
    }

    [ Category ("Quindos specific"), Description("DecimalPlaces") ]
    public string DecimalPlaces
    {
      get{ return decimalPlaces; }
      set
      { 
        if (string.IsNullOrEmpty (value.Trim ()))
        {
          decimalPlaces = null;
          return;
        }
        // Same normalization as DecimalLength: blank clears to null, and " 03 " is stored as "3".
        decimalPlaces = Convert.ToString (Convert.ToInt32 (value)); 
      }
    }

    [Browsable (false)]
    public string SelectedLanguage
    {
      get{ return selLang; }
      set{ selLang = value; }
    }

    [Browsable (false)]
    public ArrayList RefList{ get {return refList;} }

    [Browsable (false)]
    public BindTo BindTo
    {
      get {return bindTo; }
      set { bindTo = value; }
    }

    private void UpdateText ()
    {
      // Uses the globally active language from Util, not SelectedLanguage.
      UpdateLang (Util.ActiveLng);
    }

    public void UpdateLang (string lng)
    {
      // Null Content or Content shorter than five characters is not used as a database key; Text
      // then comes from LanguageText for the given language code.
      if (content == null || content.Length < 5)
      {
        Text = lngC.Text (lng);
        return;
      }

      try
      {
        // Longer Content, e.g. "HLP:AUTZER" with ten characters, is looked up as a system string;
        // any exception from the lookup falls back to the language text, so the label still shows
        // text when the lookup fails.
        Text = Designer.DatabaseManager.LoadSysStringFromDBs (content);        
      }
      catch
      {
        Text = lngC.Text (lng);
      }
    }

    public void PropertyValueChanged (PropertyValueChangedEventArgs e)
    {
    }

    /// <summary>
    /// Explicit IDialog members that forward to the inherited control properties.
    /// </summary>
    System.Drawing.Point IDialog.Location
    {
      get{return this.Location; }
      set{this.Location = value; }
    }

    System.Drawing.Size IDialog.Size
    {
      get{return this.Size; }
      set{this.Size = value; }
    }
  }
}
