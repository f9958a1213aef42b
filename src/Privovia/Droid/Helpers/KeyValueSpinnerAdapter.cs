/*
 * Adapter that shows the labels of a list of key/value pairs in a spinner or list and maps between
 * row positions and the pairs' values.
 */
using System;
using Android.Content;
using Java.Lang;
using Android.Widget;
using Android.Views;
using Android.App;
using System.Collections.Generic;
using Android.Runtime;
using Privovia.Helpers;

namespace Privovia.Droid.Helpers
{
	public class KeyValueSpinnerAdapter<TValue> : Android.Widget.BaseAdapter
	{
		Activity Context;

		List<Privovia.Helpers.KeyValuePair<TValue>> List;


		public KeyValueSpinnerAdapter (Activity context, List<Privovia.Helpers.KeyValuePair<TValue>> items = null)
		{
			Context = context;
			this.List = items;
			// Default row layout; callers may replace it, as SpinnerDialogFragment does, before
			// rows are drawn.
			this.ViewResourceId = Android.Resource.Layout.SimpleSpinnerDropDownItem;

			if (this.List == null){
				this.List = new List<KeyValuePair<TValue>>();
			}
		}

		/// <summary>
		/// Android fragment used to render inflater views.
		/// </summary>
		/// <value>The view resource identifier.</value>
		public int ViewResourceId {get; set;}

		public override int Count {
			get {
				return List.Count;
			}
		}

		public override Java.Lang.Object GetItem(int position)
		{
			// Items are not exposed as Java objects; callers use GetValue with a position instead.
			return null;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public TValue GetValue(int position){
			return List[position].Value;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			View view = convertView ?? Context.LayoutInflater.Inflate (ViewResourceId, parent, false);

			// Looks for the standard text1 id first, then a view tagged label; if neither exists,
			// the row is returned without a label.
			TextView textview = view.FindViewById<TextView> (Android.Resource.Id.Text1);
			if (textview == null){
				textview = view.FindViewWithTag("label") as TextView;
			}

			if (textview != null){
				textview.Text = List[position].Label;
			}

			return view;
		}

		public int GetPositionByValue(TValue val){
			for(int i = 0; i < List.Count; i++){
				// Returns the first match, or -1 when none matches.
				if (List[i].Value.Equals(val)){
					return i;
				}
			}
			return -1;
		}

	}
}
