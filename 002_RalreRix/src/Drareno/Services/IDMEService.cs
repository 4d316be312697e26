/*
 * Declares calls to clear errors, read the current position, tool and coordinate system, and
 * change the coordinate system. It also declares commands to align the tool or move there and
 * align. ConvertToolABToToolAln and ConvertToolAlnToToolAB convert between two angles and a pair
 * of CKD3 values.
 */
namespace Drareno.Services
{
    public interface IDMEService
    {
        void ClearAllErrors();
        CKPos GetXYZR();
        CKPos GetXYZRAB();
        CKAB GetAB();
        string GetActiveToolName();
        CKQName GetActiveCsyName();
        void ChangeActiveCsy(CKQName name);       
        void ExecAlignTool(CKD3 cpdi, CKD3 csdi);
        void ExecGoToAlign(CKP3 pos, double r, CKD3 cpdi, CKD3 csdi);
        void ExecGoToAlign(CKP3 pos, double r);
        void ExecGoToAlign(CKValidR8 x, CKValidR8 y, CKValidR8 z, CKValidR8 r);
        CKD3[] ConvertToolABToToolAln(double a, double b);
        CKAB ConvertToolAlnToToolAB(CKD3 cpdi, CKD3 csdi);        
    }
}
