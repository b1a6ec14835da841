using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;

using Bravodex.Classes;
using Bravodex.Model;

namespace Bravodex.Activities
{
    /// <summary>
    /// The calibration video with its caption; Replay starts it again, Done returns to calibration.
    /// </summary>
    [Activity(Label = "ActivityVideoCal", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ActivityVideoCal : AppCompatActivity
    {
        VideoView m_VideoView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            SetContentView(Resource.Layout.ActivityVideoCal);

            VideoItem video = new VideoItem(this, VideoItem.VideoItemEnum.Calibration);
            FindViewById<TextView>(Resource.Id.tvVideoText).Text = video.text;
            m_VideoView = FindViewById<VideoView>(Resource.Id.videoView1);
            m_VideoView.SetVideoURI(video.uri);

            FindViewById<Button>(Resource.Id.buttonReplay).Click += ButReplay_Click;
            // This button finishes the screen, which returns to the one that opened it.
            FindViewById<Button>(Resource.Id.buttonSkip).Click += (s, e) => Finish();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            // Playback restarts on every resume and is paused in OnPause.
            m_VideoView.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // The null check is needed because OnCreate may have returned before the view was set,
            // and OnPause still runs.
            m_VideoView?.Pause();
        }

        private void ButReplay_Click(object sender, EventArgs e)
        {
            // Seeking to 0 first makes Replay play from the start.
            m_VideoView.SeekTo(0);
            m_VideoView.Start();
        }
    }
}
