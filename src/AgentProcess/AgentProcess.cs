/*
 * Runs a named-pipe server that answers one text command per connection until a command calls the
 * exit callback. Main registers an event logger, starts a background thread that turns
 * location-aware printing off, then blocks in the serving loop. Each connection reads one line,
 * passes it to InterpretCommand and writes back one reply line. Exit clears the loop flag and
 * turns the setting back on.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Diagnostics;
using System.Threading;
using LocationAwareness.LocationAwarenessLib;
using LocationAwareness.LocationAwarenessLib.Logging;
using LocationAwareness.LocationAwarenessLib.COM;
using LocationAwareness.LocationAwarenessLib.Resources;

namespace AgentProcess
{
    class AgentProcess : InterpretCommand.IExitCallback
    {
        static void Main(string[] args)
        {
            try
            {
                InitializeLoggers();
                InitRoutines();
                LOG.Debug(DebugStrings.AGENT_START);

                AgentProcess helper = new AgentProcess();
                helper.ThreadStartAgent();
            }
            catch (Exception e)
            {
                LOG.Warning(e.ToString());
            }
        }

        private static void InitRoutines()
        {
            try
            {
                // The setting change runs on its own thread, so the pipe server starts without
                // waiting for it.
                Thread initThread = new Thread(InitThread);
                initThread.Start();
            }
            catch (Exception e)
            {
                LOG.Warning(e.ToString());
            }
        }

        private static void InitThread()
        {
            try
            {
                InterpretCommand.SetLocationAwarePrinting(false);
            }
            catch (Exception e)
            {
                LOG.Warning(e.ToString());
            }
        }

        private static void InitializeLoggers()
        {
            LOG.AddLogger(new EventLogger());
        }

        /// <summary>
        /// Exit clears this flag. The loop checks it only after the current reply has been written,
        /// so the connection in progress still gets its answer.
        /// </summary>
        bool mAgentLoop = true;

        public void ThreadStartAgent()
        {
            try
            {
                while (mAgentLoop)
                {
                    LOG.Debug("[LPD Agent] Pipe @" + Pipes.AGENTPIPE);
                    // A fresh server instance is created on each pass. Disposing it at the end of
                    // the block closes the connection, so each client gets one reply line.
                    using (var pipe = new NamedPipeServerStream(Pipes.AGENTPIPE))
                    {
                        LOG.Debug("[LPD Agent] HashCode: " + pipe.GetHashCode());
                        pipe.WaitForConnection();
                        LOG.Debug(DebugStrings.AGENT_PIPE_CONNECTED);
                        StreamReader reader = new StreamReader(pipe);
                        StreamWriter writer = new StreamWriter(pipe);

                        String line = reader.ReadLine();
                        LOG.Debug("Received command from service: " + line);
                        InterpretCommand command = new InterpretCommand();
                        command.mExitCallback = this;
                        // This default is sent if ReadCommand throws, so the client still receives
                        // a line.
                        String sReply = "ERROR Failed to interpret command";
                        try
                        {
                            sReply = command.ReadCommand(line);
                        }
                        catch (Exception e)
                        {
                            LOG.Warning(WarningStrings.AGENT_INTERPRET_FAIL + " " + line);
                            LOG.Warning(e.ToString());
                        }

                        LOG.Debug("Writing reply: " + sReply);
                        writer.WriteLine(sReply);
                        writer.Flush();
                    }
                }
                LOG.Debug(DebugStrings.AGENT_STOP);
            }
            catch (Exception e)
            {
                // Any pipe error ends the loop for good, and Main then returns.
                LOG.Warning(e.ToString());
            }
        }

        public void Exit()
        {
            mAgentLoop = false;
            try
            {
                InterpretCommand.SetLocationAwarePrinting(true);
            }
            catch (Exception e)
            {
                LOG.Warning(e.ToString());
            }
        }
    }
}
