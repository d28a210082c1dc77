/*
 * Pins the module's rules with fixed inputs: how a video state maps to quality, frame rate,
 * resolution and profile; how picture settings are clamped or bucketed; which model numbers count
 * as panoramic or single-sensor; and how an image request string is built. Most calls pass null as
 * the first argument.
 */
using Xunit;

public unsafe class RulesTests
{
    [Theory]
    [InlineData(128, 96, 16, 20, 0, 1)]
    [InlineData(128, 97, 22, 17, 0, 2)]
    [InlineData(129, 96, 28, 15, 0, 3)]
    [InlineData(129, 97, 34, 12, 0, 4)]
    [InlineData(130, 96, 16, 21, 1, 5)]
    [InlineData(130, 97, 22, 18, 1, 6)]
    [InlineData(7, 96, 28, 15, 1, 7)]
    [InlineData(7, 97, 34, 12, 1, 8)]
    public void VideoProfileFollowsQualityLevelAndPayloadType(byte quality, ushort payloadType, int expectedQuality, int expectedFrameRate, int expectedResolution, int expectedProfile)
    {
        s_QSR_VideoState state = new s_QSR_VideoState { QualityLevel = quality, PayloadType = payloadType };
        Assert.Equal(expectedQuality, Module1.GetQualityValue(null, &state));
        Assert.Equal(expectedFrameRate, Module1.GetFrameRateValue(null, &state));
        Assert.Equal(expectedResolution, (int)Module1.GetImageResolution(null, &state));
        Assert.Equal(expectedProfile, Module1.GetProfileIndex(null, &state));
    }

    [Fact]
    public void VideoProfileWithoutStateIsTheDefault()
    {
        // Quality 16 and profile 5 match the table's profile 5 row, but the frame rate is 20
        // instead of 21.
        Assert.Equal(16, Module1.GetQualityValue(null, null));
        Assert.Equal(20, Module1.GetFrameRateValue(null, null));
        Assert.Equal(IMAGE_RESOLUTION.FULL_RES, Module1.GetImageResolution(null, null));
        Assert.Equal(5, Module1.GetProfileIndex(null, null));
    }

    [Theory]
    [InlineData(100, 49)]
    [InlineData(-100, -49)]
    [InlineData(10, 10)]
    public void BrightnessIsClamped(int brightness, int expected)
    {
        s_QS_PictureSettings settings = new s_QS_PictureSettings { Brightness = brightness };
        Assert.Equal(expected, Module1.NormalizeBrightness(&settings, false));
    }

    [Theory]
    [InlineData(-128, 0)]
    [InlineData(-78, 0)]
    [InlineData(-77, 1)]
    [InlineData(-53, 1)]
    [InlineData(-52, 2)]
    [InlineData(-28, 2)]
    [InlineData(-27, 3)]
    [InlineData(-3, 3)]
    [InlineData(-2, 4)]
    [InlineData(22, 4)]
    [InlineData(23, 5)]
    [InlineData(72, 5)]
    [InlineData(73, 6)]
    [InlineData(-129, 6)]
    public void SharpnessFallsInBuckets(int sharpness, int expected)
    {
        s_QS_PictureSettings settings = new s_QS_PictureSettings { Sharpness = sharpness };
        Assert.Equal(expected, Module1.NormalizeSharpness(&settings, false));
    }

    [Theory]
    [InlineData(-128, 0)]
    [InlineData(-77, 0)]
    [InlineData(-76, 1)]
    [InlineData(-26, 1)]
    [InlineData(-25, 2)]
    [InlineData(25, 2)]
    [InlineData(26, 3)]
    [InlineData(76, 3)]
    [InlineData(77, 4)]
    [InlineData(-129, 4)]
    public void SaturationFallsInBuckets(int saturation, int expected)
    {
        s_QS_PictureSettings settings = new s_QS_PictureSettings { Saturation = saturation };
        Assert.Equal(expected, Module1.NormalizeSaturation(&settings, false));
    }

    [Fact]
    public void ModelRules()
    {
        foreach (uint model in new uint[] { 8180, 8185, 8360, 8365, 20180, 20185 })
        {
            Assert.True(Module1.IsPanoramicModel(model));
            Assert.False(Module1.IsSingleSensorModel(null, model));
        }
        Assert.False(Module1.IsPanoramicModel(8170));
        Assert.True(Module1.IsModelEndingInFive(8185));
        Assert.False(Module1.IsModelEndingInFive(8180));
        Assert.True(Module1.IsModelSupported(1));
        // With a null first argument, 2000 counts as single-sensor and 1999 does not.
        Assert.True(Module1.IsSingleSensorModel(null, 2000));
        Assert.False(Module1.IsSingleSensorModel(null, 1999));

        DaldelorBravoDex hardware = new DaldelorBravoDex { Model = 8180 };
        Assert.Equal(4, Module1.GetSensorCount(&hardware));
        hardware.Model = 3130;
        Assert.Equal(1, Module1.GetSensorCount(&hardware));
    }

    [Fact]
    public void ImageRequestNamesResolutionWindowAndQuality()
    {
        // x1 and y1 are the corner plus the size: 16+320 gives 336 and 32+240 gives 272, and
        // HALF_RES is written as half.
        Assert.Equal("image?res=full&x0=16&y0=32&x1=336&y1=272&quality=21&doublescan=0",
            Module1.BuildImageRequest(null, IMAGE_RESOLUTION.FULL_RES, 21, 16, 32, 320, 240));
        Assert.Equal("image?res=half&x0=0&y0=0&x1=800&y1=600&quality=16&doublescan=0",
            Module1.BuildImageRequest(null, IMAGE_RESOLUTION.HALF_RES, 16, 0, 0, 800, 600));
    }
}
