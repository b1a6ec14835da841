// Stand-in of Android.App.Activity (Mono.Android binding): one screen of the app. The host
// (Android.Host.AppHost) creates it from its type and moves it through its lifecycle; its views come
// from the layout that SetContentView inflates.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
	public partial class Activity : ContextThemeWrapper
	{
		internal enum State { New, Created, Started, Resumed, Paused, Stopped, Destroyed }

		internal State LifeState;
		internal ViewGroup Content;
		internal Result ResultCode = Result.Canceled;
		internal Intent ResultData;
		internal bool ResultSet;
		internal bool StartedByOtherApp;

		public Application Application
		{
			get { return Application.Instance; }
		}

		public Intent Intent { get; set; }

		public bool IsFinishing { get; private set; }

		public LayoutInflater LayoutInflater
		{
			get { return LayoutInflater.From(this); }
		}

		public ScreenOrientation RequestedOrientation { get; set; }

		public Android.Media.Stream VolumeControlStream { get; set; }

		public Window Window { get; } = new Window();

		public IWindowManager WindowManager
		{
			get { return HostWindowManager.Instance; }
		}

		public void SetContentView(int layoutResID)
		{
			Content = new Android.Widget.FrameLayout(this);
			LayoutInflater.Inflate(layoutResID, Content, true);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)Content?.FindViewById(id);
		}

		public View FindViewById(int id)
		{
			return Content?.FindViewById(id);
		}

		public void RunOnUiThread(Action action)
		{
			if (Looper.MainLooper.IsCurrentThread)
				action();
			else
				Looper.MainLooper.Post(action);
		}

		public void Finish()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			AppHost.Post(() => AppHost.Remove(this));
		}

		public void Recreate()
		{
			AppHost.Post(() => AppHost.Recreate(this));
		}

		public void SetResult(Result resultCode)
		{
			SetResult(resultCode, null);
		}

		public void SetResult(Result resultCode, Intent data)
		{
			ResultCode = resultCode;
			ResultData = data;
			ResultSet = true;
		}

		// Every permission of the app is granted on this host, so the answer comes back at once.
		public void RequestPermissions(string[] permissions, int requestCode)
		{
			AppHost.Post(() => OnRequestPermissionsResult(requestCode, permissions, Array.ConvertAll(permissions, p => Permission.Granted)));
		}

		/// <summary>
		/// Always false here; Android can give true after the user has turned the permission down.
		/// </summary>
		public bool ShouldShowRequestPermissionRationale(string permission)
		{
			return false;
		}

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
		{
			OnCreate(savedInstanceState);
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnPause()
		{
		}

		protected virtual void OnStop()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		protected virtual void OnSaveInstanceState(Bundle outState)
		{
		}

		public virtual void OnWindowFocusChanged(bool hasFocus)
		{
		}

		public virtual void OnLowMemory()
		{
		}

		public virtual void OnBackPressed()
		{
			Finish();
		}

		public virtual bool OnOptionsItemSelected(IMenuItem item)
		{
			return false;
		}

		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
		{
		}

		/// <summary>
		/// Touches go straight to OnTouchEvent here; Android first offers them to the window's
		/// views.
		/// </summary>
		public virtual bool DispatchTouchEvent(MotionEvent ev)
		{
			return OnTouchEvent(ev);
		}

		public virtual bool OnTouchEvent(MotionEvent e)
		{
			return false;
		}

		// The lifecycle steps the host takes, each only from the state before it.
		internal void PerformCreate(Bundle savedInstanceState)
		{
			LifeState = State.Created;
			OnCreate(savedInstanceState);
		}

		internal void PerformSaveInstanceState(Bundle outState)
		{
			OnSaveInstanceState(outState);
		}

		internal void PerformStart()
		{
			if (LifeState != State.Created && LifeState != State.Stopped)
				return;
			LifeState = State.Started;
			OnStart();
		}

		internal void PerformResume()
		{
			if (LifeState != State.Started && LifeState != State.Paused)
				return;
			LifeState = State.Resumed;
			OnResume();
			OnWindowFocusChanged(true);
		}

		internal void PerformPause()
		{
			if (LifeState != State.Resumed)
				return;
			OnWindowFocusChanged(false);
			LifeState = State.Paused;
			OnPause();
		}

		internal void PerformStop()
		{
			PerformPause();
			if (LifeState != State.Started && LifeState != State.Paused)
				return;
			LifeState = State.Stopped;
			OnStop();
		}

		internal void PerformDestroy()
		{
			PerformStop();
			if (LifeState == State.Destroyed)
				return;
			LifeState = State.Destroyed;
			OnDestroy();
		}
	}
}
