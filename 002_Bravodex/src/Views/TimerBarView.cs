/*
 * Custom view that draws a capsule-shaped bar. The fill is green up to 60%, yellow up to 80% and
 * red beyond, over darker yellow and red backgrounds, with a white outline and a tick at 60%.
 * Setting Percentage clamps it to a 0..1 fill fraction and redraws. OnStart creates the paints and
 * must run before the view is sized, because the size handler sets their stroke widths; OnStop
 * disposes the paints and the path.
 */
namespace Bravodex.Views
{
	using System;
	using Android.Content;
	using Android.Graphics;
	using Android.Support.V4.Content;
	using Android.Util;
	using Android.Views;
	using Bravodex.Classes;

	public class TimerBarView : View
	{
		Context _context;
		Paint _paintWhite;
		Paint _paintGreen;
		Paint _paintYellow;
		Paint _paintYellowBack;
		Paint _paintRed;
		Paint _paintRedBack;
		int _width;
		int _height;
		float _radius;
		float _yTop;
		float _yMid;
		float _x60;
		float _x80;
		float _barLength;

		Path _path;
		/// <summary>
		/// The fill fraction from 0 to 1 that OnDraw uses, while _perc keeps the raw value that was
		/// set.
		/// </summary>
		float _position;
		int _perc;

		public int Percentage
		{
			get { return _perc; }

			set
			{
				_perc = value;

				if (_perc >= 100)
				{
					_position = 1f;
				}
				else if (_perc <= 0)
				{
					_position = 0f;
				}
				else
				{
					_position = _perc / 100f;
				}

				Invalidate();
			}
		}

		public TimerBarView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			_context = context;
			Initialize();
		}

		public TimerBarView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			_context = context;
			Initialize();
		}

		void Initialize()
		{
			// Have to do this since it gets drawn before OnSizeChanged is called initially
			_width = 1;
			_height = 1;
		}

		/// <summary>
		/// Resets the fill to zero and sizes from the current _width and _height, which stay 1
		/// until the first real size change.
		/// </summary>
		public void OnStart()
		{
			_paintWhite = new Paint(PaintFlags.AntiAlias);
			_paintWhite.Color = Color.White;
			_paintWhite.SetStyle(Paint.Style.Stroke);

			_paintGreen = new Paint(PaintFlags.AntiAlias);
			_paintGreen.Color = new Color(ContextCompat.GetColor(_context, Resource.Color.light_green));
			_paintGreen.SetStyle(Paint.Style.Stroke);

			_paintYellow = new Paint(PaintFlags.AntiAlias);
			_paintYellow.Color = new Color(245, 239, 3, 255);
			_paintYellow.SetStyle(Paint.Style.Stroke);

			_paintYellowBack = new Paint(PaintFlags.AntiAlias);
			_paintYellowBack.Color = new Color(172, 168, 2, 255);
			_paintYellowBack.SetStyle(Paint.Style.Stroke);

			_paintRed = new Paint(PaintFlags.AntiAlias);
			_paintRed.Color = new Color(245, 3, 3, 255);
			_paintRed.SetStyle(Paint.Style.Stroke);

			_paintRedBack = new Paint(PaintFlags.AntiAlias);
			_paintRedBack.Color = new Color(172, 2, 2, 255);
			_paintRedBack.SetStyle(Paint.Style.Stroke);

			_position = 0;
			_perc = 0;
			OnSizeChanged();
		}

		public void OnStop()
		{
			try
			{
				// If OnStart never ran, this Dispose throws on a null path and the catch ends the
				// method, leaving nothing else to release.
				_path.Dispose();
				_path = null;

				// All of the paint objects get unmanaged resources between the memory and the graphics sub system, so we need to
				// get rid of those
				_paintWhite.Dispose();
				_paintWhite = null;

				_paintGreen.Dispose();
				_paintGreen = null;

				_paintYellow.Dispose();
				_paintYellow = null;

				_paintYellowBack.Dispose();
				_paintYellowBack = null;

				_paintRed.Dispose();
				_paintRed = null;

				_paintRedBack.Dispose();
				_paintRedBack = null;
			}
			catch (Exception)
			{
				// catching this error silently. I'm guessing that GC will get these objects and dispose them if we can't.
			}
		}

		protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
		{
			base.OnSizeChanged(w, h, oldw, oldh);

			// Account for padding
			_width = w - PaddingLeft - PaddingRight;
			_height = h - PaddingTop - PaddingBottom;
			OnSizeChanged();
		}

		void OnSizeChanged()
		{
			// Set up the path
			_path = new Path();

			// Worked example: a 300 by 60 content area gives radius 10, _yMid 30, _yTop 20, bar
			// length 280, _x60 178 and _x80 234, so the bar is one third of the height.
			_radius = (_height / 6f);
			_yMid = _height / 2;
			_yTop = _yMid - _radius;
			_barLength = _width - (_radius * 2);

			_x60 = _radius + (_barLength * 0.6f);
			_x80 = _radius + (_barLength * 0.8f);

			// Arcs at each end joined by straight lines form the rounded outline that OnDraw both
			// clips to and strokes.
			_path.AddArc(_radius, _yTop, _radius * 3, _yTop + (2 * _radius), 270, -180);
			_path.LineTo(_barLength, _yTop + (2 * _radius));
			_path.AddArc(_barLength - _radius, _yTop, _barLength + _radius, _yTop + (2 * _radius), 90, -180);
			_path.LineTo(2 * _radius, _yTop);

			_paintWhite.StrokeWidth = _radius / 3;

			// Fill strokes are 2*radius wide, so a line through _yMid covers the full bar height,
			// and the clip trims their ends.
			_paintGreen.StrokeWidth = _radius * 2;
			_paintRed.StrokeWidth = _radius * 2;
			_paintYellow.StrokeWidth = _radius * 2;
			_paintRedBack.StrokeWidth = _radius * 2;
			_paintYellowBack.StrokeWidth = _radius * 2;
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			try
			{
				canvas.Save();
				// Clipping confines the fill lines to the outline; Restore undoes it so the
				// outline and tick are drawn unclipped.
				canvas.ClipPath(_path);

				// draw red line first as the far back
				canvas.DrawLine(_x80, _yMid, _barLength + _radius, _yMid, _paintRedBack);
				// now yellow
				canvas.DrawLine(_x60, _yMid, _x80, _yMid, _paintYellowBack);

				// Zones are drawn from the right. With the example sizes and position 0.9, red
				// spans 234 to 262 and position is capped at 0.8. Yellow then spans 178 to 234 and
				// position is capped at 0.6, and green spans 10 to 178.
				if (_position > 0)
				{
					float position = _position;

					// Red
					if (position > 0.8f)
					{
						canvas.DrawLine(_x80, _yMid, _x80 + (_barLength * (position - 0.8f)), _yMid, _paintRed);
						position = 0.8f;
					}

					// Yellow
					if (position > 0.6f)
					{
						canvas.DrawLine(_x60, _yMid, _x60 + (_barLength * (position - 0.6f)), _yMid, _paintYellow);
						position = 0.6f;
					}

					// Green
					canvas.DrawLine(_radius, _yMid, _radius + (_barLength * position), _yMid, _paintGreen);
				}

				canvas.Restore();
				canvas.DrawPath(_path, _paintWhite);
				canvas.DrawLine(_x60, _height * 0.15f, _x60, _height * 0.85f, _paintWhite);
			}
			catch (Exception ex)
			{
				// Drawing errors are reported through analytics instead of leaving OnDraw.
				BravodexAnalytics.HandleException("TimerBarView", "OnDraw", ex);
			}
		}
	}
}
