using Xunit;

public unsafe class CameraTests
{
    // The hardware's cameras, made from a stand-in camera with these settings.
    private static void MakeCameras(DaldelorBravoDex* hardware, params string[] settings)
    {
        using (TestCamera camera = new TestCamera(TestCamera.Defaults(settings)))
        {
            Module1.ConstructCameras(hardware, camera.Client);
        }
    }

    private static void ReleaseCameras(DaldelorBravoDex* hardware)
    {
        // Tries every number up to 4 and skips the missing ones, so it fits a model with any
        // sensor count up to 4.
        for (uint number = 1; number <= 4; number++)
        {
            DaldelorCamera* camera = Module1.GetCamera(hardware, number);
            if (camera != null)
            {
                Module1.ReleaseCamera((DaldelorGarnelioCamera*)camera);
            }
        }
    }

    /// <summary>
    /// With rotation 180 the 8180 lists its sensors in reverse, while the 8360 keeps its order.
    /// </summary>
    [Theory]
    [InlineData("8180", "0", new uint[] { 1, 4, 2, 3 })]
    [InlineData("8180", "180", new uint[] { 3, 2, 4, 1 })]
    [InlineData("8360", "180", new uint[] { 1, 2, 3, 4 })]
    [InlineData("3130", "180", new uint[] { 1 })]
    public void SensorNumbersFollowModelAndRotation(string model, string rotate, uint[] expected)
    {
        DaldelorBravoDex hardware = default;
        MakeCameras(&hardware, "model=" + model, "rotate=" + rotate);
        uint[] numbers = new uint[Module1.GetSensorCount(&hardware)];
        for (uint number = 1; number <= numbers.Length; number++)
        {
            numbers[number - 1] = Module1.GetSensorNumber((DaldelorGarnelioCamera*)Module1.GetCamera(&hardware, number));
        }
        ReleaseCameras(&hardware);
        Assert.Equal(expected, numbers);
    }

    [Fact]
    public void HardwareFindsItsCamerasUntilReleased()
    {
        DaldelorBravoDex hardware = default;
        MakeCameras(&hardware, "model=3130");
        DaldelorCamera* camera = Module1.GetCamera(&hardware, 1);
        Assert.True(camera != null);
        Assert.True(Module1.GetCamera(&hardware, 2) == null);
        Module1.ReleaseCamera((DaldelorGarnelioCamera*)camera);
        // Releasing removes the camera from the hardware, so the same number then finds nothing.
        Assert.True(Module1.GetCamera(&hardware, 1) == null);
    }

    [Fact]
    public void SizeAndWindowEdgesFollowTheCamera()
    {
        DaldelorBravoDex hardware = default;
        MakeCameras(&hardware, "model=3130", "imgwidth=1600", "imgheight=1200");
        DaldelorGarnelioCamera* camera = (DaldelorGarnelioCamera*)Module1.GetCamera(&hardware, 1);
        s_QSR_Size size;
        Module1.GetSupportedSize(camera, &size);
        Assert.Equal((1600, 1200), (size.Width, size.Height));
        // Only the field changes here; GetSupportedSize reads it on each call.
        camera->Resolution = IMAGE_RESOLUTION.HALF_RES;
        Module1.GetSupportedSize(camera, &size);
        Assert.Equal((800, 600), (size.Width, size.Height));

        // Block 16: below half a block snaps down, above it up, left of the first block to 0 or 16.
        int[,] edges = { { 20, 37, 16, 32 }, { 28, 45, 32, 48 }, { 5, 64, 0, 64 }, { 12, 70, 16, 64 } };
        for (int i = 0; i < edges.GetLength(0); i++)
        {
            int first = edges[i, 0], second = edges[i, 1];
            Module1.AlignHorizontalEdges(camera, &first, &second);
            Assert.Equal((edges[i, 2], edges[i, 3]), (first, second));
            first = edges[i, 0];
            second = edges[i, 1];
            Module1.AlignVerticalEdges(camera, &first, &second);
            Assert.Equal((edges[i, 2], edges[i, 3]), (first, second));
        }
        ReleaseCameras(&hardware);
    }

    [Fact]
    public void SessionEndsOnCloseAndVideoRequestIsKept()
    {
        DaldelorBravoDex hardware = default;
        MakeCameras(&hardware, "model=3130");
        DaldelorGarnelioCamera* camera = (DaldelorGarnelioCamera*)Module1.GetCamera(&hardware, 1);
        camera->ActiveSession = 1;
        Assert.True(Module1.HasActiveSession(camera));
        Module1.CloseCamera(camera);
        Assert.False(Module1.HasActiveSession(camera));

        s_QSR_VideoRequest request, copy;
        // Distinct bytes 1 to 84 so a short or shifted copy shows up.
        for (int i = 0; i < 84; i++)
        {
            ((byte*)&request)[i] = (byte)(i + 1);
        }
        Module1.SetVideoRequest(camera, &request);
        Module1.GetVideoRequest(camera, &copy);
        for (int i = 0; i < 84; i++)
        {
            Assert.Equal(i + 1, ((byte*)&copy)[i]);
        }
        ReleaseCameras(&hardware);
    }

    [Theory]
    [InlineData(8180, 4)]
    [InlineData(3130, 1)]
    public void SensorDebugEntitiesAreTerminated(int model, int terminated)
    {
        DaldelorBravoDex hardware = new DaldelorBravoDex { Model = model };
        for (int i = 0; i < 4 * 28; i++)
        {
            // Filled with 0xFF so the terminated entities show as zeros; 8180 clears all four,
            // 3130 only the first 28 bytes.
            hardware.DebugEntities[i] = 0xFF;
        }
        Module1.TerminateSensorDebugEntities(&hardware);
        for (int i = 0; i < 4 * 28; i++)
        {
            Assert.Equal(i < terminated * 28 ? 0 : 0xFF, hardware.DebugEntities[i]);
        }
    }

    /// <summary>
    /// State 2 is valid at age 0 but not at 6000 ticks, so its validity depends on age.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 0, true, false)]
    [InlineData(0, 1, 0, false, true)]
    [InlineData(1, 1, 0, true, false)]
    [InlineData(3, 1, 0, true, false)]
    [InlineData(2, 0, 0, true, true)]
    [InlineData(2, 0, 6000, false, true)]
    [InlineData(4, 1, 0, false, false)]
    public void StreamValidityFollowsItsState(int state, byte pending, int age, bool valid, bool isPending)
    {
        DaldelorGarnelioH264Camera camera = new DaldelorGarnelioH264Camera { StreamState = state, Pending = pending, LastStreamTick = Module1.QSR_GetTickCount() - (ulong)age };
        Assert.Equal(valid, Module1.IsStreamValid(&camera));
        Assert.Equal(isPending, Module1.IsStreamPending(&camera));
    }
}
