// Stand-in for the CAD kernel's view calls (the native functions behind GQViewBox's resize, projection, fit-all,
// redraw, mouse rotate, pan, zoom and selection, background colour and image capture): each request is recorded
// in the view's record (CadViewRecord); nothing is drawn. The view's handle at +4 of its block (and the parent
// handle the code reads beside it) is the block's own address, so calls by handle find the same record.
// A capture has no image to give: it answers null.
using System;

internal unsafe partial class Module1
{
    /// <summary>The record of the view block, or of the view whose handle h is.</summary>
    internal static CadViewRecord CadView(void* view)
    {
        if (!CadViews.TryGetValue((IntPtr)view, out var v)) CadViews[(IntPtr)view] = v = new CadViewRecord();
        return v;
    }
    static CadViewRecord CadView(long h) => CadView((void*)(ulong)(uint)h);

    static void Mouse(CadViewRecord v, int x, int y) { v.MouseX = x; v.MouseY = y; }

    // Size, first set-up, projection, fit-all, redraw.
    internal static void ViewResize(OCAS.KOCView* view, int w, int h, bool upd) { var v = CadView(view); v.Width = w; v.Height = h; }
    internal static void ViewInitialize(OCAS.KOCView* view) => CadView(view).Initialized = true;
    internal static void ViewSetProjection(OCAS.KOCView* view, uint proj) => CadView(view).Projection = proj;
    internal static void ViewFitAll(OCAS.KOCView* view) => CadView(view).FitAlls++;
    /// <summary>A redraw request for the view whose (parent) handle this is.</summary>
    internal static void ViewRedraw(uint parent) => CadView(parent).Redraws++;

    // Mouse: zoom start and drag (right button), pan (middle), rotate (left), hover, selection, wheel zoom.
    internal static void ViewStartZoom(OCAS.KOCView* view, int x, int y) => Mouse(CadView(view), x, y);
    internal static void ViewDragZoom(OCAS.KOCView* view, int x, int y) { var v = CadView(view); Mouse(v, x, y); v.Zooms++; }
    internal static void ViewDragPan(OCAS.KView* view, int x, int y) { var v = CadView(view); Mouse(v, x, y); v.Pans++; }
    internal static void ViewDragRotate(OCAS.KView* view, int x, int y) { var v = CadView(view); Mouse(v, x, y); v.Rotations++; }
    internal static void ViewMoveTo(OCAS.KView* view, int x, int y) => Mouse(CadView(view), x, y);
    internal static void ViewSelect(OCAS.KView* view, bool start, int x, int y) { var v = CadView(view); Mouse(v, x, y); v.Selects++; }
    internal static void ViewShiftSelect(OCAS.KView* view, bool start, int x, int y) { var v = CadView(view); Mouse(v, x, y); v.Selects++; }
    internal static int ViewZoom(int view, int x1, int y1, int x2, int y2) { CadView(view).Zooms++; return 0; }

    // Background colour, by the view's handle: 0..255 or 0..1 per channel.
    internal static void ViewSetBackground(int view, Quantity_TypeOfColor toc, int r, int g, int b) => ViewSetBackground(view, toc, r / 255.0, g / 255.0, b / 255.0);
    internal static int ViewSetBackground(int view, Quantity_TypeOfColor toc, double r, double g, double b)
    {
        var v = CadView(view);
        v.Background = new[] { r, g, b };
        return 0;
    }

    // Image capture: counted; the stand-in draws nothing, so there is no image to give.
    internal static void bidx(OCAS.KView* view) => CadView(view).Captures++;
    internal static HBITMAP__* ViewCaptureImage(OCAS.KView* view, int w, int h, int bits) => null;
}
