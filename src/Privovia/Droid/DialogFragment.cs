using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using Privovia.Droid.Tools;

namespace Privovia.Droid
{
	/// <summary>
	/// Dialog fragment.
	/// </summary>
	public abstract class DialogFragment : Android.Support.V4.App.DialogFragment, IView, FragmentInterface, IDialogInterfaceOnShowListener
	{
		/// <summary>
		/// The (android) container
		/// </summary>
		protected AndroidContainer Container;

		/// <summary>
		/// The parameters of this fragment
		/// </summary>
		protected Parameters Parameters;

		/// <summary>
		/// The parent view group. You normally don't need this reference.
		/// </summary>
		protected ViewGroup ParentViewGroup;

		/// <summary>
		/// Optional view resource id.
		/// Returned by GetInnerView as the dialog's inner view, 
		/// if it does not return null.
		/// </summary>
		public int ViewResourceId;

		/// <summary>
		/// Optional title
		/// </summary>
		public string Title;

		/// <summary>
		/// Holds the inner view reference
		/// </summary>
		protected View InnerView;

		/// <summary>
		/// Initialize the instance. To be called after super.OnActivityCreated(bundle).
		/// </summary>
		/// <param name="bundle">Bundle.</param>
		protected abstract void Initialize(Bundle bundle);

		public DialogFragment(){
		}

		public DialogFragment(Parameters Model){
			this.Parameters = Model;
		}

        /// <summary>
        /// Raises the show event.
        /// Helper ensuring the dialog does not close if a toast is shown, for example.
        /// </summary>
        /// <param name="dialog">The dialog raising the show listener.class</param>
        void IDialogInterfaceOnShowListener.OnShow(IDialogInterface dialog)
        {
            // The dialog is always built by OnCreateDialog as an AlertDialog, so the cast holds.
            AlertDialog casted = (AlertDialog)this.Dialog;
            Button positiveButton = casted.GetButton((int)DialogButtonType.Positive);
            if (positiveButton != null)
            {
                // Buttons are rewired after show, so a click no longer auto-dismisses. The dialog
                // closes only when the handler returns true and does not throw.
                positiveButton.Click += delegate (object sender, EventArgs e)
                {
                    try
                    {
                        if (this.OnPositive(casted) == false)
                        {
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception is shown as an alert and keeps the dialog open.
                        AndroidUI.ShowAlert(this.Activity, ex.Message, string.Empty);
                        return;
                    }
                    casted.Dismiss();
                };
            }

            Button negativeButton = casted.GetButton((int)DialogButtonType.Negative);
            if (negativeButton != null)
            {
                negativeButton.Click += delegate (object sender, EventArgs e)
                {
                    try
                    {
                        if (this.OnNegative(casted) == false)
                        {
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        AndroidUI.ShowAlert(this.Activity, ex.Message, string.Empty);
                        return;
                    }
                    casted.Dismiss();
                };
            }

            Button neutralButton = casted.GetButton((int)DialogButtonType.Neutral);
            if (neutralButton != null)
            {
                neutralButton.Click += delegate (object sender, EventArgs e)
                {
                    try
                    {
                        if (this.OnNeutral(casted) == false)
                        {
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
						AndroidUI.ShowAlert(this.Activity, ex.Message, string.Empty);
                        return;
                    }
                    casted.Dismiss();
                };
            }

        }

		public DependencyContainer Dep{ get; protected set; }

		public override void OnActivityCreated(Android.OS.Bundle bundle)
		{
			base.OnActivityCreated (bundle);

			// Requires an AndroidView host, because the container, parameters and Dep are taken
			// from it.
			if (!(Activity is AndroidView)){
				throw new InvalidOperationException("The Privovia Dialog Fragment '" + GetType().FullName + "' is used in the non-privovia activity '" + Activity.GetType().FullName + "'");
			}
			var act = (AndroidView)Activity;

			this.Container = act.Container;

			// unless previously changed by the dialog creator, we pass the same parameters as the activity
			if (Parameters == null){
				Parameters = act.Parameters;
			}

			this.Dep = act.Dep;
			Initialize(bundle);

			// The title is applied after Initialize, so a subclass may set Title there.
			if (Title != null && Title.Length > 0){
				Dialog.SetTitle(Title);
			}
		}

		protected virtual Android.Views.View GetInnerView(){
			// Zero means no layout was set. Overriding GetInnerView to return null is allowed
			// instead.
			if (ViewResourceId == 0){
				throw new InvalidOperationException("ViewResourceId is null in '" + GetType().FullName + "'. Child classes of Privovia.Droid.DialogFragment are supposed to overwrite the property ViewResourceId or the method OnCreateDialog.");
			}

			LayoutInflater li = LayoutInflater.From(Activity);
			// Inflated without a parent, because the AlertDialog provides the layout parent.
			return li.Inflate(ViewResourceId, null);
		}

		public override Dialog OnCreateDialog(Bundle Bundle){

			InnerView = GetInnerView();

			var dialog_builder = new AlertDialog.Builder(Activity);
			if (InnerView != null){ // null is allowed
				dialog_builder.SetView(InnerView);
			}
			dialog_builder.SetCancelable(true);

			this.InitializeDialog(dialog_builder);

            var alertdialog = dialog_builder.Create();
            // Attaches the OnShow listener that takes over the button handling.
            alertdialog.SetOnShowListener(this);
			return alertdialog;
		}

		// http://stackoverflow.com/a/9833157
		public void Show(Android.Support.V4.App.FragmentActivity act){
			// The tag is the resource id as text, so dialogs sharing a layout share a tag.
			Show (act.SupportFragmentManager, "" + ViewResourceId);
		}

		/// <summary>
		/// Called when the dialog's positive button is hit.
		/// </summary>
		/// <param name="dialog">The dialog</param>
		/// <returns>True to close the dialog, false to keep it open.</returns>
		public virtual bool OnPositive(AlertDialog dialog){
			return true;
		}

		/// <summary>
		/// Called when the dialog's neutral button is hit.
		/// </summary>
		/// <param name="dialog">The dialog</param>
		/// <returns>True to close the dialog, false to keep it open.</returns>
		public virtual bool OnNeutral(AlertDialog dialog){
			return true;
		}

		/// <summary>
		/// Called when the dialog's negative button is hit.
		/// </summary>
		/// <param name="dialog">The dialog</param>
		/// <returns>True to close the dialog, false to keep it open.</returns>
		public virtual bool OnNegative(AlertDialog dialog){
			return true;
		}

		/// <summary>
		/// Add other fields to a dialog.
		/// For example, use
		/// <code>
		/// Builder.SetPositiveButton(ResourceManager.Dictionary.Global.PositiveButtonLabel, new EventHandler<Android.Content.DialogClickEventArgs>(this.ButtonHandler));
		/// </code>
		/// If the default does not provide all features you need, please note that you might
		/// be able to build your own dialog from scratch. http://developer.android.com/guide/topics/ui/dialogs.html
		/// </summary>
		/// <param name="builder">Builder.</param>
		protected virtual void InitializeDialog(AlertDialog.Builder builder){
		}
	}
}
