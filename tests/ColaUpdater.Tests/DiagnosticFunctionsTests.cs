/*
 * Checks how DiagnosticFunctions turns replies to the "V" command into version numbers, using a
 * port that plays back fixed replies. Each query sends "V" twice and parses only the second reply:
 * the software version is its first comma-separated field and the FPGA version its second.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace ColaUpdater.Tests
{
    public class DiagnosticFunctionsTests
    {
        /// <summary>Answers each command with the next of the given replies and records the commands.</summary>
        private class ScriptedPort : ICommandInterface
        {
            private readonly Queue<string> _replies;
            public readonly List<string> Commands = new List<string>();

            public ScriptedPort(params string[] replies)
            {
                _replies = new Queue<string>(replies);
            }

            public string SendAsciiCommand(string command)
            {
                Commands.Add(command);
                // A test that sends more commands than it scripted replies fails here, because
                // Dequeue throws InvalidOperationException on an empty queue.
                return _replies.Dequeue();
            }
        }

        [Fact]
        public void OnlyTheReplyToTheSecondQueryIsParsed()
        {
            var port = new ScriptedPort("99,98", "7,2", "99,98", "7,3");
            var functions = new DiagnosticFunctions(port);

            // "99,98" is ignored; "7,2" gives field 0 = 7 for software, and the next pair's "7,3"
            // gives field 1 = 3 for FPGA.
            Assert.Equal(7, functions.GetSoftwareVersion());
            Assert.Equal(3, functions.GetFpgaVersion());
            Assert.Equal(new[] { "V", "V", "V", "V" }, port.Commands);
        }

        [Fact]
        public void AReplyWithFewerThanTwoFieldsGivesZero()
        {
            // Replies of "7" and "" have fewer than two fields, so both queries return 0 instead
            // of throwing.
            Assert.Equal(0, new DiagnosticFunctions(new ScriptedPort("", "7")).GetSoftwareVersion());
            Assert.Equal(0, new DiagnosticFunctions(new ScriptedPort("", "")).GetFpgaVersion());
        }

        [Fact]
        public void ANonNumericFieldThrowsFormatException()
        {
            Assert.Throws<FormatException>(() => new DiagnosticFunctions(new ScriptedPort("", "?,2")).GetSoftwareVersion());
        }
    }
}
