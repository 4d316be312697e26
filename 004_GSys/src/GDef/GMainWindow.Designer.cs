namespace GDef {
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;

using GSys;

// The designer pages of the main window (moved here from GMainWindow.cs).
public abstract partial class GMainWindow {
	public	GEditSvgPage	AddGEditSvgPage (
		  string	label
		, string	xmls
		, ContainerIndex	i ) {
		object	res;
		if ( this.InvokeRequired)
			res = this.Invoke(
				  new AddToCntnrDlg(ExecAddGEditSvgPage)
				, new object[]{ label, xmls, i}
			);
		else
			res = ExecAddGEditSvgPage(label, xmls, i);
		return res as GEditSvgPage;
	}//AddGEditSvgPage

	public	GWristAnglePage	AddGWristAnglePage (
		  string	label
		, string	xmls
		, ContainerIndex	i ) {
		object	res;
		if ( this.InvokeRequired)
			res = this.Invoke(
				  new AddToCntnrDlg(ExecAddGWristAnglePage)
				, new object[]{ label, xmls, i}
			);
		else
			res = ExecAddGWristAnglePage(label, xmls, i);
		return res as GWristAnglePage;
	}//AddGWristAnglePage

	public	GSlcLinesPage	AddGSlcLinesPage (
		  string	label
		, string	gs
		, ContainerIndex	i ) {
		object	res;
		if ( this.InvokeRequired)
			res = this.Invoke(
				  new AddToCntnrDlg(ExecAddGSlcLinesPage)
				, new object[]{ label, gs, i}
			);
		else
			res = ExecAddGSlcLinesPage(label, gs, i);
		return res as GSlcLinesPage;
	}//AddGSlcLinesPage

	public	GEditDlgPage	AddGEditDlgPage (
		  string	label
		, string	gs
		, ContainerIndex	i ) {
		object	res;
		if ( this.InvokeRequired)
			res = this.Invoke(
				  new AddToCntnrDlg(ExecAddGEditDlgPage)
				, new object[]{ label, gs, i}
			);
		else
			res = ExecAddGEditDlgPage(label, gs, i);
		return res as GEditDlgPage;
	}//AddGEditDlgPage

	object		ExecAddGEditSvgPage (
		  string	label
		, string	xmls
		, ContainerIndex	ci ) {
		GEditSvgPage	res
			= new GEditSvgPage (Module1.GetDbsManager());
		if ( xmls != null)
			res.CreateDesignPage = xmls;
		ExecAddToContainer (label, res, ci);
		return res;
	}//ExecAddGEditSvgPage

	object		ExecAddGWristAnglePage (
		  string	label
		, string	xmls
		, ContainerIndex	ci ) {
		GWristAnglePage	res
			= new GWristAnglePage (Module1.GetDbsManager());
		if ( xmls != null)
			res.ToolCollectionName = xmls;
		ExecAddToContainer (label, res, ci);
		return res;
	}//ExecAddGWristAnglePage

	object		ExecAddGSlcLinesPage (
		  string	label
		, string	gs
		, ContainerIndex	ci ) {
		GSlcLinesPage	res
			= new GSlcLinesPage (Module1.GetDbsManager());
		if ( gs != null)
			res.SetObjectNames (gs, null, false);
		ExecAddToContainer (label, res, ci);
		return res;
	}//ExecAddGSlcLinesPage

	object		ExecAddGEditDlgPage (
		  string	label
		, string	gs
		, ContainerIndex	ci ) {
		GEditDlgPage	res
			= new GEditDlgPage (Module1.GetDbsManager());
		if ( gs != null)
			res.CreateDesignPage = gs;
		ExecAddToContainer (label, res, ci);
		return res;
	}//ExecAddGEditDlgPage

}
}
