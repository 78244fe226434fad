/*
 * Checks that SecondaryDisplay reads its mode from the second entry of USER32_DISPLAYS and throws
 * when that variable holds only one entry.
 */
using System;
using Xunit;

public class SecondaryDisplayTests
{
    [Fact]
    public void TheSecondDisplaysModeIsRead()
    {
        Environment.SetEnvironmentVariable("USER32_DISPLAYS", "1920x1080x32@60,1280x1024x16@75/3");

        // The "/3" suffix on the second entry is expected to come back as a Rotation of 270.
        Assert.Equal(new[] { 1280, 1024, 16, 75, 270 }, new[] { SecondaryDisplay.ScreenWidth, SecondaryDisplay.ScreenHeight,
            SecondaryDisplay.BitsPerPixel, SecondaryDisplay.RefreshRate, SecondaryDisplay.Rotation });
    }

    [Fact]
    public void WithoutASecondDisplayReadingTheModeFails()
    {
        Environment.SetEnvironmentVariable("USER32_DISPLAYS", "1920x1080x32@60");

        Assert.Throws<InvalidOperationException>(() => SecondaryDisplay.ScreenWidth);
    }
}
