/*
 * Inflates every layout of the app and checks that each id its code looks up exists with a usable
 * view type. It also loads the amounts array, the tab drawables, the font asset and the app name.
 */
using System;
using System.Collections.Generic;
using Android;
using Android.Views;
using Android.Widget;
using Resource = DorroLin.Resource;
using Xunit;

namespace Tests
{
	public class ResourceTests
	{
		/// <summary>Each layout inflates, and every id that DorroLin's code looks up in it is there, of the type it casts to.</summary>
		[Fact]
		public void EveryLayoutHoldsTheViewsTheCodeLooksUp()
		{
			App.Install();
			// Each layout maps to the ids and view types it must provide. IsAssignableFrom accepts
			// subclasses but fails on a missing id, since FindViewById then returns null.
			var lookups = new Dictionary<int, (int, Type)[]> {
				{ Resource.Layout.ContactView, new[] { (Resource.Id.contactPhone, typeof(TextView)), (Resource.Id.contactEmail, typeof(TextView)), (Resource.Id.contactWeb, typeof(TextView)), (Resource.Id.contactFacebook, typeof(TextView)) } },
				{ Resource.Layout.Home, new[] { (Resource.Id.ScreenName, typeof(TextView)), (Resource.Id.call, typeof(TextView)), (Resource.Id.mail, typeof(TextView)), (Resource.Id.statusText, typeof(TextView)), (Resource.Id.toOrder, typeof(TextView)), (Resource.Id.toContact, typeof(TextView)) } },
				{ Resource.Layout.OrderView, new[] { (Resource.Id.orderListView, typeof(ListView)), (Resource.Id.orderButtonLayoutEnabled, typeof(LinearLayout)), (Resource.Id.orderButtonLayoutDisabled, typeof(LinearLayout)), (Resource.Id.orderButtonText, typeof(TextView)), (Resource.Id.orderButtonTextClosed, typeof(TextView)) } },
				{ Resource.Layout.OrderDataView, new[] { (Resource.Id.orderDataName, typeof(EditText)), (Resource.Id.orderDataTelephone, typeof(EditText)) } },
				{ Resource.Layout.OrderItemView, new[] { (Resource.Id.orderItemSec, typeof(LinearLayout)), (Resource.Id.orderItemHeaderString, typeof(TextView)),
					(Resource.Id.orderItemLayout, typeof(LinearLayout)), (Resource.Id.orderItemAmount, typeof(TextView)), (Resource.Id.orderItemName, typeof(TextView)), (Resource.Id.orderItemPrice, typeof(TextView)),
					(Resource.Id.orderItemLayoutLong, typeof(LinearLayout)), (Resource.Id.orderItemAmountLong, typeof(TextView)), (Resource.Id.orderItemNameLong, typeof(TextView)),
					(Resource.Id.orderItemSubtitle, typeof(TextView)), (Resource.Id.orderItemPriceLong, typeof(TextView)) } },
			};
			var inflater = LayoutInflater.From(Device.Application);
			foreach (var layout in lookups)
			{
				var root = inflater.Inflate(layout.Key, null);
				foreach (var (id, type) in layout.Value)
					Assert.IsAssignableFrom(type, root.FindViewById(id));
			}
			// The item layout's root must itself be a LinearLayout when inflated without
			// attaching.
			Assert.IsType<LinearLayout>(inflater.Inflate(Resource.Layout.OrderItemView, null, false));
		}

		/// <summary>The amounts array's index is the amount, and the art and font the views load are there.</summary>
		[Fact]
		public void ValuesDrawablesAndFontAreThere()
		{
			App.Install();
			var res = Device.Application.Resources;
			var amounts = res.GetStringArray(Resource.Array.amounts);
			for (int i = 0; i < amounts.Length; i++)
				Assert.Equal(i.ToString(), amounts[i]);
			foreach (var d in new[] { Resource.Drawable.home, Resource.Drawable.bestellung, Resource.Drawable.bestellungDisabled, Resource.Drawable.kontakt })
				res.GetDrawable(d);
			// The views load this font path, as the home screen's "(font CourierNewBold.ttf)"
			// shows.
			Android.Graphics.Typeface.CreateFromAsset(Device.Application.Assets, "fonts/CourierNewBold.ttf");
			Assert.NotEmpty(res.GetString(Resource.String.app_name));
		}
	}
}
