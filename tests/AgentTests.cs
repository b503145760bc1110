/*
 * Checks the agent end to end and in parts: one test starts AgentProcess.exe, sends exit over the
 * named pipe, and expects both the reply and the process's end; the others call InterpretCommand
 * and LOG directly to check that unknown commands are refused, the registry value for
 * location-aware printing, and that a warning arrives in the Application event log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using LocationAwareness.LocationAwarenessLib;
using LocationAwareness.LocationAwarenessLib.COM;
using LocationAwareness.LocationAwarenessLib.Logging;
using Microsoft.Win32;
using Xunit;

// One class: the pipe's name is fixed, so two agents must not run at once.
public class AgentTests
{
    [Fact]
    public void AgentRepliesToExitAndEnds()
    {
        String exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AgentProcess.exe");
        using (Process agent = Process.Start(new ProcessStartInfo(exe) { UseShellExecute = false }))
        using (var pipe = new NamedPipeClientStream(Pipes.AGENTPIPE))
        {
            pipe.Connect(10000);
            StreamWriter writer = new StreamWriter(pipe);
            writer.WriteLine("exit");
            // StreamWriter buffers, so without the flush the line may stay unsent and ReadLine
            // would block.
            writer.Flush();
            // The lowercase "exit" still matches, since ReadCommand trims the line and compares it
            // ignoring case.
            Assert.Equal("OK EXIT", new StreamReader(pipe).ReadLine());
            Assert.True(agent.WaitForExit(5000));
        }
    }

    [Fact]
    public void UnknownCommandIsRefused()
    {
        // No exit callback is set, so an exit would throw.
        Assert.Equal("ERROR Unknown command print", new InterpretCommand().ReadCommand("print"));
    }

    [Fact]
    public void LocationAwarePrintingIsSetInTheRegistry()
    {
        // False then true: the second pass must turn the stored 1 into 0, so a leftover value
        // cannot pass alone.
        foreach (bool enabled in new[] { false, true })
        {
            InterpretCommand.SetLocationAwarePrinting(enabled);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Printers\Defaults"))
                Assert.Equal(enabled ? 0 : 1, key.GetValue("Disabled"));
        }
    }

    [Fact]
    public void WarningReachesTheEventLog()
    {
        String message = "test warning " + Guid.NewGuid();
        LOG.AddLogger(new EventLogger());
        LOG.Warning(message);
        Assert.Contains(new EventLog("Application").Entries.Cast<EventLogEntry>(),
            e => e.Message == message && e.EntryType == EventLogEntryType.Warning);
    }
}
