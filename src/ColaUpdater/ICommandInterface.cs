/*
 * A single-method abstraction that sends an ASCII command and returns its reply.
 */
namespace ColaUpdater
{
    public interface ICommandInterface
    {
        string SendAsciiCommand(string command);
    }
}
