// Stand-in for Mono.Android: Android.Views, Android.Widget, Android.Graphics and Android.Webkit.
// Views describe themselves for the device's text screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	public class View
	{
		internal Action DefaultClick;

		public View(Context context) { Context = context; Enabled = true; }

		public Context Context { get; private set; }
		public int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public virtual bool Enabled { get; set; }
		public object Tag { get; set; }
		public ViewGroup Parent { get; internal set; }

		public event EventHandler Click;

		/// <summary>Visible, and so is every parent.</summary>
		internal bool Shown { get { return Visibility == ViewStates.Visible && (Parent == null || Parent.Shown); } }

		public bool PerformClick()
		{
			if (Click != null) Click(this, EventArgs.Empty);
			else if (DefaultClick != null) DefaultClick();
			else return false;
			return true;
		}

		public View FindViewById(int id) { return Find(v => v.Id == id); }

		public T FindViewById<T>(int id) where T : View { return FindViewById(id) as T; }

		public View FindViewWithTag(object tag) { return Find(v => Equals(v.Tag, tag)); }

		internal virtual View Find(Func<View, bool> match) { return match(this) ? this : null; }

		internal virtual IEnumerable<string> Parts()
		{
			if (Id != 0) yield return "#" + Device.ShortName(Id);
			if (!Enabled) yield return "(disabled)";
		}

		internal virtual void Describe(List<string> lines, string indent)
		{
			if (Visibility != ViewStates.Visible) return;
			var parts = Parts().ToList();
			if (parts.Count > 0 && (Id != 0 || parts[0].Length > 2 && parts[0].StartsWith("\""))) lines.Add(indent + string.Join(" ", parts));
		}
	}

	public class ViewGroup : View
	{
		readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context) { }

		public int ChildCount { get { return children.Count; } }
		public View GetChildAt(int index) { return index >= 0 && index < children.Count ? children[index] : null; }

		public void AddView(View child)
		{
			// There is no check for an existing parent, so the child is re-parented but stays in
			// its old parent's list; Android throws IllegalStateException instead.
			child.Parent = this;
			children.Add(child);
		}

		public void RemoveView(View child)
		{
			children.Remove(child);
			child.Parent = null;
		}

		public void RemoveAllViews()
		{
			foreach (var c in children.ToList()) RemoveView(c);
		}

		internal override View Find(Func<View, bool> match)
		{
			return base.Find(match) ?? children.Select(c => c.Find(match)).FirstOrDefault(v => v != null);
		}

		internal override void Describe(List<string> lines, string indent)
		{
			if (Visibility != ViewStates.Visible) return;
			base.Describe(lines, indent);
			foreach (var c in children) c.Describe(lines, indent);
		}
	}

	public class LayoutInflater
	{
		readonly Context context;

		LayoutInflater(Context context) { this.context = context; }

		public static LayoutInflater From(Context context) { return new LayoutInflater(context); }

		public View Inflate(int resource, ViewGroup root) { return Inflate(resource, root, root != null); }

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			View view;
			// Every platform layout, whichever it is, becomes one TextView with id Text1 in this
			// stub; Android inflates the real layout, such as a checked row for the single-choice
			// one.
			if (Device.NameOf(resource).StartsWith("android:Layout/"))
				view = new Android.Widget.TextView(context) { Id = Android.Resource.Id.Text1 };
			else
			{
				var name = Device.Name(resource, "Layout");
				view = Build(XDocument.Load(Device.ResourceFile(System.IO.Path.Combine("Resources", "layout", name + ".axml"))).Root);
			}
			if (root != null && attachToRoot)
			{
				root.AddView(view);
				return root;
			}
			return view;
		}

		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

		View Build(XElement e)
		{
			View v;
			switch (e.Name.LocalName)
			{
				case "TextView": v = new Android.Widget.TextView(context); break;
				case "EditText": v = new Android.Widget.EditText(context); break;
				case "Button": v = new Android.Widget.Button(context); break;
				case "ImageView": v = new Android.Widget.ImageView(context); break;
				case "ListView": v = new Android.Widget.ListView(context); break;
				case "LinearLayout": v = new Android.Widget.LinearLayout(context); break;
				// Any other tag becomes a plain ViewGroup here, whereas Android inflates the named
				// class or throws InflateException.
				default: v = new ViewGroup(context); break;
			}
			// Only id, text, visibility and src are read in this stub; Android applies every
			// attribute it knows.
			var id = (string)e.Attribute(android + "id");
			if (id != null)
				v.Id = id.StartsWith("@android:id/") ? Device.IdOf("android:Id", char.ToUpper(id[12]) + id.Substring(13)) : Device.IdOf("Id", id.Substring(id.IndexOf('/') + 1));
			var text = (string)e.Attribute(android + "text");
			if (text != null && v is Android.Widget.TextView)
				((Android.Widget.TextView)v).Text = text.StartsWith("@string/") ? context.Resources.GetString(Device.IdOf("String", text.Substring(8))) : text;
			var visibility = (string)e.Attribute(android + "visibility");
			if (visibility != null) v.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
			var src = (string)e.Attribute(android + "src");
			if (src != null && v is Android.Widget.ImageView)
				((Android.Widget.ImageView)v).SetImageDrawable(context.Resources.GetDrawable(Device.IdOf("Drawable", src.Substring(src.IndexOf('/') + 1))));
			foreach (var child in e.Elements()) ((ViewGroup)v).AddView(Build(child));
			return v;
		}
	}
}

namespace Android.Widget
{
	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }
	}

	public class TextView : View
	{
		public TextView(Context context) : base(context) { Text = ""; }

		public string Text { get; set; }
		public Typeface Typeface { get; private set; }
		Color? color;

		/// <summary>
		/// The style is ignored here; Android applies it and fakes bold or italic when the typeface
		/// lacks them.
		/// </summary>
		public void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = tf; }

		public void SetTextColor(Color c) { color = c; }

		internal override IEnumerable<string> Parts()
		{
			var parts = base.Parts().ToList();
			parts.Insert(Id != 0 ? 1 : 0, "\"" + Text + "\"");
			if (color != null) parts.Add("(" + color.Value.Name + ")");
			if (Typeface != null) parts.Add("(font " + Typeface.Name + ")");
			return parts;
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { }
		public InputTypes InputType { get; set; }
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { }
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }

		public Drawable Drawable { get; private set; }

		public void SetImageDrawable(Drawable drawable) { Drawable = drawable; }

		internal override IEnumerable<string> Parts()
		{
			return base.Parts().Concat(Drawable == null ? new string[0] : new[] { "<" + Drawable.Name + ">" });
		}
	}

	public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }

	public class AdapterView : ViewGroup
	{
		public AdapterView(Context context) : base(context) { }

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
			{
				Parent = parent; View = view; Position = position; Id = id;
			}

			public AdapterView Parent { get; private set; }
			public View View { get; private set; }
			public int Position { get; private set; }
			public long Id { get; private set; }
		}
	}

	/// <summary>Builds one row a position with the adapter's GetView, again on NotifyDataSetChanged.</summary>
	public class ListView : AdapterView
	{
		BaseAdapter adapter;
		int checkedPosition = -1;

		public ListView(Context context) : base(context) { }

		public ChoiceMode ChoiceMode { get; set; }
		public bool ItemsCanFocus { get; set; }

		public event EventHandler<ItemClickEventArgs> ItemClick;

		public BaseAdapter Adapter
		{
			get { return adapter; }
			set
			{
				if (adapter != null) adapter.Observers.Remove(this);
				adapter = value;
				if (adapter != null) adapter.Observers.Add(this);
				RemoveAllViews();
				Rebuild();
			}
		}

		internal void Rebuild()
		{
			var old = Enumerable.Range(0, ChildCount).Select(GetChildAt).ToList();
			RemoveAllViews();
			// Every row is built at once in this stub, whereas Android builds only the rows on
			// screen.
			for (int i = 0; adapter != null && i < adapter.Count; i++)
				AddView(adapter.GetView(i, i < old.Count ? old[i] : null, this));
		}

		/// <summary>
		/// Empty in this stub; Android selects the row and scrolls to it.
		/// </summary>
		public void SetSelection(int position) { }

		public void SetItemChecked(int position, bool value)
		{
			// Recorded whatever the ChoiceMode is in this stub; Android ignores the call when the
			// mode is None.
			if (value) checkedPosition = position;
			else if (checkedPosition == position) checkedPosition = -1;
		}

		/// <summary>
		/// This stub takes only a position and looks up the row and id itself; Android's
		/// PerformItemClick takes the view, position and id from the caller.
		/// </summary>
		public bool PerformItemClick(int position)
		{
			if (position < 0 || position >= ChildCount) { Device.Note("no row " + position); return false; }
			if (ChoiceMode == ChoiceMode.Single) checkedPosition = position;
			if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this, GetChildAt(position), position, adapter.GetItemId(position)));
			return ItemClick != null;
		}

		internal override void Describe(List<string> lines, string indent)
		{
			if (Visibility != ViewStates.Visible) return;
			lines.Add(indent + string.Join(" ", Parts().Concat(new[] { "(list)" })));
			for (int i = 0; i < ChildCount; i++)
			{
				var row = new List<string>();
				GetChildAt(i).Describe(row, "");
				lines.Add(indent + "  row " + i + (i == checkedPosition ? " (checked)" : "") + ": " + string.Join(" | ", row));
			}
		}
	}

	public abstract class BaseAdapter
	{
		internal readonly List<ListView> Observers = new List<ListView>();

		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);

		public void NotifyDataSetChanged()
		{
			foreach (var list in Observers.ToList()) Device.RunOnUi(list.Rebuild);
		}
	}

	/// <summary>Tab indicators are children of its TabWidget; each tab's activity runs inside it.</summary>
	public class TabHost : ViewGroup
	{
		readonly Android.App.TabActivity owner;
		readonly List<TabSpec> specs = new List<TabSpec>();
		readonly Dictionary<int, Android.App.Activity> started = new Dictionary<int, Android.App.Activity>();
		int current = -1;

		internal TabHost(Android.App.TabActivity owner) : base(owner)
		{
			this.owner = owner;
			TabWidget = new TabWidget(owner);
		}

		public TabWidget TabWidget { get; private set; }

		public Android.App.Activity CurrentActivity
		{
			get
			{
				Android.App.Activity a;
				return started.TryGetValue(current, out a) ? a : null;
			}
		}

		public TabSpec NewTabSpec(string tag) { return new TabSpec(tag); }

		public void AddTab(TabSpec spec)
		{
			var indicator = new LinearLayout(owner);
			indicator.AddView(new ImageView(owner) { Id = Android.Resource.Id.Icon });
			indicator.AddView(new TextView(owner) { Text = spec.Label });
			((ImageView)indicator.GetChildAt(0)).SetImageDrawable(spec.Icon);
			TabWidget.AddView(indicator);
			specs.Add(spec);
			if (specs.Count == 1) CurrentTab = 0;
		}

		/// <summary>The first time a tab is current its activity starts; the one it replaces pauses.</summary>
		public int CurrentTab
		{
			get { return current; }
			set
			{
				if (value == current || value < 0 || value >= specs.Count) return;
				var old = CurrentActivity;
				if (old != null) old.PerformPause();
				current = value;
				Android.App.Activity act;
				if (!started.TryGetValue(value, out act))
				{
					act = (Android.App.Activity)Activator.CreateInstance(specs[value].Content.Component);
					act.Intent = specs[value].Content;
					act.Parent = owner;
					started[value] = act;
					act.PerformCreate(null);
				}
				if (owner.Resumed) act.PerformResume();
			}
		}

		public class TabSpec
		{
			internal TabSpec(string tag) { Tag = tag; }

			public string Tag { get; private set; }
			internal string Label;
			internal Drawable Icon;
			internal Intent Content;

			public TabSpec SetIndicator(string label, Drawable icon) { Label = label; Icon = icon; return this; }
			public TabSpec SetContent(Intent intent) { Content = intent; return this; }
		}
	}

	public class TabWidget : LinearLayout
	{
		public TabWidget(Context context) : base(context) { }
	}

	public enum ToastLength { Short = 0, Long = 1 }

	public class Toast
	{
		string text;

		public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast { text = text }; }

		/// <summary>
		/// Written as a device note in this stub, with context and duration ignored; Android shows
		/// a timed popup.
		/// </summary>
		public void Show() { Device.Note("toast: " + text); }
	}

	public class DatePicker : View
	{
		public DatePicker(Context context) : base(context) { }

		public int Year { get; private set; }
		public int Month { get; private set; }
		public int DayOfMonth { get; private set; }

		public void UpdateDate(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }

		internal override IEnumerable<string> Parts() { return base.Parts().Concat(new[] { "\"" + Year + "-" + (Month + 1) + "-" + DayOfMonth + "\"" }); }
	}

	public class TimePicker : View
	{
		public TimePicker(Context context) : base(context) { }

		public int Hour { get; set; }
		public int Minute { get; set; }

		internal override IEnumerable<string> Parts() { return base.Parts().Concat(new[] { "\"" + Hour + ":" + Minute.ToString("00") + "\"" }); }
	}
}

namespace Android.Graphics
{
	public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

	public class Typeface
	{
		public string Name { get; private set; }

		/// <summary>The asset must exist; its file name becomes the typeface's name.</summary>
		public static Typeface CreateFromAsset(AssetManager mgr, string path)
		{
			mgr.Open(path).Dispose();
			return new Typeface { Name = System.IO.Path.GetFileName(path) };
		}
	}

	/// <summary>Known by its name, which the screen shows.</summary>
	public struct Color
	{
		/// <summary>
		/// Only a name is kept in this stub; Android's Color holds ARGB components.
		/// </summary>
		Color(string name) { Name = name; }

		public string Name { get; private set; }

		public static Color ForestGreen { get { return new Color("ForestGreen"); } }
		public static Color Red { get { return new Color("Red"); } }
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable
	{
		public Drawable(string name) { Name = name; }
		public string Name { get; private set; }
	}
}

namespace Android.Webkit
{
	public class WebView : View
	{
		public WebView(Context context) : base(context) { }
	}
}
