/*
 * A fixed-layout dialog with Yes and No buttons and a large label. Each button carries a
 * DialogResult, so clicking one closes the form when it is shown modally and returns Yes or No.
 * Callers fill the message through InfoText. Position, size and caption are set in code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GSys
  {
  public class GSysYesNoBox : GSysBaseForm
    {

    Button _YesBut;
    Button _NoBut;
    protected Label _Label;

    public GSysYesNoBox () {
      InitInst ();
      }
    //========


    public Label InfoText {
      get {
        return _Label;
        }
      }
    //=====


    //=========
    void InitInst () {
      _YesBut = new Button ();
      _NoBut = new Button ();
      _Label = new Label ();

      // A button's DialogResult closes a form shown with ShowDialog and returns this value.
      _YesBut.DialogResult = DialogResult.Yes;
      _YesBut.Location = new System.Drawing.Point (208, 336);
      _YesBut.Name = "_YesBut";
      _YesBut.TabIndex = 0;
      _YesBut.Text = "Yes";

      _NoBut.DialogResult = DialogResult.No;
      _NoBut.Location = new System.Drawing.Point (312, 336);
      _NoBut.Name = "_NoBut";
      _NoBut.TabIndex = 1;
      _NoBut.Text = "No";

      _Label.Location = new System.Drawing.Point (72, 24);
      _Label.Name = "_Label";
      _Label.Size = new System.Drawing.Size (352, 248);
      _Label.TabIndex = 4;

      // The base size is used by the form's automatic font scaling, which can resize the fixed
      // positions below.
      this.AutoScaleBaseSize = new System.Drawing.Size (5, 13);
      this.ClientSize = new System.Drawing.Size (492, 373);
      this.Controls.Add (_Label);
      this.Controls.Add (_NoBut);
      this.Controls.Add (_YesBut);
      this.Name = "Change NPt Type";
      this.Text = "Change NPt Type";
      }//InitInst
    //==============================


    }//GSysYesNoBox

  }//namespace GSys
