/*
 * Pages through the critiques in GlobalItems.Critiques one at a time, tracking the current one in
 * critIdx. The Prev and Next buttons and horizontal flings share one update: change the index,
 * refresh the number, code and title views, place the warning text, and hand the critique's image
 * list to the adapter. Stepping past either end closes the activity. In portrait the warning text
 * becomes the first row of the list, and in landscape it goes to its own TextView and any such row
 * is removed. While resumed in tutorial mode with a connected mBLE, a timer sends keep-alive
 * requests that OnPause stops.
 */
using System;
using System.Collections.Generic;
using System.Timers;

using Android.App;
using Android.OS;
using Android.Support.V7.App;

using Android.Widget;

using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Runtime;
using Android.Util;


using Bravodex.Model;
using Bravodex.Classes;
using Microsoft.AppCenter.Crashes;

namespace Bravodex.Activities
{
    [Activity(Label = "CritiqueActivity")]
    public class CritiqueActivity : AppCompatActivity, Android.Views.GestureDetector.IOnGestureListener
    {
        /// <summary>
        /// Taken from GlobalItems in OnCreate only after a non-empty check, so indexing it never
        /// meets an empty list.
        /// </summary>
        List<MeasurementCritique> Critiques;
        /// <summary>
        /// Zero-based index of the critique on screen; it starts at 0 on each creation and is not
        /// saved in the bundle, so a rotation, which recreates the activity, returns to the first
        /// critique.
        /// </summary>
        int critIdx;
        /// <summary>
        /// Rows shown by the adapter for the current critique; in portrait, row 0 can be the
        /// warning-text row added by AddMainTextToImagesList.
        /// </summary>
        List<MeasurementCritiqueImage> CritiqueImages;
        RecyclerView mRecyclerView;
        RecyclerView.LayoutManager mLayoutManager;
        CritiqueAdapter critAdapter;
          
        TextView _tvNum;
        TextView _tvCode;
        TextView _tvTitle;
        /// <summary>
        /// Found only in the landscape layout and null in portrait; every write to it sits behind a
        /// landscape rotation check.
        /// </summary>
        TextView _tvMainText;
        Android.Views.GestureDetector gestureDetect;

        /// <summary>
        /// Created on resume only when the keep-alive conditions hold, otherwise null, which
        /// OnPause tests.
        /// </summary>
        System.Timers.Timer m_KeepAliveTimer;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Android.Util.Log.Debug("Bravodex", "CritiqueActivity.OnCreate()");

            // With no critiques there is nothing to show, so the activity closes before any layout
            // is built.
            if (GlobalItems.Critiques == null || GlobalItems.Critiques.Count == 0)
            {
                this.Finish();
                return;
            }

            Critiques = GlobalItems.Critiques;
            CritiqueImages = Critiques[critIdx].ImageList;
            // Rotation 90 or 270 means landscape: the landscape layout shows the warning text in
            // its own view and strips the text row from the list. Portrait puts the text into the
            // list as its first row instead.
            var rotation = WindowManager.DefaultDisplay.Rotation;
            if (rotation == SurfaceOrientation.Rotation90
            || rotation == SurfaceOrientation.Rotation270)
            {
                SetContentView(Resource.Layout.critique_layout_land);
                RemoveMainTextFromImagesList();
                _tvMainText = FindViewById<TextView>(Resource.Id.txtMainText);
                // critIdx is still 0 here, so index 0 is the current critique.
                _tvMainText.Text = Critiques[0].WarningText;
            }
            else
            {
                SetContentView(Resource.Layout.critique_layout);
                AddMainTextToImagesList(Critiques[critIdx].WarningText);
            }

            _tvNum = FindViewById<TextView>(Resource.Id.txtNum);
            // %2 is filled with the count once and kept in the field, and %1 is replaced on each
            // step; with 3 critiques and critIdx 1, %1 becomes 2 and %2 becomes 3.
            numOfStringTemplate = GetString(Resource.String.CritiqueNumOf);
            numOfStringTemplate = numOfStringTemplate.Replace("%2", Critiques.Count.ToString());
            _tvNum.Text = numOfStringTemplate.Replace("%1", (critIdx + 1).ToString());

            _tvCode = FindViewById<TextView>(Resource.Id.txtCode);
            _tvCode.Text = Critiques[critIdx].WarningCode.ToString();

            _tvTitle = FindViewById<TextView>(Resource.Id.txtTitle);
            _tvTitle.Text = Critiques[critIdx].Title.ToString();

            mRecyclerView = FindViewById<RecyclerView>(Resource.Id.critImages);
            // A default LinearLayoutManager stacks the text row and image rows vertically.
            mLayoutManager = new LinearLayoutManager(this);
            mRecyclerView.SetLayoutManager(mLayoutManager);
            critAdapter = new CritiqueAdapter(CritiqueImages);
            mRecyclerView.SetAdapter(critAdapter);

            Button butDone = FindViewById<Button>(Resource.Id.but1);
            butDone.Text = GetString(Resource.String.CritiqueDone);
            butDone.Click += (s, e) =>
            {
                this.Finish();
                return;
            };

            Button butPrev = FindViewById<Button>(Resource.Id.but2);
            butPrev.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.but_prev), true);
            // Prev moves back one critique and refreshes the labels, text placement and list; at
            // the first critique it closes the activity instead.
            butPrev.Click += (s, e) =>
            {
                if (critIdx > 0)
                {
                    critIdx--;
                    CritiqueImages = Critiques[critIdx].ImageList;
                    _tvNum.Text = numOfStringTemplate.Replace("%1", (critIdx + 1).ToString());
                    _tvCode.Text = Critiques[critIdx].WarningCode.ToString();
                    _tvTitle.Text = Critiques[critIdx].Title.ToString();
                    // Rotation is read again on each step so the text placement matches the layout
                    // chosen in OnCreate.
                    var currRotation = WindowManager.DefaultDisplay.Rotation;
                    if (currRotation == SurfaceOrientation.Rotation90
                    || currRotation == SurfaceOrientation.Rotation270)
                    {
                        _tvMainText.Text = Critiques[critIdx].WarningText;
                        RemoveMainTextFromImagesList();
                    }
                    else
                    {
                        AddMainTextToImagesList(Critiques[critIdx].WarningText);
                    }
                    // The adapter is rebound after the text row is added or removed, so it sees
                    // the final list.
                    critAdapter.ChangeDataSet(CritiqueImages);
                }
                else
                {
                    //go back to wizard section of readings page
                    this.Finish();
                }
            };

            Button butNext = FindViewById<Button>(Resource.Id.but3);
            butNext.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.but_update_measurement_2), false);
            // Next mirrors Prev: it moves forward one critique, or closes the activity from the
            // last one, with the same update steps that OnFling repeats.
            butNext.Click += (s, e) =>
            {
                if (critIdx < Critiques.Count - 1)
                {
                    critIdx++;
                    CritiqueImages = Critiques[critIdx].ImageList;
                    _tvNum.Text = numOfStringTemplate.Replace("%1", (critIdx + 1).ToString());
                    _tvCode.Text = Critiques[critIdx].WarningCode.ToString();
                    _tvTitle.Text = Critiques[critIdx].Title.ToString();
                    var currRotation = WindowManager.DefaultDisplay.Rotation;
                    if (currRotation == SurfaceOrientation.Rotation90
                    || currRotation == SurfaceOrientation.Rotation270)
                    {
                        _tvMainText.Text = Critiques[critIdx].WarningText;
                        RemoveMainTextFromImagesList();
                    }
                    else
                    {
                        AddMainTextToImagesList(Critiques[critIdx].WarningText);
                    }
                    critAdapter.ChangeDataSet(CritiqueImages);
                }
                else
                {
                    //go back to wizard section of readings page
                    this.Finish();
                }
            };

            // The activity is its own listener, so flings detected from DispatchTouchEvent arrive
            // in OnFling below.
            gestureDetect = new Android.Views.GestureDetector(this, this);

        } //End of OnCreate

        protected override void OnResume()
        {
            base.OnResume();
            // The startup guard runs StartupPrep and returns before any keep-alive setup.
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }

            // One keep-alive request goes out at once, then the timer repeats every 10,000 ms (10
            // s) until stopped.
            if (GlobalItems.FlagTutorialMode && GlobalItems.mBLE != null && GlobalItems.mBLE.IsConnected())
            {
                GlobalItems.mBLE.RequestKeepAlive();

                m_KeepAliveTimer = new System.Timers.Timer();
                m_KeepAliveTimer.Interval = 10000;
                // System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread.
                m_KeepAliveTimer.Elapsed += delegate (
                    object sender, ElapsedEventArgs ea)
                {
                    try
                    {
                        GlobalItems.mBLE.RequestKeepAlive();
                    }
                    catch (Exception ex)
                    {
                        // A failing request stops and disposes the timer and clears the field, so
                        // no further requests go out and OnPause finds nothing to stop.
                        BravodexAnalytics.HandleException("CritiqueActivity", "m_KeepAliveTimer_Elapsed", ex);
                        m_KeepAliveTimer.Stop();
                        m_KeepAliveTimer.Dispose();
                        m_KeepAliveTimer = null;
                        return;
                    }
                };
                m_KeepAliveTimer.Start();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Disposal here pairs with creation in OnResume, so each resumed period gets a fresh
            // timer.
            if (m_KeepAliveTimer != null)
            {
                m_KeepAliveTimer.Stop();
                m_KeepAliveTimer.Dispose();
                m_KeepAliveTimer = null;
            }
        }

        /// <summary>
        /// Removes at most one row: row 0, and only when its MainText is non-empty, which marks it
        /// as the warning-text row. An empty list or a row 0 without text is left unchanged.
        /// </summary>
        private void RemoveMainTextFromImagesList()
        {
            if (CritiqueImages.Count > 0)
            {
                if (CritiqueImages[0].MainText != null && CritiqueImages[0].MainText.Length > 0)
                {
                    CritiqueImages.RemoveAt(0);
                    return;
                }
            }
        }

        /// <summary>
        /// Puts a row holding only mainText at position 0 when the list is empty or row 0 has null
        /// or empty MainText; otherwise the list already starts with a text row and is left alone.
        /// Example: [image A] becomes [text, image A], and a second call changes nothing. A null or
        /// empty mainText leaves row 0 matching the guard, so a later call inserts again.
        /// </summary>
        private void AddMainTextToImagesList(string mainText)
        {
            if (CritiqueImages.Count == 0)
            {
                MeasurementCritiqueImage newMci = new MeasurementCritiqueImage();
                newMci.MainText = mainText;

                //shouldn't be any other images, but just in case use .Insert and stick on the top
                CritiqueImages.Insert(0, newMci);
                return;
            }

            if (CritiqueImages[0].MainText == null)
            {
                MeasurementCritiqueImage newMci = new MeasurementCritiqueImage();
                newMci.MainText = mainText;

                //shouldn't be any other images, but just in case use .Insert and stick on the top
                CritiqueImages.Insert(0, newMci);
                return;
            }

            if (CritiqueImages[0].MainText.Length == 0)
            {
                MeasurementCritiqueImage newMci = new MeasurementCritiqueImage();
                newMci.MainText = mainText;

                //shouldn't be any other images, but just in case use .Insert and stick on the top
                CritiqueImages.Insert(0, newMci);
            }
        }

        /// <summary>
        /// Replaces CritiqueImages with a new list holding the elements of _images in the same
        /// order; _images itself is not modified.
        /// </summary>
        private void DeepCopyCritiqueImagesList(List<MeasurementCritiqueImage> _images)
        {
            CritiqueImages = new List<MeasurementCritiqueImage>();
            foreach (var image in _images)
            {
                CritiqueImages.Add(image);
            }  
        }
     


        // ********** IMPLEMENT GESTURES  ***********
        public bool OnDown(MotionEvent e) => true;

        /// <summary>
        /// Delta_X is start X minus end X, so a positive value is a right-to-left swipe. threshX is
        /// a quarter of the screen width using integer division, so 1080 px gives 270. A swipe from
        /// x=900 to x=500 gives 400 &gt; 270 and shows the next critique; a 200 px swipe either way
        /// returns false.
        /// </summary>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            try
            {
                float Delta_X = e1.GetX() - e2.GetX();
                float threshX = (Resources.DisplayMetrics.WidthPixels / 4);
                if (Delta_X > threshX)
                {
                    //swipe from right to left - goto next critique
                    if (critIdx < Critiques.Count - 1)
                    {
                        critIdx++;
                        CritiqueImages = Critiques[critIdx].ImageList;
                        _tvNum.Text = numOfStringTemplate.Replace("%1", (critIdx + 1).ToString());
                        _tvCode.Text = Critiques[critIdx].WarningCode.ToString();
                        _tvTitle.Text = Critiques[critIdx].Title.ToString();
                        var currRotation = WindowManager.DefaultDisplay.Rotation;
                        if (currRotation == SurfaceOrientation.Rotation90
                        || currRotation == SurfaceOrientation.Rotation270)
                        {
                            _tvMainText.Text = Critiques[critIdx].WarningText;
                            RemoveMainTextFromImagesList();
                        }
                        else
                        {
                            AddMainTextToImagesList(Critiques[critIdx].WarningText);
                        }
                        critAdapter.ChangeDataSet(CritiqueImages);
                    }
                    else
                    {
                        //go back to wizard section of readings page
                        this.Finish();
                    }
                    // True tells the detector the fling was used, whether it moved to another
                    // critique or closed the activity.
                    return true;
                }
                else if (Delta_X < -threshX)
                {
                    //swipe from left to right - goto prev critique
                    if (critIdx > 0)
                    {
                        critIdx--;
                        CritiqueImages = Critiques[critIdx].ImageList;
                        _tvNum.Text = numOfStringTemplate.Replace("%1", (critIdx + 1).ToString());
                        _tvCode.Text = Critiques[critIdx].WarningCode.ToString();
                        _tvTitle.Text = Critiques[critIdx].Title.ToString();
                        var currRotation = WindowManager.DefaultDisplay.Rotation;
                        if (currRotation == SurfaceOrientation.Rotation90
                        || currRotation == SurfaceOrientation.Rotation270)
                        {
                            _tvMainText.Text = Critiques[critIdx].WarningText;
                            RemoveMainTextFromImagesList();
                        }
                        else
                        {
                            AddMainTextToImagesList(Critiques[critIdx].WarningText);
                        }
                        critAdapter.ChangeDataSet(CritiqueImages);
                    }
                    else
                    {
                        //go back to wizard section of readings page
                        this.Finish();
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception during a fling is reported to analytics and the activity is
                // closed.
                BravodexAnalytics.HandleException("CritiqueActivity", "OnFling", ex);
                this.Finish();
                return false;
            }
        }

        public void OnLongPress(MotionEvent e) { }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;

        public void OnShowPress(MotionEvent e) { }

        public bool OnSingleTapUp(MotionEvent e) => false;

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // Base dispatch runs first so buttons and the list still get the touch; the detector
            // then sees every event, including those over child views, and its result is returned.
            base.DispatchTouchEvent(ev);
            return gestureDetect.OnTouchEvent(ev);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // The base handler runs only when the detector did not take the event; the method
            // returns the negation of whichever flag results.
            var res = gestureDetect.OnTouchEvent(e);
            if (!res)
            {
                res = base.OnTouchEvent(e);
            }
            return !res;
        }


        /// <summary>
        /// Holds the count text with %2 already filled in; it stays empty until OnCreate sets it.
        /// </summary>
        private string numOfStringTemplate = "";

        /// <summary>
        /// Supplies one critique's rows to the RecyclerView; ChangeDataSet swaps in a new list
        /// reference on each step.
        /// </summary>
        public class CritiqueAdapter : RecyclerView.Adapter
        {
            List<MeasurementCritiqueImage> LMC;

            public CritiqueAdapter(List<MeasurementCritiqueImage> lmc)
            {
                LMC = lmc;
            }

            public void ChangeDataSet(List<MeasurementCritiqueImage> lmc)
            {
                LMC = lmc;
                // NotifyDataSetChanged rebinds every visible row, because the whole list can
                // differ between critiques.
                this.NotifyDataSetChanged();
            }

            public override int ItemCount
            {
                get
                {
                    return LMC.Count;
                }
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                // The cast relies on holders coming from OnCreateViewHolder below. Each row sets
                // text, subtitle and image from its item, so a text-only row also passes its
                // ImageFile value to SetImageResource.
                var h = holder as CritiqueImageHolder;
                h.MainText.Text = LMC[position].MainText;
                h.SubTitle.Text = LMC[position].SubTitle;
                h.Image.SetImageResource(LMC[position].ImageFile);
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // attachToRoot is false because the RecyclerView attaches the row view itself.
                return new CritiqueImageHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_critique_image, parent, false));
            }


        }

        /// <summary>
        /// Looks up the three child views once per row view, so binding never searches the view
        /// tree again.
        /// </summary>
        public class CritiqueImageHolder : RecyclerView.ViewHolder
        {
            public TextView MainText { get; private set; }
            public TextView SubTitle { get; private set; }
            public ImageView Image { get; private set; }

            public CritiqueImageHolder(View itemView) : base(itemView)
            {
                Image = itemView.FindViewById<ImageView>(Resource.Id.HelpImage);
                MainText = itemView.FindViewById<TextView>(Resource.Id.MainText);
                SubTitle = itemView.FindViewById<TextView>(Resource.Id.SubTitle);
            }
        }
    }
}
