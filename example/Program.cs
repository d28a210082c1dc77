// Plays the recording system that loads the module: the host's part and no more. Against the camera
// at the address given (the stand-in camera of stubs/camera here), it makes the module's HTTP client,
// reads the camera, applies picture settings, makes the hardware's cameras, lists them and releases all.
using System;
using System.Runtime.InteropServices;
using std;

internal static unsafe class Program
{
    private static int Main(string[] args)
    {
        // Exit code 2 is for a missing address; 1, from Run, is for a camera that does not answer.
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: mono Example.exe ADDRESS[:PORT] [USER PASSWORD]");
            return 2;
        }
        // User and password are passed only when both are given; with one extra argument both stay
        // null, and a null string gives IntPtr.Zero.
        IntPtr[] texts = { Marshal.StringToHGlobalAnsi(args[0]), Marshal.StringToHGlobalAnsi(args.Length > 2 ? args[1] : null), Marshal.StringToHGlobalAnsi(args.Length > 2 ? args[2] : null) };
        DaldelorGarnelioHttpClient client;
        // The read timeout is 5000 milliseconds.
        Module1.ConstructHttpClient(&client, (sbyte*)texts[0], (sbyte*)texts[1], (sbyte*)texts[2], 5000);
        // ConstructHttpClient copies the three strings into the client's own buffers, so they can
        // be freed here, before the client is used.
        Array.ForEach(texts, Marshal.FreeHGlobal);
        try
        {
            return Run(&client);
        }
        finally
        {
            // In finally so the client's web request root is freed even when Run throws.
            Module1.DestroyHttpClient(&client);
        }
    }

    private static int Run(DaldelorGarnelioHttpClient* client)
    {
        uint model = Module1.GetModel(client);
        if (model == 0)
        {
            Console.Error.WriteLine("No camera answers: " + new string(Module1.GetErrorText(client)));
            return 1;
        }
        Console.WriteLine("model {0}, firmware {1}, image {2}x{3}, rotated {4}", model, Module1.GetFirmwareVersion(client),
            Module1.GetImageWidth(client), Module1.GetImageHeight(client), Module1.IsRotated(client));
        Console.WriteLine("net option {0}, stream IP {1}, RTP port {2}", Module1.IsNetOptionEnabled(client), Module1.GetStreamIp(client), Module1.GetRtpPort(client));
        Console.WriteLine(Module1.GetStreamSdp(client).TrimEnd());

        s_QS_PictureSettings picture = new s_QS_PictureSettings { Brightness = 60, Saturation = 10, Sharpness = -20 };
        int brightness = Module1.NormalizeBrightness(&picture, false);
        int saturation = Module1.NormalizeSaturation(&picture, false);
        int sharpness = Module1.NormalizeSharpness(&picture, false);
        Module1.SetBrightness(client, brightness);
        Module1.SetSaturation(client, saturation);
        Module1.SetSharpness(client, sharpness);
        Console.WriteLine("picture: brightness {0}, saturation {1}, sharpness {2}", brightness, saturation, sharpness);

        DaldelorBravoDex hardware = default;
        Module1.ConstructCameras(&hardware, client);
        s_QSR_VideoState state = new s_QSR_VideoState { PayloadType = 96, QualityLevel = 130 };
        IMAGE_RESOLUTION resolution = Module1.GetImageResolution(null, &state);
        DeviceListHolder holder;
        Module1.ConstructDeviceListHolder(&holder);
        // This is the same +4 offset that ConstructDeviceListHolder gives the list.
        DeviceList* list = (DeviceList*)((byte*)&holder + 4);
        for (uint number = 1; number <= Module1.GetSensorCount(&hardware); number++)
        {
            DaldelorGarnelioCamera* camera = (DaldelorGarnelioCamera*)Module1.GetCamera(&hardware, number);
            s_QSR_Size size;
            Module1.GetSupportedSize(camera, &size);
            // With 16-pixel blocks these align to 96, 48, 736 and 528, so the request asks for 640
            // by 480.
            int left = 100, top = 50, right = 740, bottom = 530;
            Module1.AlignHorizontalEdges(camera, &left, &right);
            Module1.AlignVerticalEdges(camera, &top, &bottom);
            Console.WriteLine("camera {0}: sensor {1}, size {2}x{3}, {4}", number, Module1.GetSensorNumber(camera), size.Width, size.Height,
                Module1.BuildImageRequest(client, resolution, Module1.GetQualityValue(camera, &state), left, top, right - left, bottom - top));
            // The list holds only the camera pointers; the cameras are released in the loop below,
            // after the holder is gone.
            Module1.InsertDevice(list, (DaldelorDevice*)camera);
        }

        Console.Write("device list:");
        DeviceList.Iterator position, end;
        // Iterator and ConstIterator have the same two fields, so the cast keeps the layout.
        for (Module1.Begin(list, &position), Module1.End(list, &end); Module1.NotEqual((DeviceList.ConstIterator*)&position, (DeviceList.ConstIterator*)&end); Module1.Increment(&position))
        {
            Console.Write(" camera " + Module1.GetDeviceNumber(*Module1.Dereference(&position)));
        }
        Console.WriteLine("; cleared: " + Module1.ClearDevices(&holder));
        Module1.DestroyDeviceListHolder(&holder);
        for (uint number = 1; number <= Module1.GetSensorCount(&hardware); number++)
        {
            Module1.ReleaseCamera((DaldelorGarnelioCamera*)Module1.GetCamera(&hardware, number));
        }
        return 0;
    }
}
