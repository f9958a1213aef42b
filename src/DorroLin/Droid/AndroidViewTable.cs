/*
 * Maps each screen name to the activity type that displays it, for the device specification the
 * container passes in.
 */
using Android.Content;
using Privovia;
using DorroLin.Droid.Views;

namespace DorroLin.Droid
{
	public class AndroidViewTable : ViewTypeTable
	{
		public AndroidViewTable (ViewTypeTable.DEVICE_SPECIFICATION ds) : base(ds) {
		}
		
		protected override void Initialize(ViewTypeTable.DEVICE_SPECIFICATION ds) {
			// These keys must match the controller names in DorroLinRouting.
			AddViewType ("main", typeof(MainView));
			AddViewType ("contact", typeof(ContactView));
			AddViewType ("home", typeof(HomeView));
			AddViewType ("order", typeof(OrderView));
		}
	}
}
