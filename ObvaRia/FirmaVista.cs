/*
 * Drawing surface for a signature: touch events add points to a single Path, and OnDraw strokes it
 * in white.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace ObvaRia
{
	public class FirmaVista : View
	{
		float x,y;
		Path path = new Path();
		public FirmaVista(Context context) :base(context)
		{

		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);
			Paint paint = new Paint { AntiAlias = true, Color = Color.White};
			paint.SetStyle(Paint.Style.Stroke);
			canvas.DrawPath(path,paint);
		}
		public override bool OnTouchEvent(MotionEvent ev)
		{
			var action = ev.Action & MotionEventActions.Mask;


			x = ev.GetX();
			y = ev.GetY();

			// Down starts a new subpath so separate strokes stay unjoined, and returning true
			// keeps Move events coming.
			switch (action)
			{
				case MotionEventActions.Down:
					path.MoveTo(x, y);
					break;

				case MotionEventActions.Move:
					path.LineTo(x, y);
					break;


			}

			Invalidate();
			return true;
		}
	}
}
