/*
 * The plain straight tolerance-band segment; it adds only its name and type and keeps the base
 * line drawing.
 */
namespace Apl
{
    public class GQTolBandSegLine : GQTolBandSeg
    {

        public GQTolBandSegLine() { }


        public override string Text
        {
            get
            {
                return "Line";
            }
        }


        public override GQTolBandSeg.SgType SegType
        {
            get
            {
                return GQTolBandSeg.SgType.Line;
            }
        }

    }



}
