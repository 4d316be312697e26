using System.Drawing;
using System.Xml;

namespace Svg
{
	/// <summary>
	/// Defines the type of the Transformation used for ITransformable
	/// </summary>
	public enum TransTyp
	{
		/// <summary>
		/// Each member has an explicit value, so the numbers stay fixed if members are reordered or
		/// added.
		/// </summary>
		Move = 0,
		Rotate = 1,
		/// <summary>
		/// The four Size kinds are named after compass corners, running clockwise from NW to SW.
		/// </summary>
		SizeNW = 2,
		SizeNE = 3,
		SizeSE = 4,
		SizeSW = 5,
		MovePoint = 6
	}

	/// <summary>
	/// Page Interface for a design &amp; others
	/// </summary>
	public interface IPage
	{
		/// <summary> Height of the Page </summary>
		int Height {get; set;}
		/// <summary> Width of the Page </summary>
		int Width {get; set;}
		/// <summary> Top position of the svg fragment </summary>
		int Top {get; set;}
		/// <summary> Left position </summary>
		int Left {get; set;}
		/// <summary> Color of the design page </summary>
		Color SvgBackColor {get; set;}
		/// <summary> Color of the Svg preview, same as SvgPage </summary>
		Color DesignBackColor {get; set;}

		void Draw(Graphics g);
		/// <summary> Deletes all selected Shapes from Collection </summary>
		void DeleteSelected();
		/// <summary> sets the Selected state to false to all Shapes </summary>
		void DeselectAll();
		/// <summary> Removes all Shapes from collection </summary>
		void Clear();
		/// <summary> Sets the Selected Shapes to front, first shape to last for drawing</summary>
		void ToFront();
		/// <summary> Sets the Selecetd Shapes to back, last shape to first for drawing</summary>
		void ToBack();

		XmlNode Format(XmlNode node);
	}

	#region ITransform
	/// <summary> Interface to Transform a FigureElement or Shape </summary>
	public interface ITransformable
	{
    bool IsTransforming {get;}
		void StartTransform(PointF p);
		/// <summary>
		/// This overload takes no TransTyp; the next one names the kind of transformation
		/// explicitly.
		/// </summary>
		void Transform(PointF p,double fac);
		void Transform(PointF p,double fac,TransTyp tt);
    void EndTransform();
	}

	/// <summary>delegate to signal a tranformation arc</summary>
	internal delegate void ScaleHandler(object source, double arg);
	#endregion
}
