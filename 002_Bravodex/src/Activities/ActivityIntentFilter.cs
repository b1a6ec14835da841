/*
 * Answers other apps' intents asking either for the list of known device names or for one
 * measurement, and sends the answer back as the activity result. OnResume first makes sure the
 * global state exists. If GlobalItems.S is null it runs startup stage 1, sends devices below API
 * 26 to NotCompatActivity, and otherwise runs stage 2 on a background task whose callback routes
 * HandleIntent to the UI thread. HandleIntent either returns the device names as JSON, or checks
 * the requested mode and device, sets the global measurement state, sets Started and opens a
 * measuring screen. On a later resume with Started true, the single recorded measurement is
 * returned as JSON; anything else ends as Canceled.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Microsoft.AppCenter.Crashes;
using SyraVel;
using Bravodex.Classes;
using Bravodex.Model;
using Bravodex.Views;
using Newtonsoft.Json;
using static Bravodex.Classes.GlobalItems;
using static Bravodex.Classes.UtilityClass;

namespace Bravodex.Activities
{
    [Activity(Label = "Bravodex", Theme = "@style/BravodexTheme.Splash")]
    [IntentFilter(new[] { "com.Bravodex.Bravodex.Measure" }, Categories = new[] { "android.intent.category.DEFAULT" })]
    [IntentFilter(new[] { "com.Bravodex.Bravodex.DevList" }, Categories = new[] { "android.intent.category.DEFAULT" })]
    public class ActivityIntentFilter : AppCompatActivity
    {
        // The launching Intent, kept from OnCreate and reused as the result Intent, so the
        // "DevList", "Measurement" and "Error" extras go back to the caller together with the
        // request's own extras.
        private Intent mIntent;
        // The raw "Mode" text from the request, kept so the returned measurement JSON is built
        // with the same mode string the caller sent.
        private string ModeString = "";
        // False until HandleIntent opens a measurement screen. OnResume uses it to tell the first
        // resume, which handles the request, from the return from that screen, which delivers the
        // result.
        private bool Started;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            mIntent = Intent;
            Started = false;
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Cleared on every resume and set back to true only just before HandleIntent opens a
            // measurement screen.
            GlobalItems.FlagAPIMeasurement = false;
            if (GlobalItems.S == null)
            {
                StartupPrepStage1(this, false);

                // On SDK levels below 26 this path opens NotCompatActivity and skips stage 2 and
                // its callback.
                if ((int)Build.VERSION.SdkInt < 26)
                {
                    StartActivity(typeof(NotCompatActivity));
                    return;
                }
                else
                {
                    // Stage 2 runs off the UI thread. StartupCallback is passed in so the request
                    // is handled once stage 2 calls it.
                    new System.Threading.Tasks.Task(
                    () => StartupPrepStage2(this, false, StartupCallback)
                    ).Start();
                }
            }
            else
            {
                if (!Started)
                {
                    HandleIntent();
                    return;
                }

                // Only exactly one recorded measurement counts as success. Zero or several give
                // Canceled with "Error" set to "Canceled".
                if (GlobalItems.Measurements.Count == 1)
                {
                    mIntent.PutExtra("Measurement", GlobalItems.Measurements[0].GetJsonObject(ModeString).ToString());
                    SetResult(Result.Ok, mIntent);
                    Finish();
                    return;
                }

                mIntent.PutExtra("Error", "Canceled");
                SetResult(Result.Canceled, mIntent);
                Finish();
            }
        }

        internal void StartupCallback()
        {
            // The callback can arrive from the background task, and HandleIntent sets results and
            // starts activities, so it is posted to the UI thread.
            RunOnUiThread(() => HandleIntent());
        }

        internal void HandleIntent()
        {
            if (mIntent != null)
            {
                // These action strings match the two IntentFilter attributes on the class.
                if (mIntent.Action == "com.Bravodex.Bravodex.DevList")
                {
                    //Handle DevList
                    List<string> list = new List<string>();
                    // The result is a JSON array of the Name of each entry in
                    // GlobalItems.Bravodexs, for example ["A","B"]. An empty collection gives
                    // "[]".
                    foreach (BravodexModule mm in GlobalItems.Bravodexs)
                    {
                        list.Add(mm.Name);
                    }

                    mIntent.PutExtra("DevList", JsonConvert.SerializeObject(list));
                    SetResult(Result.Ok, mIntent);
                    Finish();

                    return;
                }
                else if (mIntent.Action == "com.Bravodex.Bravodex.Measure")
                {
                    //Handle Measure

                    string mode = mIntent.GetStringExtra("Mode");
                    ModeString = mode;
                    string device = mIntent.GetStringExtra("Device");

                    BravodexModes measuremode;
                    // A missing or empty "Mode" extra maps to none, the same as an unrecognised
                    // keyword, and both are rejected below.
                    if (!string.IsNullOrEmpty(mode))
                    {
                        measuremode = GetModeFromString(mode);
                    }
                    else
                    {
                        measuremode = BravodexModes.none;
                    }

                    bool isMeasureModeOk = true;

                    if (measuremode == BravodexModes.none)
                    {
                        isMeasureModeOk = false;
                    }
                    else if (measuremode == BravodexModes.threedtrajectory || measuremode == BravodexModes.irregularcurve || measuremode == BravodexModes.irregularshape || measuremode == BravodexModes.digitallevel)
                    {
                        isMeasureModeOk = false;
                    }

                    if (!isMeasureModeOk)
                    {
                        mIntent.PutExtra("Error", $"Invalid mode");
                        SetResult(Result.Canceled, mIntent);
                        Finish();
                    }

                    //Check Device Inputs
                    if (!string.IsNullOrEmpty(device))
                    {
                        // "Phone" picks the phone only when FlagCalibrated is set. Otherwise both
                        // flags are cleared, which fails the device check below. With no "Device"
                        // extra at all, the existing flags are left as they are and checked as
                        // they stand.
                        if (device == "Phone")
                        {
                            if (GlobalItems.S.FlagCalibrated)
                            {
                                GlobalItems.S.FlagUsePhone = true;
                                GlobalItems.S.FlagUseBLE = false;
                            }
                            else
                            {
                                GlobalItems.S.FlagUsePhone = false;
                                GlobalItems.S.FlagUseBLE = false;
                            }
                        }
                        else
                        {
                            BravodexModule mm;
                            // Names are compared exactly and case-sensitively with string.Equals.
                            // An unknown name clears both flags.
                            mm = GlobalItems.Bravodexs.Find(item => item.Name.Equals(device));
                            if (mm != null)
                            {
                                GlobalItems.S.BleDeviceName = mm.Name;
                                GlobalItems.S.FlagUsePhone = false;
                                GlobalItems.S.FlagUseBLE = true;
                            }
                            else
                            {
                                GlobalItems.S.FlagUsePhone = false;
                                GlobalItems.S.FlagUseBLE = false;
                            }
                        }
                    }

                    bool isDeviceOk = true;
                    // A device passes only when exactly one of phone or BLE is selected and, for
                    // the phone, the mode allows it. For example, a calibrated phone with a mode
                    // that allows the phone passes, while both flags false (or both true) fails.
                    if (!ModeMenuItem.AllowPhone(measuremode) && GlobalItems.S.FlagUsePhone)
                    {
                        isDeviceOk = false;
                    }
                    else if (GlobalItems.S.FlagUseBLE == GlobalItems.S.FlagUsePhone) // they should be alternated
                    {
                        isDeviceOk = false;
                    }
                    if (!isDeviceOk)
                    {
                        mIntent.PutExtra("Error", "Invalid device selected");
                        SetResult(Result.Canceled, mIntent);
                        Finish();
                    }

                    //Handle Measure Request
                    if (isMeasureModeOk & isDeviceOk)
                    {
                        GlobalItems.BravodexMode = measuremode;
                        GlobalItems.AllowPhone = ModeMenuItem.AllowPhone(measuremode);
                        GlobalItems.FlagTutorialMode = false;
                        // GlobalItems.Measurements is cleared here so the count checked in
                        // OnResume reflects only this request.
                        GlobalItems.listPoI.Clear();
                        GlobalItems.UnitsCheckHighPrecisionAllowed();

                        GlobalItems.Measurements.Clear();
                        GlobalItems.FlagAPIMeasurement = true;

                        Started = true;

                        // Polygon and points3d requests go to the drawing screen. Every other mode
                        // plays the start sound and opens MeasuringActivity.
                        if (measuremode == BravodexModes.Polygon || measuremode == BravodexModes.points3d || measuremode == BravodexModes.threedtrajectory)
                        {
                            StartActivity(typeof(ActivityDrawMeasurement));
                        }
                        else
                        {
                            GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxStartMeasure);
                            StartActivity(typeof(MeasuringActivity));
                        }

                        return;
                    }
                }
            }
            else
            {
                // A null Intent finishes at once with Canceled and no extras.
                SetResult(Result.Canceled);
                Finish();
            }
        }

        // Maps the caller's lower-case mode keyword to a BravodexModes value by exact,
        // case-sensitive comparison. For example, "2darea" gives _2Darea, while "Object" or any
        // unlisted text gives none.
        internal BravodexModes GetModeFromString(string mode)
        {
            if (mode == "object")
            {
                return BravodexModes.object1;
            }
            else if (mode == "space")
            {
                return BravodexModes.space;
            }
            else if (mode == "height")
            {
                return BravodexModes.height;
            }
            else if (mode == "thickness")
            {
                return BravodexModes.thickness;
            }
            else if (mode == "piperun")
            {
                return BravodexModes.pipeRun;
            }
            else if (mode == "anglelines")
            {
                return BravodexModes.anglelines;
            }
            else if (mode == "anglesurfaces")
            {
                return BravodexModes.anglesurface;
            }
            else if (mode == "digitallevel")
            {
                return BravodexModes.digitallevel;
            }
            else if (mode == "hlevel")
            {
                return BravodexModes.hlevel;
            }
            else if (mode == "hleveldistance")
            {
                return BravodexModes.hleveldistance;
            }
            else if (mode == "vlevel")
            {
                return BravodexModes.vlevel;
            }
            else if (mode == "vleveldistance")
            {
                return BravodexModes.vleveldistance;
            }
            else if (mode == "gradient")
            {
                return BravodexModes.gradient;
            }
            else if (mode == "gradientdistance")
            {
                return BravodexModes.gradientdistance;
            }
            else if (mode == "riserun")
            {
                return BravodexModes.riserun;
            }
            else if (mode == "layout")
            {
                return BravodexModes.Layout;
            }
            else if (mode == "2darea")
            {
                return BravodexModes._2Darea;
            }
            else if (mode == "3dvolume")
            {
                return BravodexModes._3Dvolume;
            }
            else if (mode == "circle")
            {
                return BravodexModes.circle;
            }
            else if (mode == "arc")
            {
                return BravodexModes.arc;
            }
            else if (mode == "points3d")
            {
                return BravodexModes.points3d;
            }
            else if (mode == "polygon")
            {
                return BravodexModes.Polygon;
            }
            else if (mode == "irregularshape")
            {
                return BravodexModes.irregularshape;
            }
            else if (mode == "irregularcurve")
            {
                return BravodexModes.irregularcurve;
            }
            else if (mode == "3dtrajectory")
            {
                return BravodexModes.threedtrajectory;
            }

            return BravodexModes.none;
        }
    }
}
