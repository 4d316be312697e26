/*
 * A three-point circular tolerance-band segment with no values beyond the base end point; setting
 * a column value is passed unchanged to the base class.
 */
namespace Apl
{
    public class GQTolBandSegCir3P : GQTolBandSeg
    {

        public GQTolBandSegCir3P() { }

        public override string Text
        {
            get
            {
                return "Cir3P";
            }
        }





        public override GQTolBandSeg.SgType SegType
        {
            get
            {
                return GQTolBandSeg.SgType.Cir3P;
            }
        }



        public override bool SetNthValue(GQTolBandSeg.TypCol n, string s)
        {
            return base.SetNthValue(n, s);
        }
    }



}
