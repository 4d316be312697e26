/*
 * Declares a single Log call that takes a level, a sender, a source and a message.
 */
namespace Drareno.Services
{
    public interface ILogService
    {
        void Log(LogLevel level, object sender, string src, string msg);                
    }    
}
