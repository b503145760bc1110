using System;
using Microsoft.Win32;

namespace LocationAwareness.LocationAwarenessLib
{
    /// <summary>
    /// Turns one command line from the service into one reply line.
    /// </summary>
    public class InterpretCommand
    {
        public interface IExitCallback
        {
            void Exit();
        }

        public IExitCallback mExitCallback;

        public String ReadCommand(String line)
        {
            if ("EXIT".Equals(line?.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                mExitCallback.Exit();
                return "OK EXIT";
            }
            return "ERROR Unknown command " + line;
        }

        /// <summary>
        /// Windows keeps location-aware printing off while the DWORD Disabled under
        /// HKEY_CURRENT_USER\Printers\Defaults is 1, and on while it is 0.
        /// </summary>
        public static void SetLocationAwarePrinting(bool enabled)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Printers\Defaults"))
            {
                key.SetValue("Disabled", enabled ? 0 : 1, RegistryValueKind.DWord);
            }
        }
    }
}
