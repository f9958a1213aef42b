/*
 * Flattens a dictionary of section name to rows into a flat list of OrderItem, one per row, for a
 * ListView. Each item records its section and its index within it, so an amount change can be
 * written back to the matching model row. GetView shows a section header above the first item of
 * each section. It uses a one-line or a two-line layout depending on whether the item has a
 * subtitle. The adapter can also sum amounts times prices and reset all amounts.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Privovia.Droid;

namespace DorroLin {
	class OrderListAdapter : BaseAdapter {
		AndroidView context;
		/// <summary>
		/// Position in this list equals the row position in the ListView.
		/// </summary>
		public List<OrderItem> items;

		public OrderListAdapter(AndroidView context, Dictionary<string, List<List<string>>> data) {
			this.context = context;
			items = new List<OrderItem> ();
			foreach (string key in data.Keys) {
				// Skips the last key in the dictionary's key order; for example, with keys A, B, C
				// only rows from A and B are listed.
				if (Array.IndexOf (data.Keys.ToArray (), key) == data.Keys.Count - 1) {
					continue;
				}
				foreach (List<string> row in data[key]) {
					// Index is the row's position within its section, found by reference; First is
					// true only for index 0.
					items.Add (new OrderItem() {Title = row[OrderTableModel.TitleIndex], 
						Subtitle = row[OrderTableModel.SubtitleIndex], Hint = row[OrderTableModel.HintIndex], 
						Price = row[OrderTableModel.PriceIndex], Section = key,
						Index = Array.IndexOf(data[key].ToArray(), row),
						First = (Array.IndexOf(data[key].ToArray(), row) == 0)});
				}
			}
		}

		public override int Count {
			get { return items.Count; }
		}

		/// <summary>
		/// Returns the position itself as a Java object; callers use GetItemAtPosition to get the
		/// OrderItem.
		/// </summary>
		public override Java.Lang.Object GetItem(int position) {
			return position;
		}

		public override long GetItemId(int position) {
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) {
			OrderItem item = items [position];
			View view = convertView;
			// A recycled view may still have the other layout or the header showing, so every
			// branch below sets visibility explicitly.
			if (view == null) { // no view to re-use, create new
				view = context.LayoutInflater.Inflate (Resource.Layout.OrderItemView, parent, false);
			}
			LinearLayout itemLayout = view as LinearLayout;
			LinearLayout secheaderBox = itemLayout.FindViewById(Resource.Id.orderItemSec) as LinearLayout;
			// The header is made visible first and then hidden unless this is the section's first
			// item, so each section name appears once.
			secheaderBox.Visibility = ViewStates.Visible;
			if (item.First) {
				TextView tView = itemLayout.FindViewById (Resource.Id.orderItemHeaderString) as TextView;
				tView.Text = item.Section;
			} else {
				secheaderBox.Visibility = ViewStates.Gone;
			}
			TextView itemAmount;
			TextView itemName;
			TextView itemSubtitle;
			TextView itemPrice;
			// A nonempty subtitle picks the two-line layout and hides the one-line layout, and the
			// reverse for an empty one.
			if(item.isMultiline()) {
				LinearLayout multiline = itemLayout.FindViewById (Resource.Id.orderItemLayoutLong) as LinearLayout;
				multiline.Visibility = ViewStates.Visible;
				itemAmount = itemLayout.FindViewById (Resource.Id.orderItemAmountLong) as TextView;
				itemName = itemLayout.FindViewById (Resource.Id.orderItemNameLong) as TextView;
				itemSubtitle = itemLayout.FindViewById (Resource.Id.orderItemSubtitle) as TextView;
				itemPrice = itemLayout.FindViewById (Resource.Id.orderItemPriceLong) as TextView;
				LinearLayout singleline = itemLayout.FindViewById (Resource.Id.orderItemLayout) as LinearLayout;
				singleline.Visibility = ViewStates.Gone;
				itemSubtitle.Text = item.Subtitle;
			} else {
				LinearLayout singleline = itemLayout.FindViewById (Resource.Id.orderItemLayout) as LinearLayout;
				singleline.Visibility = ViewStates.Visible;
				itemAmount = itemLayout.FindViewById (Resource.Id.orderItemAmount) as TextView;
				itemName = itemLayout.FindViewById (Resource.Id.orderItemName) as TextView;
				itemPrice = itemLayout.FindViewById (Resource.Id.orderItemPrice) as TextView;
				LinearLayout multiline = itemLayout.FindViewById (Resource.Id.orderItemLayoutLong) as LinearLayout;
				multiline.Visibility = ViewStates.Gone;
			}

			// Zero shows nothing; an amount of 2 shows "2x".
			itemAmount.Text = (item.Amount == 0) ? string.Empty : item.Amount + "x";
			itemName.Text = item.FullTitle();
			itemPrice.Text = item.Price.ToString();

			return itemLayout;
		}
		public OrderItem GetItemAtPosition(int position) {
			return items [position];
		}

		public decimal getPrice() {
			decimal price = 0;
			foreach (OrderItem row in items) {
				// Each price string is parsed on every call; for example, 2 items at "3" plus 1 at
				// "4" gives 10.
				price += row.Amount * Decimal.Parse(row.Price);
			}
			return price;
		}

		public void resetData() {
			foreach (OrderItem row in items) {
				row.Amount = 0;
			}
		}

		/// <summary>
		/// Both return items.Count, the index just past the last item.
		/// </summary>
		public int getEditPosition() {
			return items.Count;
		}
		public int getSubmitPosition() {
			return items.Count;
		}
	}
	/// <summary>
	/// One list row. Title, Subtitle, Hint and Price come from the CSV columns, and Section and
	/// Index point back to the model row.
	/// </summary>
	class OrderItem {
		public OrderItem() { }
		public string Title { get; set; }
		public string Subtitle { get; set; }
		public string Hint { get; set; }
		public string Price { get; set; }
		private int _Amount;
		public int Amount { get { return _Amount; } set { _Amount = value; } }
		public string Section { get; set; }
		public int Index { get; set; }
		public bool First { get; set; }

		/// <summary>
		/// The hint is added in parentheses with no space, for example Title "Tea" and Hint "hot"
		/// give "Tea(hot)".
		/// </summary>
		public string FullTitle() {
			if (Hint.Length != 0)
				return Title + "(" + Hint + ")";
			return Title;
		}
		public bool isMultiline() {
			if (Subtitle.Length == 0)
				return false;
			return true;
		}
	}
}
