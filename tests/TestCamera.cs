/*
 * Pairs a StandInCamera on a free loopback port with a module HTTP client that is built in
 * unmanaged memory and pointed at that port. Tests read and write through Client and Get, and
 * Dispose destroys the client before stopping the camera.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

// The stand-in camera on a free port of this machine, and an HTTP client of the module made for it.
internal sealed unsafe class TestCamera : IDisposable
{
    private readonly StandInCamera camera;
    internal readonly DaldelorGarnelioHttpClient* Client;

    internal TestCamera(IEnumerable<string> settings, string user = null, string password = null, string clientPassword = null)
    {
        int port = FreePort();
        camera = new StandInCamera(port, settings, user, password);
        // A separate client password lets a test make the client disagree with the camera; without
        // one, the client uses the camera's password.
        Client = NewClient("127.0.0.1:" + port, user, clientPassword ?? password);
    }

    internal static IEnumerable<string> Defaults(params string[] settings)
    {
        return StandInCamera.DefaultSettings.Concat(settings);
    }

    internal static DaldelorGarnelioHttpClient* NewClient(string address, string user, string password)
    {
        // The client is constructed in place in unmanaged memory, so it must be released with
        // FreeClient.
        DaldelorGarnelioHttpClient* client = (DaldelorGarnelioHttpClient*)Marshal.AllocHGlobal(sizeof(DaldelorGarnelioHttpClient));
        IntPtr[] texts = { Marshal.StringToHGlobalAnsi(address), Marshal.StringToHGlobalAnsi(user), Marshal.StringToHGlobalAnsi(password) };
        Module1.ConstructHttpClient(client, (sbyte*)texts[0], (sbyte*)texts[1], (sbyte*)texts[2], 5000);
        // The ANSI copies are freed right after construction, so the client must not keep those
        // pointers; a null user or password becomes a zero pointer.
        Array.ForEach(texts, Marshal.FreeHGlobal);
        return client;
    }

    internal static void FreeClient(DaldelorGarnelioHttpClient* client)
    {
        Module1.DestroyHttpClient(client);
        Marshal.FreeHGlobal((IntPtr)client);
    }

    internal static int FreePort()
    {
        // Port 0 lets the system pick a free port, and the listener is stopped so that the camera
        // can bind the port.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    internal string ErrorText => new string(Module1.GetErrorText(Client));

    internal string Get(string request)
    {
        string response = null;
        Module1.SendRequest(Client, request, ref response, 5000);
        return response;
    }

    public void Dispose()
    {
        FreeClient(Client);
        camera.Dispose();
    }
}
