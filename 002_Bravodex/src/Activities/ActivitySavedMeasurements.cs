/*
 * Shows the saved measurements from GlobalItems.SMFDB in a RecyclerView backed by SMFAdapter, lets
 * the user filter them by name and by mode, and lets them open, share, rename or delete the
 * selected entries. Filter state lives in FilterOnName, FilterOnMode and ModeFilter and is
 * mirrored to GlobalItems so it lasts between visits: OnCreate reads it and OnPause writes it
 * back. Each filter change goes through UpdateFilter, which queries the database on a background
 * task and hands the rows to the adapter on the UI thread. The adapter reports selection counts
 * through OnSelectionChanged, and those counts drive UpdateButtons; OnResume attaches the adapter
 * handlers and OnPause removes them. SaveEditMeasurement is static, so other screens can use the
 * same naming dialog to store a new measurement.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Bravodex.Model;
using Android.Support.V7.App;
using System.Collections.Generic;
using System.Linq;
using SyraVel;
using Bravodex.Classes;
using System.Threading.Tasks;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Bravodex.Activities
{
	[Activity(Label = "ActivitySavedMeasurements", ScreenOrientation = ScreenOrientation.Portrait)]
	public class ActivitySavedMeasurements : AppCompatActivity
    {
        private RecyclerView mRecyclerView;
        private RecyclerView.LayoutManager mLayoutManager;

        private SMFAdapter smfAdapter;

        private Button buttonFilterMode;
        private Button buttonFilterName;
        private ImageButton buttonOpen;
        private ImageButton buttonShare;
        private ImageButton buttonDelete;

        /// <summary>
        /// Modes in the order the mode picker shows them; PrepModePickerList fills this so that
        /// picker index n maps to mModes[n].
        /// </summary>
        private List<BravodexModes> mModes;

        /// <summary>
        /// True only when a name filter is really applied; GlobalItems.NameFilter may hold the
        /// localized "all" label for the button text while this is false.
        /// </summary>
        private bool FilterOnName = false;
        /// <summary>
        /// ModeFilter keeps its last value when the mode filter is cleared; only this flag decides
        /// whether it is applied.
        /// </summary>
        private bool FilterOnMode = false;
        private BravodexModes ModeFilter = BravodexModes.NotSelected;

        /// <summary>
        /// Kept per activity instance, so the legacy warning appears at most once until the
        /// activity is created again.
        /// </summary>
        private bool FlagHaveWarnedOldSavedMeasurementsAlready = false;

        /// <summary>
        /// Count of selected rows, set from the adapter's OnSelectionChanged and read by
        /// UpdateButtons.
        /// </summary>
        private int NumSelected = 0;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Without loaded settings the app goes through startup preparation, and none of the
            // views or the adapter are set up here.
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }


            // Get the user's filter choices
            if (string.IsNullOrEmpty(GlobalItems.NameFilter))
            {
                // An empty stored name means no name filter, so the "all" label is stored instead
                // and the name button can show it.
                GlobalItems.NameFilter = GetString(Resource.String.smf_filter_all);
                FilterOnName = false;
            } else
            {
                FilterOnName = true;
            }
            // NotSelected is the stored marker for no mode filter, as written by OnPause.
            ModeFilter = GlobalItems.ModeFilter;
            if (ModeFilter == BravodexModes.NotSelected)
                FilterOnMode = false;
            else
                FilterOnMode = true;


            SetContentView(Resource.Layout.ActivitySavedMeasurements);

            UtilityClass.AddNavBar(this, GetString(Resource.String.SavedMeasurementsActivity), true);

            // Get our RecyclerView layout:
            mRecyclerView = FindViewById<RecyclerView>(Resource.Id.rvRecyclerView);

            //............................................................
            // Layout Manager Setup:

            // Use 'LinearLayoutManager' (or possibly 'GridLayoutManager':
            mLayoutManager = new LinearLayoutManager(this);
            mRecyclerView.SetLayoutManager(mLayoutManager);

            //............................................................
            // Dividing Lines setup:
            var dividerItemDecoration = new DividerItemDecoration(this, DividerItemDecoration.Vertical);
            mRecyclerView.AddItemDecoration(dividerItemDecoration);

            // Create our adapter
            smfAdapter = new SMFAdapter(this);
            // The adapter starts empty; OnResume calls UpdateFilter to load the rows.
            mRecyclerView.SetAdapter(smfAdapter);

            // Controls
            buttonFilterMode = FindViewById<Button>(Resource.Id.ButtonFilterMode);
            buttonFilterMode.Click += ButtonFilterMode_Click;
            buttonFilterName = FindViewById<Button>(Resource.Id.ButtonFilterName);
            buttonFilterName.Click += ButtonFilterName_Click;
            buttonOpen = FindViewById<ImageButton>(Resource.Id.ButtonOpen);
            buttonShare = FindViewById<ImageButton>(Resource.Id.ButtonShare);
            buttonDelete = FindViewById<ImageButton>(Resource.Id.ButtonDelete);
            buttonOpen.Click += ButtonOpen_Click;
            buttonShare.Click += ButtonShare_Click;
            buttonDelete.Click += ButtonDelete_Click;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var retval = false;
            // Only the toolbar's Home item is handled, and it closes this screen; any other item
            // returns false.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                retval = true;
            }
            return retval;
        }

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            // GetSelected returns the adapter's own selection list, so selItems is read in the OK
            // handler before DeleteSelected clears it.
            var selItems = smfAdapter.GetSelected();
            if (selItems == null || selItems.Count == 0)
                return;

            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle(GetString(Resource.String.bravodex_dlg_title_confirm_delete));
            // The %1 placeholder in the localized message is replaced with the count, so three
            // selected rows put 3 where %1 was.
            var tempS = GetString(Resource.String.smf_delete_n_entries).Replace("%1", selItems.Count.ToString());
            builder.SetMessage(tempS);
            builder.SetNegativeButton(GetString(Resource.String.dialog_cancel), (s, ea) =>
            {
                return;
            });
            builder.SetPositiveButton(GetString(Resource.String.bravodex_ok), (s, ea) =>
            {
                // Now we can delete
                foreach (var d in selItems)
                {
                    GlobalItems.SMFDB.Delete(d.Id);
                }

                // Clears the adapter's selection and raises OnSelectionChanged with zero, which
                // resets NumSelected and the buttons.
                smfAdapter.DeleteSelected();

                // Reloads the list with the current filters so the view matches what remains
                // stored.
                UpdateFilter();
                UpdateButtons();
            });
            builder.Create().Show();
        }

        private void ButtonShare_Click(object sender, EventArgs e)
        {
            var selItems = smfAdapter.GetSelected();
            if (selItems != null && selItems.Count > 0)
            {
                var tempS = GetString(Resource.String.smf_share_pre);
                // The text body is the localized prefix and a blank line, then for each entry its
                // name, its mode and date on one line, and its value followed by a blank line, and
                // finally the tagline and website.
                string s = tempS + "\n\n";
                foreach (var smf in selItems)
                {
                    s += smf.Name + "\n";
                    // The stored mode text is parsed case-insensitively into BravodexModes so it
                    // can be shown under its localized name; text that matches no mode makes
                    // Enum.Parse throw.
                    s += UtilityClass.GetLocalizedMode((BravodexModes)Enum.Parse(typeof(BravodexModes), smf.Mode, true)) + " " + smf.DateTime.ToString() + "\n";
                    s += smf.ValueString + "\n\n";
                }
                s += GetString(Resource.String.smf_share_tagline) + "\n";
                s += GetString(Resource.String.smf_share_website);

                Intent sendIntent = new Intent();
                sendIntent.SetAction(Intent.ActionSend);
                sendIntent.SetType("text/plain");
                sendIntent.PutExtra(Intent.ExtraSubject, tempS);
                sendIntent.PutExtra(Intent.ExtraText, s);

                // The chooser lets the user pick the sending app; the subject carries only the
                // prefix text.
                Intent shareIntent = Intent.CreateChooser(sendIntent, GetString(Resource.String.email_using));
                if (shareIntent != null)
                {
                    BravodexAnalytics.TrackShare("Android_ShareUsing", selItems.Count);
                    StartActivity(shareIntent);
                }
            }
        }

        private void ButtonOpen_Click(object sender, EventArgs e)
        {
            // Open is enabled only when exactly one row is selected (see UpdateButtons), so the
            // first selected item is the one to open.
            var selItem = smfAdapter.GetSelected().First();

            // open this saved measurement in 
            var smf = GlobalItems.SMFDB.GetSavedMeasurement(selItem.Id);

            // Get the appropriate mode:
            GlobalItems.BravodexMode = (BravodexModes)Enum.Parse(typeof(BravodexModes), smf.Mode);

            // Get the data
            GlobalItems.Measurements.Clear();
            // Import rebuilds the Measurement from the stored data; an averaged measurement also
            // carries its individual readings.
            Measurement m = Measurement.Import(smf.Data, smf.Name);

            // For an average, the average goes to GlobalItems.AverageM and its individual readings
            // fill GlobalItems.Measurements; otherwise the single measurement is the only entry.
            if (m.FlagAverage)
            {
                GlobalItems.AverageM = m;
                foreach (var ind in m.IndiMeasurements)
                    GlobalItems.Measurements.Add(ind);
            }
            else
                GlobalItems.Measurements.Add(m);


            // set the mode
            GlobalItems.BravodexMode = m.Mode;

            // Now why did we get here in the first place?
            var retTo = GlobalItems.eSavedMeasurementReturnTo;

            // Default
            var amTo = GlobalItems.MeasureUsingReturnTo.Universal;

            // if toolbox, wire or venturi, we're going to just parse it back into the view...
            if (GlobalItems.BravodexMode == BravodexModes.ToolBox ||
                GlobalItems.BravodexMode == BravodexModes.WireDiameter ||
                GlobalItems.BravodexMode == BravodexModes.VenturiSizer)
            {
                // ToolBox, WireDiameter and VenturiSizer reopen on the drawing view; every other
                // mode goes to the universal view.
                amTo = GlobalItems.MeasureUsingReturnTo.DrawMeasurement;
            }

            // If this screen was opened from the target view, finishing returns straight to it,
            // and that view then reads the measurements set above.
            if (retTo == amTo)
            {
                Finish();
                return;
            }

            // Otherwise the new return target is recorded for MainActivity, and ClearTop brings a
            // running MainActivity forward and removes the activities above it, this one included.
            GlobalItems.eSavedMeasurementReturnTo = amTo;

            Intent intent = new Intent(this, typeof(MainActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        private void ButtonFilterName_Click(object sender, EventArgs e)
        {
            AlertDialog dialog = null;

            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle(GetString(Resource.String.smf_filter_name));

            // Similar to editing for SMF
            if (!FilterOnName)
                GlobalItems.NameFilter = "";

            // The edit box starts with the current filter; the line above blanks the "all" label
            // when no name filter is active, so that label is not offered as text.
            var et = new EditText(this);
            et.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextFlagNoSuggestions;
            // 20 dp converted to pixels for this screen's density gives the box its horizontal
            // padding.
            int m = UtilityClass.ConvertDpToPixels(20, Resources.DisplayMetrics.Density);
            et.SetPadding(m, 0, m, 0);
            Color c = new Color(GetColor(Resource.Color.bravodex_darkMidBlue));
            // Alpha 160 of 255 makes the dark blue background partly transparent.
            c.A = 160;
            et.SetBackgroundColor(c);
            et.Text = GlobalItems.NameFilter;
            // Places the cursor after the existing text.
            et.SetSelection(GlobalItems.NameFilter.Length);

            builder.SetView(et);

            builder.SetNegativeButton(GetString(Resource.String.dialog_cancel), (s, ea) =>
            {
                return;
            });
            // OK applies whatever was typed as the name filter, even an empty string.
            builder.SetPositiveButton(GetString(Resource.String.bravodex_ok), (s, ea) =>
            {
                GlobalItems.NameFilter = et.Text;
                FilterOnName = true;
                // dialog is captured by the handlers and assigned by Create below, before any
                // button can be pressed.
                dialog.Cancel();
                dialog = null;
                UpdateFilter();
            });
            // The neutral button drops the name filter and puts the "all" label back for the
            // button text.
            builder.SetNeutralButton(GetString(Resource.String.smf_filter_all), (s, ea) =>
            {
                GlobalItems.NameFilter = this.GetString(Resource.String.smf_filter_all);
                FilterOnName = false;
                dialog.Cancel();
                dialog = null;
                UpdateFilter();
            });

            dialog = builder.Create();
            dialog.Window.SetSoftInputMode(Android.Views.SoftInput.StateVisible); // <<< Note that this oine has to go AFTER dialog is created
            dialog.Show();
            et.RequestFocus();
        }

        private void ButtonFilterMode_Click(object sender, EventArgs e)
        {
            // mode holds the picker's pending choice; ModeFilter changes only when OK is pressed.
            var mode = ModeFilter;
            AlertDialog dialog = null;
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle(GetString(Resource.String.smf_filter_mode_title));

            // Inflate dialog
            var viewInflated = LayoutInflater.Inflate(Resource.Layout.dialog_savedmeasurements_listmodefilter, null);
            builder.SetView(viewInflated);

            NumberPicker np = viewInflated.FindViewById<NumberPicker>(Resource.Id.numberPickerModeList);
            // PrepModePickerList must run before mModes is read below, because it fills mModes in
            // the same order as the labels.
            string[] sl = PrepModePickerList();
            np.MinValue = (0);
            // With 25 modes in the list the picker spans indices 0 to 24.
            np.MaxValue = (sl.Length - 1);
            np.SetDisplayedValues(sl);
            np.WrapSelectorWheel = (true);
            // Starts the picker on the current filter's mode.
            np.Value = mModes.FindIndex(item => item == ModeFilter);
            mode = mModes[np.Value];
            np.ValueChanged += (s, ea) =>
            {
                mode = mModes[ea.NewVal];
            };

            // Clear Filter only turns the mode filter off; ModeFilter keeps its value and becomes
            // the picker's starting position next time.
            var buttonClearFilter = viewInflated.FindViewById<Button>(Resource.Id.buttonClearFilter);
            buttonClearFilter.Click += (s, ea) =>
            {
                // clear the filter
                FilterOnMode = false;
                dialog.Cancel();
                dialog = null;
                UpdateFilter();
            };

            builder.SetNegativeButton(GetString(Resource.String.dialog_cancel), (s, ea) =>
            {
                return;
            });
            // OK applies the mode the picker last showed.
            builder.SetPositiveButton(GetString(Resource.String.bravodex_ok), (s, ea) =>
            {
                // check which one is selected
                FilterOnMode = true;
                ModeFilter = mode;

                dialog.Cancel();
                dialog = null;
                UpdateFilter();
            });

            dialog = builder.Create();

            dialog.Show();
        }

        private void UpdateFilter()
        {
            // The adapter clears its selection when the new data arrives, so the count is reset to
            // match.
            NumSelected = 0; // reset if the filter is changed, we are not keeping track of the items.
            // The button label shows the localized mode, or the "all" text when no mode filter
            // applies.
            buttonFilterMode.Text = GetString(Resource.String.smf_filter_mode) + " " + (FilterOnMode ? UtilityClass.GetLocalizedMode(ModeFilter) : GetString(Resource.String.plug_all_lc));
            buttonFilterName.Text = GetString(Resource.String.smf_filter_name) + " " + GlobalItems.NameFilter;

            // We should minimize calls to the database! Do this off the UI thread
            Task t = null;
            // The two flags pick one of four queries: mode only, name only, both, or all rows. For
            // example, FilterOnName true with FilterOnMode false lists by GlobalItems.NameFilter
            // alone.
            if (!FilterOnName && FilterOnMode)
            {
                t = new Task(() =>
                {
                    var data = GlobalItems.SMFDB.ListSavedMeasurements(ModeFilter);
                    // The query runs off the UI thread, and the adapter is changed back on the UI
                    // thread because it notifies the RecyclerView.
                    RunOnUiThread(() =>
                    {
                        smfAdapter.ChangeDataSet(data);
                    });
                });
            } else if (FilterOnName && !FilterOnMode)
            {
                t = new Task(() =>
                {
                    var data = GlobalItems.SMFDB.ListSavedMeasurements(GlobalItems.NameFilter);
                    RunOnUiThread(() =>
                    {
                        smfAdapter.ChangeDataSet(data);
                    });
                });
            } else if (FilterOnName && FilterOnMode)
            {
                t = new Task(() =>
                {
                    var data = GlobalItems.SMFDB.ListSavedMeasurements(GlobalItems.NameFilter, ModeFilter);
                    RunOnUiThread(() =>
                    {
                        smfAdapter.ChangeDataSet(data);
                    });
                });
            }
            else
            {
                t = new Task(() =>
                {
                    var data = GlobalItems.SMFDB.ListAll();
                    RunOnUiThread(() =>
                    {
                        smfAdapter.ChangeDataSet(data);
                    });
                });
            }
            // Each task above is created unstarted, so this Start runs whichever query was chosen.
            t.Start();
        }

        private void UpdateButtons()
        {
            // Zero selected disables all three buttons; one selected also enables Open; two or
            // more leave Open off and enable only Share and Delete.
            if (NumSelected == 0)
            {
                // Open and Share not available
                buttonOpen.Enabled = false;
                buttonShare.Enabled = false;
                buttonDelete.Enabled = false;
                return;
            }
            else if (NumSelected == 1)
            {
                buttonOpen.Enabled = true;
            }
            else
            {
                // can't open multiple at once so make sure button is off
                buttonOpen.Enabled = false;
            }

            // For 1 or more: SHARE, DELETE
            buttonShare.Enabled = true;
            buttonDelete.Enabled = true;
        }

        private void WarnLegacySavedMeasurements()
        {
            // Checks the saved setting and the per-instance flag before any database work.
            if (GlobalItems.S.FlagWarnOldSavedMeasurements && !FlagHaveWarnedOldSavedMeasurementsAlready)
            {
                // If we haven't warned already, let's check
                new Task(() =>
                {
                    // The legacy check runs on the background task, and the dialog is built on the
                    // UI thread.
                    if (SavedMeasurement.HasLegacySavedMeasurements())
                    {
                        RunOnUiThread(() =>
                        {
                            AlertDialog dialog = null;
                            AlertDialog.Builder builder = new AlertDialog.Builder(this);
                            builder.SetTitle(GetString(Resource.String.upgrade_measurement_title));
                            // %1, %2 and %3 in the localized message are replaced with the
                            // localized texts for the resources link, this screen's title and the
                            // upgrade title.
                            var tS = GetString(Resource.String.upgrade_legacy_measurements_300).Replace("%1", GetString(Resource.String.menu_resources_link_create)).Replace("%2", GetString(Resource.String.SavedMeasurementsActivity)).Replace("%3", GetString(Resource.String.upgrade_measurement_title));
                            builder.SetMessage(tS);
                            // This choice turns the warning off in the saved settings and persists
                            // them.
                            builder.SetNegativeButton(GetString(Resource.String.bravodex_dont_tell_me_again), (s, ea) =>
                            {
                                dialog.Cancel();
                                dialog = null;

                                GlobalItems.S.FlagWarnOldSavedMeasurements = false;
                                GlobalItems.S.Save();
                            });
                            builder.SetNeutralButton(GetString(Resource.String.bravodex_ok), (s, ea) =>
                            {
                                dialog.Cancel();
                                dialog = null;
                            });
                            builder.SetPositiveButton(GetString(Resource.String.menu_upgrademeasurement), (s, ea) =>
                            {
                                dialog.Cancel();
                                dialog = null;

                                StartActivity(typeof(ActivitySavedMeasurements));  // The modern "Create and Edit..."
                            });

                            // The flag is set right after showing, so later resumes of this
                            // instance skip the check.
                            dialog = builder.Create();
                            dialog.Show();

                            // and only do this ONCE in a session
                            FlagHaveWarnedOldSavedMeasurementsAlready = true;
                        });
                    }
                }).Start();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Handlers are attached here and removed in OnPause, so they are attached only while
            // the screen is in the foreground and never twice.
            smfAdapter.OnSelectionChanged += SmfAdapter_OnSelectionChanged;
            smfAdapter.OnEditSavedMeasurement += SmfAdapter_OnEditSavedMeasurement;

            // Reloads the rows with the current filters each time the screen returns, which picks
            // up changes made elsewhere.
            UpdateFilter();
            UpdateButtons();

            WarnLegacySavedMeasurements();
        }

        protected override void OnPause()
        {
            base.OnPause();

            smfAdapter.OnSelectionChanged -= SmfAdapter_OnSelectionChanged;
            smfAdapter.OnEditSavedMeasurement -= SmfAdapter_OnEditSavedMeasurement;

            // Keep the user's choices persistent:
            if (FilterOnMode)
                GlobalItems.ModeFilter = ModeFilter;
            else
                GlobalItems.ModeFilter = BravodexModes.NotSelected;

            // An unused name filter is stored as empty, and OnCreate turns that back into the
            // "all" label.
            if (!FilterOnName)
                GlobalItems.NameFilter = string.Empty;
        }

        private void SmfAdapter_OnEditSavedMeasurement(object sender, EditSMFEventArgs e)
        {
            // Opens the shared naming dialog in edit mode for the row the adapter reported.
            SaveEditMeasurement(this, e.smf, true);
        }

        private void SmfAdapter_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NumSelected = e.NumItemsSelected;
            UpdateButtons();
        }

        private string[] PrepModePickerList()
        {
            // Order here shows the favorite measures at the top
            List<BravodexModes> l = new List<BravodexModes>
            {
                BravodexModes.Area,
                BravodexModes.AreaRectangle,
                BravodexModes.Circle,
                BravodexModes.Arc,
                BravodexModes.Dowel,
                BravodexModes.Rectangle,
                BravodexModes.Angle,
                BravodexModes.Hexagon,
                BravodexModes.Prism,
                BravodexModes.Pyramid,
                BravodexModes.Sphere,
                BravodexModes.Cylinder,
                BravodexModes.RectEccentric,
                BravodexModes.Ellipse,
                BravodexModes.HalfCircle,
                BravodexModes.SectorAngle,
                BravodexModes.RectOnCircle,
                BravodexModes.WireDiameter,
                BravodexModes.Polygon,
                BravodexModes.Cone,
                BravodexModes.SampleDiameter,
                BravodexModes.Height,
                BravodexModes.Hidden,
                BravodexModes.ToolBox,
                BravodexModes.VenturiSizer
            };

            // Labels are built in the same order as l, and l is kept as mModes, so a picker index
            // maps directly to its mode.
            List<String> retListString = new List<string>();

            foreach (var s in l)
            {
                retListString.Add(UtilityClass.GetLocalizedMode(s));
            }

            mModes = l;

            return retListString.ToArray();
        }

        /// <summary>
        /// With edit true, the dialog fills in the current name and updates the existing database
        /// row; otherwise it stores smf as a new row and shows a toast. The shown dialog is
        /// returned to the caller.
        /// </summary>
        public static AlertDialog SaveEditMeasurement(Context context, SavedMeasurementFull smf, bool edit = false, Measurement m = null)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            builder.SetTitle(context.GetString(edit ? Resource.String.smf_edit_title : Resource.String.smf_title));
            // The message shows the value being named after the localized info text.
            builder.SetMessage(context.GetString(Resource.String.smf_msg_info) + " " + smf.ValueString);

            EditText et = new EditText(context);
            et.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextFlagNoSuggestions;
            et.Hint = context.GetString(Resource.String.smf_msg_ex);
            int p = UtilityClass.ConvertDpToPixels(20, context.Resources.DisplayMetrics.Density);
            et.SetPadding(p, 0, p, 0);
            Color c = new Color(context.GetColor(Resource.Color.bravodex_darkMidBlue));
            c.A = 160;
            et.SetBackgroundColor(c);
            if (edit)
            {
                et.Text = smf.Name;
            }
            builder.SetView(et);

            builder.SetNegativeButton(context.GetString(Resource.String.dialog_cancel), (s, e) =>
            {
                return;
            });
            builder.SetPositiveButton(context.GetString(Resource.String.smf_confirm), (s, e) =>
            {
                // The typed name is copied onto smf and, when one is given, onto the Measurement
                // m.
                var newName = et.Text;
                smf.Name = newName;
                try
                {
                    if (m != null) m.Name = newName;  // We're prepped should we need it...
                }
                catch (Exception)
                {
                    // just in case something..
                }

                if (edit)
                {
                    GlobalItems.SMFDB.Update(smf);
                    // When called from this screen, the matching row is redrawn through the
                    // adapter; this static method can reach the private smfAdapter because it
                    // belongs to the same class.
                    if (context is ActivitySavedMeasurements)
                        (context as ActivitySavedMeasurements).smfAdapter.UpdateItem(smf);
                }
                else
                {
                    GlobalItems.SMFDB.Store(smf);
                    Toast.MakeText(context, context.GetString(Resource.String.saved), ToastLength.Short).Show();
                }
            });

            var dialog = builder.Create();
            // Asks for the soft keyboard to open with the dialog so the name can be typed straight
            // away.
            dialog.Window.SetSoftInputMode(Android.Views.SoftInput.StateVisible);
            dialog.Show();
            et.RequestFocus();

            return dialog;
        }

    }

    /// <summary>
    /// Carries the adapter's selection count after a change.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public int NumItemsSelected;
    }
    /// <summary>
    /// Carries the saved measurement the user asked to rename.
    /// </summary>
    public class EditSMFEventArgs : EventArgs
    {
        public SavedMeasurementFull smf;
    }
}
