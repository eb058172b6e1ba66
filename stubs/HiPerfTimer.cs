// Stand-in for the high-resolution timer TestMethod measures with, on System.Diagnostics.Stopwatch.
using System.Diagnostics;

public class HiPerfTimer
{
    Stopwatch sc_Watch = new Stopwatch();

    public void Start()
    {
        sc_Watch.Restart();
    }

    public void Stop()
    {
        sc_Watch.Stop();
    }

    /// <summary>Seconds from the last Start to Stop.</summary>
    public double Duration
    {
        get { return sc_Watch.Elapsed.TotalSeconds; }
    }
}
