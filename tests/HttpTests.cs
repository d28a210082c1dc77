/*
 * Runs the module's HTTP client against a TestCamera that answers from name=value settings, and
 * checks that identity, reachability, credentials, stream setup and picture settings are read from
 * or written to that camera. Most tests build the camera in a using block, so the client and
 * camera are released at the end. The unreachable case builds a bare client and frees it itself.
 */
using Xunit;

public unsafe class HttpTests
{
    [Fact]
    public void IdentityComesFromTheCamera()
    {
        using (TestCamera camera = new TestCamera(TestCamera.Defaults("model=M8185", "fwversion=65175", "rotate=180", "imgwidth=2048", "imgheight=1536")))
        {
            // The model setting is M8185, yet GetModel yields 8185, so the leading letter is
            // dropped.
            Assert.Equal(8185u, Module1.GetModel(camera.Client));
            Assert.Equal(65175u, Module1.GetFirmwareVersion(camera.Client));
            Assert.True(Module1.IsRotated(camera.Client));
            Assert.Equal(2048u, Module1.GetImageWidth(camera.Client));
            Assert.Equal(1536u, Module1.GetImageHeight(camera.Client));
            Assert.True(Module1.IsReachable(camera.Client));
        }
        using (TestCamera camera = new TestCamera(TestCamera.Defaults("rotate=0")))
        {
            Assert.False(Module1.IsRotated(camera.Client));
        }
    }

    [Fact]
    public void NothingListeningIsUnreachable()
    {
        // FreePort stops its listener before returning, so nothing answers on this port.
        DaldelorGarnelioHttpClient* client = TestCamera.NewClient("127.0.0.1:" + TestCamera.FreePort(), null, null);
        Assert.False(Module1.IsReachable(client));
        Assert.NotEqual("", new string(Module1.GetErrorText(client)));
        TestCamera.FreeClient(client);
    }

    [Fact]
    public void CredentialsAuthorizeAndAWrongPasswordIsRefused()
    {
        using (TestCamera camera = new TestCamera(TestCamera.Defaults(), "admin", "secret"))
        {
            Assert.True(Module1.HasCredentials(camera.Client));
            Assert.Equal(8180u, Module1.GetModel(camera.Client));
        }
        // The fourth argument gives the client the password wrong while the camera expects secret,
        // so the write is refused and the error text carries the 401 status.
        using (TestCamera camera = new TestCamera(TestCamera.Defaults(), "admin", "secret", "wrong"))
        {
            Assert.Equal(e_QSR_RESULT.e_QSR_RESULT_FunctionFailed, Module1.SetBrightness(camera.Client, 1));
            Assert.Contains("401", camera.ErrorText);
        }
    }

    [Fact]
    public void AnswerWithoutTheNameYieldsZeroAndBecomesTheErrorText()
    {
        using (TestCamera camera = new TestCamera(new[] { "model=8180" }))
        {
            // The camera answers only model, so the width reads as 0 and the error text is set to
            // the unknown-parameter answer.
            Assert.Equal(0u, Module1.GetImageWidth(camera.Client));
            Assert.Equal("Unknown parameter: imgwidth", camera.ErrorText);
        }
    }

    [Fact]
    public void StreamSetupComesFromTheCamera()
    {
        using (TestCamera camera = new TestCamera(TestCamera.Defaults("netopt=65", "streamip=127.0.0.1", "rtpport=6970")))
        {
            // netopt 65 counts as enabled and 63 as disabled, and the SDP must carry rtpport 6970
            // in its video line.
            Assert.True(Module1.IsNetOptionEnabled(camera.Client));
            Assert.Equal("127.0.0.1", Module1.GetStreamIp(camera.Client));
            Assert.Contains("m=video 6970 RTP/AVP 96", Module1.GetStreamSdp(camera.Client));
            Assert.Equal(6970, Module1.GetRtpPort(camera.Client));
        }
        using (TestCamera camera = new TestCamera(TestCamera.Defaults("netopt=63")))
        {
            Assert.False(Module1.IsNetOptionEnabled(camera.Client));
        }
    }

    [Fact]
    public void NormalizedPictureSettingsReachTheCameraAndOneSensor()
    {
        s_QS_PictureSettings settings = new s_QS_PictureSettings { Brightness = 100, Saturation = 0, Sharpness = -100 };
        using (TestCamera camera = new TestCamera(TestCamera.Defaults()))
        {
            // Brightness 100 is clamped to 49, saturation 0 falls in bucket 2 and sharpness -100
            // in bucket 0, which the reads below confirm.
            Module1.SetBrightness(camera.Client, Module1.NormalizeBrightness(&settings, false));
            Module1.SetSaturation(camera.Client, Module1.NormalizeSaturation(&settings, false));
            Module1.SetSharpness(camera.Client, Module1.NormalizeSharpness(&settings, false));
            Assert.Equal("brightness=49", camera.Get("get?brightness"));
            Assert.Equal("saturation=2", camera.Get("get?saturation"));
            Assert.Equal("sharpness=0", camera.Get("get?sharpness"));

            settings.Brightness = -100;
            // The trailing 3 addresses one sensor, and its values are read back with get3, while
            // the camera-wide brightness written above stays 49.
            Module1.SetBrightness(camera.Client, Module1.NormalizeBrightness(&settings, true), 3);
            Module1.SetSaturation(camera.Client, 4, 3);
            Module1.SetSharpness(camera.Client, 6, 3);
            Assert.Equal("brightness=-49", camera.Get("get3?brightness"));
            Assert.Equal("saturation=4", camera.Get("get3?saturation"));
            Assert.Equal("sharpness=6", camera.Get("get3?sharpness"));
            Assert.Equal("brightness=49", camera.Get("get?brightness"));
        }
    }
}
