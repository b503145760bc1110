/*
 * Holds the constants both sides share: the named pipe's name, and fixed debug and warning texts,
 * each starting with the agent's bracketed prefix.
 */
using System;

namespace LocationAwareness.LocationAwarenessLib.COM
{
    public static class Pipes
    {
        /// <summary>
        /// The test's pipe client connects using this name.
        /// </summary>
        public const String AGENTPIPE = "LPDAgent";
    }
}

namespace LocationAwareness.LocationAwarenessLib.Resources
{
    public static class DebugStrings
    {
        public const String AGENT_START = "[LPD Agent] Started";
        public const String AGENT_PIPE_CONNECTED = "[LPD Agent] Service connected";
        public const String AGENT_STOP = "[LPD Agent] Stopped";
    }

    public static class WarningStrings
    {
        public const String AGENT_INTERPRET_FAIL = "[LPD Agent] Failed to interpret command:";
    }
}
