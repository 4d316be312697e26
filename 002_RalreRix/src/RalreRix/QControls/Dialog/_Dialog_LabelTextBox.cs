/*
 * Defines a designer-hosted dialog control derived from CyveRio.DsgControls.LabelTextBox, plus an
 * IBindable naming the properties a binding may target for that type. The control adds
 * Quindos-specific properties: a site name guarded against duplicates, an export name passed
 * through Util.XpoNameValid, and language containers for label and tooltip text. It also exposes a
 * static list of property names through RefList. UpdateLang copies one language's text from the
 * label container into the inherited label.
 */
using System;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Collections;    
using CyveRio.DsgControls;
using RalreRix.QDesigner;


namespace RalreRix.QControls.Dialog
{
  #region classLabelTextBoxBindable
  public class LabelTextBoxBindable : IBindable
  {
    //BindTo
    private string[]  _bindings = new string[]
      {
        //common properties
        "Descriptor","HelpUrl","ObjIndex","NameResolution",
        "UpdImm","MultiString","MultiDelimiter", "Position","Brackets","Quotes","Apostrophes",        
        //individual properties
        "IsEnabled"
      };
    public LabelTextBoxBindable()
    {}

    public Type Type
    {
      get{return typeof(LabelTextBox);}
    }
    
    public IList Bindings
    {
      // A string array used as IList is fixed-size. Callers can read or overwrite entries, but Add
      // or Remove throws NotSupportedException.
      get{return _bindings;}          
    }
  }
  #endregion

  [Designer(typeof(RalreRix.QDesigner.QControlDesigner)),TypeConverter(typeof(PropertyConverter))]
  public class LabelTextBox : CyveRio.DsgControls.LabelTextBox, IDialog
  {
    #region instancedata
	// detailled comment see QControlDesigner.PostFilterProperties !!!!!

	// new entry: adding properties to this list is done automatically by the init of form (formAppData.PopulateDynDlg())
	// no more copy / paste by user (and format of list has changed!)
    protected static ArrayList refList;


	// an XPO reference can be bound to visibility of LabelTextBox
    protected BindTo bindTo;
	


    protected bool xpoNameResolution = false;

    /// <summary>
    /// The static constructor runs once before first use, so every LabelTextBox shares the one
    /// refList, and anything appended to it later shows up for all instances.
    /// </summary>
    static LabelTextBox()
    {
      refList = new ArrayList();

      //IBindable
      refList.Add("Anchor");

      // new entries in version 2:
      refList.Add("LabelBackColor");

      refList.Add("TextBackColor");

      refList.Add("BindTo");



      refList.Add("BorderStyle");
      refList.Add("DsgName");
      refList.Add("ForeColor");
      refList.Add("InputPatternType");
      refList.Add("Location");
      refList.Add("Size");
      refList.Add("TabIndex");
      refList.Add("TabStop");
      refList.Add("TextAlign");   
      refList.Add("LabelTextAlign");
      refList.Add("ToolTipText");      

      refList.Add("Visible");
      refList.Add("XpoName");
      refList.Add("XpoNameResolution");
      refList.Add("HelpKwd");
      refList.Add("ReadOnly");

      refList.Add("PasswordChar");
      refList.Add("LabelWidth");   

      refList.Add("LabelText");

      refList.Add("LabelFont");

      refList.Add("TextFont");
      
    }

    protected LanguageContainer lngC = new LanguageContainer();
    protected LanguageContainer lngT = new LanguageContainer();
    protected LanguageContainer lngL = new LanguageContainer();
    /// <summary>
    /// selLang only backs SelectedLanguage; UpdateLang takes its language as an argument instead.
    /// </summary>
    protected string selLang = "de";




    protected string xpoName = "";

    protected string inputPatternType = "None";
    protected string helpKwd = "";

    #endregion
    
    #region constructor
    public  LabelTextBox():base()
    {
      // GetType gives the runtime type, so a subclass instance hands BindTo its own type rather
      // than LabelTextBox.
      bindTo = new BindTo(this.GetType());     
    } 
    #endregion

    #region properties

    // new from Version 3
    [Category("Quindos specific"),Description("DsgName")]
    public string DsgName
    {
      // Both accessors dereference Site, so the control must be sited in a designer or they throw
      // NullReferenceException.
      get { return Site.Name; }
      set 
      {
        // The container's name indexer finds any component already using the name. In that case
        // the user sees a message and the current name is kept.
        if(Site.Container.Components[value]!= null)
        {
            MessageBox.Show(value.ToString()+Util.GetLng(" already exists!"));
            return;
        }
        Site.Name = value;
        }
    }

    [Category("Quindos specific"),Description("HelpKeyword")]
    public string HelpKwd
    {
      get { return helpKwd; }
      set { helpKwd = value; }
    }



        [Browsable(false)]
    public LanguageContainer LanguageText
    {
		// LanguageText wraps lngC, a container separate from lngL behind LabelText and lngT behind
		// ToolTipText.
		get{return lngC;}
      set {lngC = value;}
    }




      // for tool tip text
    [Category("Quindos specific"),Description("sprachabhängige ToolTips"), Editor(typeof(NullEditor),typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(LngTextConverter))]
    public LanguageContainer ToolTipText
    {
      get{return lngT;}
      set {lngT = value;}
    }




    [Category("Quindos specific"),Description("Export Name für Process Instructions")]
    public string XpoName
    {
      get{return xpoName;}
      set
      {
        // v1 starts as the input and is passed by ref. If XpoNameValid returns true the input is
        // stored; otherwise whatever the validator left in v1 is stored.
        string v1 = value;
        xpoName = Util.XpoNameValid(value,ref v1)?value:v1;
      }
    }


    [Category("Quindos specific"),Description("sprachabhängige Texte"), Editor(typeof(NullEditor),typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(LngTextConverter))]
    public LanguageContainer LabelText
    {

      get{return lngL;}
      set {lngL = value;}
    }
        
    [Category("Quindos specific"), Description("Name Resolution for Export Name")]
    public bool XpoNameResolution
    {
      get{return xpoNameResolution;}
      set {xpoNameResolution =  value;}
    }

    [Category("Quindos specific"),TypeConverter(typeof(InputPatternTypeConverter)),Description("Einschränkung der Eingaben")]
    public string InputPatternType
    {
      get{return inputPatternType;}
        set
        {
            // Any string is stored unchecked, and "None" is the starting value.
            inputPatternType = value;
        }
    }
        
    [Browsable(false)]
    public string SelectedLanguage
    {
        get { return selLang; }
        set { selLang = value; }
    }
    
    [Browsable(false)]
    public ArrayList RefList
    {
      get{return refList;}
    }

    [Browsable(false)]
    public BindTo BindTo 
    {
        get {return bindTo;}
        set { bindTo = value; }
    }
    #endregion
    
    #region public methods
    public void UpdateLang(string lng)
    {
        // base.LabelText is the inherited string property hidden by this class's LanguageContainer
        // LabelText. Here lngL's text for lng becomes the displayed label.
        base.LabelText = lngL.Text(lng);
    }
    
    
    
    public void PropertyValueChanged(PropertyValueChangedEventArgs e)
    {}    
    #endregion
    
    #region DialogInterface
    /// <summary>
    /// These explicit interface members forward to the control's own Location and Size, so IDialog
    /// callers move and resize the control itself.
    /// </summary>
    Point IDialog.Location
    {
      get{return this.Location;}
      set{Location = value;}

    }

    Size IDialog.Size
    {
      get{return this.Size;}
      set{Size = value;}

    }
    #endregion
  }
}
