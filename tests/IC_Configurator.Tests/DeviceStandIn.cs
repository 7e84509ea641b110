/*
 * Starts the DT32 device process on a new pseudo-terminal path for each test, opens serial ports
 * on that path, and stops the process on disposal. WaitUntil is the polling helper the tests use
 * to wait for work done on other threads.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using Xunit;

// The tests share one serial line at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IC_Configurator.Tests
{
    /// <summary>
    /// Runs stubs/dt32.sh: socat's pseudo-terminal pair and the DT32 device stand-in on it, until
    /// disposed. The test process needs LD_PRELOAD=stubs/bin/libstubs.so to open Port.
    /// </summary>
    public sealed class DeviceStandIn : IDisposable
    {
        static int count;
        readonly Process process;
        public readonly string Port;

        public DeviceStandIn(byte address = 1)
        {
            // The process id plus a per-process counter keeps each path unique, even when one test
            // creates several instances.
            Port = "/tmp/ttyDT32-" + Process.GetCurrentProcess().Id + "-" + Interlocked.Increment(ref count);
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/dt32.sh"));
            process = Process.Start(new ProcessStartInfo("bash", script + " " + Port + " " + address)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            // ReadLine returns null once the output closes, so a process that exits before
            // printing ready fails the assertion instead of looping forever.
            while (process.StandardOutput.ReadLine() != "ready")
                Assert.False(process.HasExited, "the device stand-in did not start");
        }

        public SerialPort OpenPort()
        {
            // With ReadTimeout at 1000 ms, a read that gets no answer throws after one second
            // instead of blocking.
            SerialPort port = new SerialPort(Port) { ReadTimeout = 1000 };
            port.Open();
            return port;
        }

        public static void WaitUntil(Func<bool> condition, int seconds = 15)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            // Closing standard input is the only stop signal sent. WaitForExit waits at most five
            // seconds, and Dispose then returns without killing the process.
            process.StandardInput.Close();
            process.WaitForExit(5000);
        }
    }
}
