using System;
using System.Threading;

namespace ColaUpdater
{
    /// <summary>
    /// Used to send commands to the software diagnostic port and query the response.
    /// </summary>
    public class DiagnosticFunctions
    {
        private readonly ICommandInterface _ifc;

        public DiagnosticFunctions(ICommandInterface ifc)
        {
            _ifc = ifc;
        }

        /// <summary>
        /// Returns the first comma-separated field, or 0 when the reply has fewer than two fields.
        /// A non-numeric field throws FormatException.
        /// </summary>
        public int GetSoftwareVersion()
        {
            string[] response = SendVersionQuery();
            if (response.Length >= 2)
            {
                return int.Parse(response[0]);
            }
            return 0;
        }

        private string[] SendVersionQuery()
        {
            // This first reply is discarded. Only the answer to the second query is parsed.
            _ifc.SendAsciiCommand("V");
            Thread.Sleep(250); //if there are any pending echoes from the bootloader, they should have been passed by now. And if not, there's a nice delay to get rid of them.
            return _ifc.SendAsciiCommand("V").Split(new[] { ',' });
        }

        /// <summary>
        /// Same reply as the software version, second field.
        /// </summary>
        public int GetFpgaVersion()
        {
            string[] response = SendVersionQuery();
            if (response.Length >= 2)
            {
                return int.Parse(response[1]);
            }
            return 0;
        }
    }
}
