/*
 * Checks that every value of four option enums has non-empty display text, which is read by
 * reflection from the DescriptionAttribute on the enum field, and pins four sample texts.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using GAFControl.Interop;
using Xunit;

namespace GAFControl.Tests;

public class EnumDescriptionsTests
{
    /// <summary>
    /// A value with no DescriptionAttribute makes GetCustomAttribute return null, so the test fails
    /// with an exception rather than an assertion message.
    /// </summary>
    private static string DisplayText(Enum value) =>
        value.GetType().GetField(value.ToString()).GetCustomAttribute<DescriptionAttribute>().Description;

    [Fact]
    public void EveryOptionValueShowsItsText()
    {
        foreach (var type in new[] { typeof(BackdropPosition), typeof(ClipPlaneMode), typeof(QuarterViewMode), typeof(ShadowMode) })
        {
            foreach (Enum value in Enum.GetValues(type))
                Assert.False(string.IsNullOrEmpty(DisplayText(value)), $"{type.Name}.{value} has no display text");
        }

        Assert.Equal("Front", DisplayText(ClipPlaneMode.Front));
        Assert.Equal("Quarter 3", DisplayText(QuarterViewMode.Quarter3));
        Assert.Equal("Plane and grid", DisplayText(ShadowMode.PlaneGrid));
        Assert.Equal("Bottom right", DisplayText(BackdropPosition.BottomRight));
    }
}
