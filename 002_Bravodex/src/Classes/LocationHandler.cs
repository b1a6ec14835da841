/*
 * Gets a one-time GPS fix and reverse-geocodes it into an address. StartGPS checks the
 * fine-location permission and creates the LocationManager on first use. When the last fix is over
 * an hour old, it requests updates from the first enabled fine-accuracy provider and keeps the
 * last known location in the meantime. A fix arrives through OnLocationChanged, or through
 * OnStatusChanged using the last known location when a provider becomes unavailable. Either path
 * stores the fix, records the time, stops updates, raises GPSFix and starts StartCountryLookup.
 * That lookup runs the Geocoder on a background task and raises CountryFix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using System.Globalization;

using Java.Lang;
using System.Threading.Tasks;

namespace Bravodex.Classes
{
  class LocationHandler : Java.Lang.Object, Android.Locations.ILocationListener
  {
    /// <summary>
    /// Created by the first StartGPS call that has permission, reused afterwards, and released by
    /// Dispose.
    /// </summary>
    private LocationManager m_LM = null;
    /// <summary>
    /// Starts as the smallest DateTime, so the first StartGPS sees more than an hour elapsed and
    /// requests updates.
    /// </summary>
    private DateTime m_LastFixTime;
    /// <summary>
    /// Holds the context from the latest StartGPS call, which is reused for the geocoder after a
    /// fix.
    /// </summary>
    private Context m_C;

    public Location Location = null;
    public Address Address = null;

    public event EventHandler<Location> GPSFix;
    public event EventHandler<Address> CountryFix;

    public string GetLocationInfo()
    {
      string s = "";
      try
      {
        s += $"LastFixTime: {m_LastFixTime.ToString(CultureInfo.InvariantCulture)}\r\n";
        if (Location != null)
        {
          s += $"Lat: {Location.Latitude.ToString(CultureInfo.InvariantCulture)}\r\n";
          s += $"Long: {Location.Longitude.ToString(CultureInfo.InvariantCulture)}\r\n";
          s += $"Alt: {Location.Altitude.ToString(CultureInfo.InvariantCulture)}\r\n";
        }
        else
        {
          s += "GPS Location not available\r\n";
        }
        if (Address != null)
        {
          s += $"Country: {Address.CountryCode ?? "Not available"}\r\n";
          s += $"PostalCode: {Address.PostalCode ?? "Not available"}\r\n";
        }
        else
        {
          s += "Address not available\r\n";
        }
      }
      catch (System.Exception ex) { BravodexAnalytics.HandleException(nameof(LocationHandler), nameof(GetLocationInfo), ex); }
      s += "\r\n\r\n";
      return s;
    }

    /// <summary>
    /// Returns true when updates were requested, or when a Location is already held within an hour
    /// of the last fix. Without fine-location permission it returns false.
    /// </summary>
    public bool StartGPS(Context context)
    {
      bool flag = false;
      m_C = context;
      if (context.CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted)
      {
        if (m_LM == null)
        {
          try
          {
            m_LM = (LocationManager)context.GetSystemService(Context.LocationService);
          }
          catch (System.Exception ex) { BravodexAnalytics.HandleException(nameof(LocationHandler), nameof(StartGPS) + "(): m_LM == null", ex); }

        }
        if (m_LM != null)
        {
          // A fix less than 3600 seconds old is reused instead of requesting a new one.
          if (System.DateTime.Now.Subtract(m_LastFixTime).TotalSeconds > 3600)
          {
            try
            {
              Criteria c = new Criteria { Accuracy = Accuracy.Fine };
              IList<string> providers = m_LM.GetProviders(c, true);
              string provider = "";
              if (providers.Any())
              {
                provider = providers.First();
                // A minimum time and distance of zero ask for every update. The first fix then
                // stops them in OnLocationChanged.
                m_LM.RequestLocationUpdates(provider, 0, 0, this);
                flag = true;
                // The last known location, which may be null, stands in until a fresh fix arrives.
                Location = m_LM.GetLastKnownLocation(provider);
              }
            }
            catch (System.Exception ex) { BravodexAnalytics.HandleException(nameof(LocationHandler), nameof(StartGPS) + "(): m_LM == null", ex); }

          }
          else if (Location != null)
          {
            flag = true;
          }
        }
      }
      return flag;
    }

    /// <summary>
    /// Does nothing while Location is null. Otherwise the Geocoder runs on a started Task, so
    /// Address and CountryFix are set on that task's thread.
    /// </summary>
    public bool StartCountryLookup(Context context)
    {
      bool flag = false;
      if (Location != null)
      {
        new Task(() =>
        {
          try
          {
            Geocoder g = new Geocoder(context);
            // Up to two results are requested, and only the first is used.
            var t = g.GetFromLocation(Location.Latitude, Location.Longitude, 2);

            Address a = t.FirstOrDefault();
            if (a != null)
            {
              Address = a;
              CountryFix?.Invoke(this, Address);
            }
          }
          catch (System.Exception ex) { BravodexAnalytics.HandleException(nameof(LocationHandler), "ReverseGeocodeCurrentLocation", ex); }
        }).Start();
      }
      return flag;
    }

    protected override void Dispose(bool disposing)
    {
      // Each cleanup step has its own try, so a failure in one, for example when m_LM is null,
      // still lets the others and base.Dispose run.
      try
      {
        m_LM.RemoveUpdates(this);
        m_LM.Dispose();
        m_LM = null;
      }
      catch (System.Exception ex) { BravodexAnalytics.HandleException(nameof(LocationHandler), nameof(Dispose) + "1", ex); }
      try
      {
        CountryFix = null;
        GPSFix = null;
      }
      catch (System.Exception ex) { BravodexAnalytics.HandleException(nameof(LocationHandler), nameof(Dispose) + "2", ex); }
      try
      {
        Location = null;
      }
      catch (System.Exception ex) { BravodexAnalytics.HandleException(nameof(LocationHandler), nameof(Dispose) + "3", ex); }

      base.Dispose(disposing);
    }

    public void OnLocationChanged(Location location)
    {
      Location = location;
      if (location != null)
      {
        try
        {
          m_LastFixTime = DateTime.Now;
          // Stopping updates here means each StartGPS request yields only one fix.
          m_LM.RemoveUpdates(this);
          GPSFix?.Invoke(this, Location);
          StartCountryLookup(m_C);
        }
        catch (System.Exception ex) { BravodexAnalytics.HandleException(nameof(LocationHandler), nameof(OnLocationChanged), ex); }
      }
    }

    public void OnProviderDisabled(string provider)
    {
    }

    public void OnProviderEnabled(string provider)
    {
    }

    /// <summary>
    /// When the provider reports anything other than Available, its last known location is used and
    /// handled like a fresh fix.
    /// </summary>
    public void OnStatusChanged(string provider, [GeneratedEnum] Android.Locations.Availability status, Bundle extras)
    {
      if (status != Android.Locations.Availability.Available)
      {
        try
        {
          Location l = m_LM.GetLastKnownLocation(provider);
          if (l != null)
          {
            Location = l;
            m_LastFixTime = DateTime.Now;
            m_LM.RemoveUpdates(this);
            GPSFix?.Invoke(this, Location);
            StartCountryLookup(m_C);
          }
        }
        catch (System.Exception ex) { BravodexAnalytics.HandleException(nameof(LocationHandler), nameof(OnStatusChanged), ex); }
      }
    }
  }
}
