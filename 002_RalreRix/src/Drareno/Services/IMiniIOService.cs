/*
 * Declares Start and Close, which return success, plus Set2 and three Set1 overloads with optional
 * delay and back values.
 */
namespace Drareno.Services
{
    public interface IMiniIOService
    {
        bool Start();
        bool Close();
        void Set1(int idata, int delay, int backdelay, int backdata);
        void Set1(int idata, int delay);
        void Set1(int idata);
        void Set2(int idata);        
    }
}
