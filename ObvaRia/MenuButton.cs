using System;
using System.Linq;

using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.App;
using BusinessEntities;


namespace ObvaRia
{
    /// <summary>
    /// Takes over an existing RelativeLayout from the activity's layout: moves its children into
    /// this view, inserts this view at the same position in the parent, and takes its id.
    /// </summary>
    public class MenuButton : RelativeLayout
    {
        /// <summary>
        /// Reference of the layout.
        /// </summary>
        private readonly Context context;

        /// <summary>
        /// The RelativeLayout id
        /// </summary>
        private readonly int id;

        /// <summary>
        /// Activity reference.
        /// </summary>
        private readonly Activity activity;

        ImageView _imgView;
        TextView _txtTitle;
        TextView _txtContent;



        /// <summary>
        /// Class constructor. Starts and set all the parameters
        /// </summary>
        /// <param name="context">Context reference in where the MenuButton is called</param>
        /// <param name="id">Root RelativeLayout identifier</param>
        RelativeLayout rlayout;
        public MenuButton(Context context, int id) : base(context)
        {

            //Assing application values
            this.context = context;
            this.id = id;
            // The context must be an Activity, or this cast throws.
            this.activity = (Activity)context;

            // The id must name a view in the activity's current content. A null result would throw
            // on GetType below.
            View view = (activity.FindViewById(id));

            //Verify the Button is a RelativeLayout
            if (view.GetType() != typeof(RelativeLayout))
            {
                // The type match is exact, so a subclass of RelativeLayout is rejected and this
                // view stays empty and unattached.
                return;
            }
            //Retrieve the data obtained from the XML view/layout 
            rlayout = (RelativeLayout)view;
            ViewGroup.LayoutParams param = rlayout.LayoutParameters;
            this.LayoutParameters = param;

            // Default text color in a button, totally neutral
            Button btn_temp = new Button(context);


            //Assing all the items in the previus layout to the new one
            while (rlayout.ChildCount > 0)
            {
                // The child is always taken from index 0 because each removal shifts the rest
                // down, which keeps the original order.
                View child = rlayout.GetChildAt(0);

                //Remove child references
                rlayout.RemoveViewAt(0);

                //New layout
                this.AddView(child);

                //Default textView colors
                if (child != null)
                {
                    // The type match is exact, so TextView subclasses such as Button keep their
                    // own colors.
                    if (child.GetType() == typeof(TextView))
                    {
                        ((TextView)child).SetTextColor(btn_temp.TextColors);
                    }
                }

                //Disable the default id elements
                child.Clickable = false;
                // Children stop handling touch and focus so that taps reach this layout as one
                // button.
                child.Focusable = false;
                child.FocusableInTouchMode = false;
            }

            //Remove all the childs from the old View/Layout
            rlayout.RemoveAllViews();

            //Tactive the control of the RelativeLayout, the new one.
            this.Clickable = true;
            this.Focusable = true;
            // Without touch-mode focus, a tap fires the click at once instead of first taking
            // focus.
            this.FocusableInTouchMode = false;

            //New RelativeLayout parent and its index
            ViewGroup rlayout_parent = (ViewGroup)rlayout.Parent;
            // The emptied original stays in the parent, just after this view.
            int index = rlayout_parent.IndexOfChild(rlayout);

            rlayout_parent.AddView(this, index);
            rlayout_parent.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.WrapContent);
            rlayout_parent.SetPadding(5, 5, 5, 5);

            //Almost lost all the layout dependencies the previus layout had
            this.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.WrapContent);


            //Assign styles
            this.SetBackgroundResource(Resource.Drawable.buttom_menu3);
            this.Clickable = true;
            this.Focusable = true;

            //assing the id to the Object element, so we can identify it and find it using FindviewByid()
            this.Id = id;
        }

        /// <summary>
        /// Replaces a plain text within a TextView, only used for screen rotation
        /// </summary>
        /// <param name="id">TextView id</param>
        /// <param name="text">New text</param>
        public void setText(int id, string text)
        {
            View textView = this.FindViewById(id);
            // A view with this id that is not a TextView makes the cast throw.
            if (textView != null)
            {
                ((TextView)textView).Text = text;
            }
        }

        /// <summary>
        /// Replaces a Drawable within a ImageView, only used for screen rotation
        /// </summary>
        /// <param name="id">ImageView id</param>
        /// <param name="drawable">New Image</param>
        public void setImageDrawable(int id, Drawable drawable)
        {
            View imgView = this.FindViewById(id);
            if (imgView != null && imgView.GetType() == typeof(ImageView))
            {
                ((ImageView)imgView).SetImageDrawable(drawable);
            }
        }

       
        /// <summary>
        /// Width and height are in raw pixels.
        /// </summary>
        public void setImageResource(int id, int image_resource_id, int width = 188, int height=195)
        {
            View imgView = this.FindViewById(id);
            if (imgView != null && imgView.GetType() == typeof(ImageView))
            {
                
                ((ImageView)imgView).SetImageResource(image_resource_id);
                imgView.LayoutParameters.Width = width;
                imgView.LayoutParameters.Height = height;
            }
        }
    }
}
