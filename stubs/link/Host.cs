// Part of the link to the controller stand-in (stubs/Controller), not of the program.
// Mono never raises SerialPort.DataReceived, and ComPort gets every reply through that event
// (ComPort.Com_DataRecieve). This host runs a background loop that calls
// ComPort.Com_DataRecieve(ComPort.Com, null) whenever ComPort.Com is open and has bytes waiting,
// then runs the program's own entry point, TelmeRel.Program.Main, on this STA thread.
// Start it through stubs/link/start.sh: mono Host.exe (from the folder holding PLCInfo.cfg).
using System;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using TelmeRel;

public static class Host
{
    [STAThread]
    static void Main(string[] args)
    {
        // Where the runtime raises DataReceived itself (.NET on Windows), the loop would race it.
        StartPump();

        MethodInfo main = typeof(ComPort).Assembly.GetType("TelmeRel.Program", true)
            .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { args });
    }

    /// <summary>Starts the receive loop under Mono; the tests start it the same way.</summary>
    public static void StartPump()
    {
        if (Type.GetType("Mono.Runtime") != null)
            new Thread(Pump) { IsBackground = true, Name = "ComPort receive loop" }.Start();
    }

    static void Pump()
    {
        while (true)
        {
            try
            {
                SerialPort com = ComPort.Com;
                if (com != null && com.IsOpen && com.BytesToRead > 0)
                {
                    ComPort.Com_DataRecieve(com, null);
                    continue;
                }
            }
            catch (Exception) { }   // the port closed or was replaced meanwhile
            Thread.Sleep(2);
        }
    }
}
