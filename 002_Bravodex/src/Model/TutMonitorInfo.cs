/*
 * Tracks one tutorial run. StartTutorial records the start time and clears the tap count, and
 * EndTutorial stamps the end and raises FlagReport only while a run is active. GetTutTimeInSeconds
 * is zero until a run ends, because start and end are set equal on construction, start and Clear.
 */
using System;
using Bravodex.Classes;
using Android.Widget;

namespace Bravodex.Model
{
  //--------------------------------------------------------------------------
  //  Tutorial Monitor Info

  public class TutMonitorInfo
  {
    DateTime TimeStart;
    DateTime TimeEnd;
   
    public int BackTapCount { get; private set; }
    public bool Running { get; private set; }

    public bool FlagReport { get; private set; }

    public TutMonitorInfo()
    {
      Running = false;

      FlagReport = false;
      TimeStart = DateTime.Now;
      TimeEnd = TimeStart;
      BackTapCount = 0;
    }

    public void StartTutorial()
    {
      TimeStart = DateTime.Now;
      TimeEnd = TimeStart;
      BackTapCount = 0;
      Running = true;
      FlagReport = false;
    }

    public void EndTutorial()
    {
      if (Running)
      {
        TimeEnd = DateTime.Now;
        Running = false;
        FlagReport = true;
      }
    }

    public void Clear()
    {
      TimeStart = DateTime.Now;
      TimeEnd = TimeStart;
      BackTapCount = 0;
      Running = false;
      FlagReport = false;
    }
    public void ReportBackTap()
    {
      // Counts taps even when no run is active; only StartTutorial and Clear reset the count.
      BackTapCount++;
    }
    public double GetTutTimeInSeconds()
    {
      return TimeEnd.Subtract(TimeStart).TotalSeconds;
    }

    public override string ToString()
    {
      return "R=" + Running.ToString() + " FR=" + FlagReport.ToString() + "Time=" + GetTutTimeInSeconds().ToString("N1") + " BackTapCount=" + BackTapCount.ToString();
    }
  }
  
}
