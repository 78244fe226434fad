/*
 * Opens the processor speed window against the machine that TestMachine.SetUp prepares. It checks
 * the speed, processor count and per-processor core labels, and that the status strip text changes
 * while the form is shown. It also checks that a label stays untouched after Dispose, and the
 * arithmetic of Calculate on two counter samples.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using GALVEFEN.Scripts.Utilities;
using Xunit;

public class CPUSpeedFormTests
{
    public CPUSpeedFormTests()
    {
        TestMachine.SetUp();
    }

    [Fact]
    public void TheFormShowsTheProcessorsAndKeepsUpdating()
    {
        using (var form = new CPUSpeedForm())
        {
            form.Show();
            ToolStripItemCollection status = ((StatusStrip)form.Controls["statusUpdateOnTimer"]).Items;
            string firstStatus = status[0].Text;

            Assert.Equal("2401", form.Controls["lblCurrentSpeed"].Text);
            Assert.Equal("2", form.Controls["lblNumberOfProcessors"].Text);
            Assert.Equal(new[] { "Processor 1 : 4", "Processor 2 : 2" }, ((ListBox)form.Controls["lstNumberOfCores"]).Items.Cast<string>());

            var watch = Stopwatch.StartNew();
            // Application.DoEvents pumps the message loop so the form's timer can fire; the wait
            // gives up after 5 seconds.
            while (status[0].Text == firstStatus && watch.Elapsed < TimeSpan.FromSeconds(5))
                Application.DoEvents();
            Assert.NotEqual(firstStatus, status[0].Text);
        }
    }

    [Fact]
    public void TheFormStopsUpdatingOnceDisposed()
    {
        var form = new CPUSpeedForm();
        form.Show();
        Control speed = form.Controls["lblCurrentSpeed"];
        form.Dispose();
        // The label is cleared after Dispose, so any later write to it during the next second
        // would show up in the assertion.
        speed.Text = string.Empty;

        var watch = Stopwatch.StartNew();
        while (watch.Elapsed < TimeSpan.FromSeconds(1))
            Application.DoEvents();
        Assert.Equal(string.Empty, speed.Text);
    }

    [Fact]
    public void ProcessorTimeIsTheIdleShareOfTheTimeBetweenTwoSamples()
    {
        using (var form = new CPUSpeedForm())
        {
            var first = new CounterSample(1000, 0, 0, 0, 0, 10000, PerformanceCounterType.Timer100NsInverse);
            var second = new CounterSample(1250, 0, 0, 0, 0, 11000, PerformanceCounterType.Timer100NsInverse);

            // The counter grows by 250 while the timestamp grows by 1000, which is 25 percent; the
            // expected 75 is 100 minus that. Identical samples have no elapsed time and are
            // expected to give 0.
            Assert.Equal(75, form.Calculate(first, second));
            Assert.Equal(0, form.Calculate(first, first));
        }
    }
}
