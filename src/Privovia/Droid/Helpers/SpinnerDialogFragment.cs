using System;
using Android.Widget;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Privovia.Droid.Helpers
{
	/// <summary>
	/// Spinner dialog fragment is a helper for you to build a
	/// singular decision dialog. You must never connect to the
	/// XXXResult events you might find in the Android XAML layouts,
	/// use the OnSave event to be informed of the user's result.
	/// </summary>
	public class SpinnerDialogFragment<TValue> : DialogFragment
	{

		/// <summary>
		/// Single-choice list dialog. The chosen value is reported only through OnSave when the
		/// positive button is pressed.
		/// </summary>
		protected KeyValueSpinnerAdapter<TValue> Adapter;
		protected ListView MySpinner;

		/// <summary>
		/// The position of the default selection.
		/// </summary>
		protected int DefaultPosition;

		protected int MyPosition;

		/// <summary>
		/// Called when ok is clicked.
		/// </summary>
		public event Action<TValue> OnSave;

		/// <summary>
		/// Gets or sets the label for the cancel button.
		/// </summary>
		/// <value>The label cancel.</value>
		public string LabelCancel { get; set; }

		/// <summary>
		/// Gets or sets the label for the save button.
		/// </summary>
		/// <value>The label save.</value>
		public string LabelSave { get; set; }

		/// <summary>
		/// Gets the items they get set up by SetupList.
		/// </summary>
		/// <value>The items.</value>
		protected List<Privovia.Helpers.KeyValuePair<TValue>> Items { get; set; }

		public SpinnerDialogFragment() : base(){
			// Retained over a rotation, so Items and the OnSave subscribers stay.
			RetainInstance = true;
		}

		protected override void InitializeDialog (Android.App.AlertDialog.Builder builder)
		{
			// Empty handlers only make the buttons appear. The clicks are handled by the base
			// class's OnShow through OnPositive.
			builder.SetNeutralButton(LabelCancel, delegate(object sender, DialogClickEventArgs e) {});
			builder.SetPositiveButton(LabelSave, delegate(object sender, DialogClickEventArgs e) {});
			// Usually returns early, because MySpinner is already set but InnerView is assigned
			// only after GetInnerView returns. Initialize calls it again later.
			this.PrefillForm();
		}

		/// <summary>
		/// Setups the list.
		/// </summary>
		/// <param name="items">Items.</param>
		/// <param name="defaultValue">Default value.</param>
		public void SetupList(List<Privovia.Helpers.KeyValuePair<TValue>> items, TValue defaultValue = default(TValue)){
			this.Items = items;
			for(int i = 0; i < items.Count; i++){
				// The first match wins. Without a match, the first item is the default.
				if (Equals(Items[i].Value, defaultValue)){
					this.DefaultPosition = i;
					return;
				}
			}
			this.DefaultPosition = 0;
		}

		protected override Android.Views.View GetInnerView ()
		{
			// SetupList must run before the dialog is shown, because OnCreateDialog calls this
			// method.
			if (this.Items == null){
				throw new InvalidOperationException("GetInnerView called while there were no items. Users of SpinnerDialogFragment are supposed to call SetupList before showing the dialogue.");
			}

			this.MySpinner = new ListView(this.Activity);
			MySpinner.ChoiceMode = ChoiceMode.Single;

			this.Adapter = new KeyValueSpinnerAdapter<TValue>(this.Activity, Items);

			// Defaults to the platform's single-choice row layout, which is also used as the
			// ShowFragment tag text.
			if (this.ViewResourceId == 0){
				this.ViewResourceId = Android.Resource.Layout.SimpleListItemSingleChoice;
			}

			this.Adapter.ViewResourceId = this.ViewResourceId;

			MySpinner.Adapter = Adapter;
			MySpinner.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e)
			{
				// Keeps the choice in MyPosition, because OnPositive reads that and not the
				// ListView's state.
				this.MyPosition = e.Position;
				MySpinner.SetSelection(e.Position);
				MySpinner.SetItemChecked(e.Position, true);
			};

			return MySpinner;
		}


		protected override void Initialize (Bundle bundle)
		{
			PrefillForm();
		}

        public override bool OnPositive(AlertDialog dialog)
        {
            // If the user made no click, this is the default position from PrefillForm, or 0.
            var selected = Adapter.GetValue(this.MyPosition);

            if (OnSave != null)
            {
                OnSave(selected);
            }

            // Always closes the dialog after reporting the value.
            return true;
        }

		protected void PrefillForm(){
			// Does nothing until the list view has been built and attached as the inner view.
			if (this.InnerView == null || this.MySpinner == null){
				return;		
			}

			this.MyPosition = DefaultPosition;
			this.MySpinner.SetSelection(DefaultPosition);
			this.MySpinner.SetItemChecked(DefaultPosition, true);
		}
	}
}
