// Stands in for the Android platform: the resource table and layout inflation from the app's Resources/ XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidStub
{
  /// <summary>Resource ids by name through the app's `Resource` class; XML from the Resources folder.</summary>
  public static partial class ResourceTable
  {
    static Type resource;
    static Dictionary<string, Dictionary<string, int>> byName;
    static readonly Dictionary<string, Dictionary<string, string>> strings = new Dictionary<string, Dictionary<string, string>>();
    static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
    static int nextId = 0x7f7f0000;

    /// <summary>Folder holding layout/ and values/; default AppContext.BaseDirectory/Resources.</summary>
    public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

    /// <summary>Uses this class (with nested Layout, Id, String... classes of int constants).</summary>
    public static void Register(Type resourceClass) { lock (types) { resource = resourceClass; byName = null; } }

    static Dictionary<string, Dictionary<string, int>> Table()
    {
      lock (types)
      {
        if (byName != null) return byName;
        resource ??= AppDomain.CurrentDomain.GetAssemblies().SelectMany(SafeTypes)
          .FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
        var table = new Dictionary<string, Dictionary<string, int>>();
        if (resource != null)
          foreach (var nested in resource.GetNestedTypes())
            table[nested.Name] = nested.GetFields(BindingFlags.Public | BindingFlags.Static)
              .Where(f => f.FieldType == typeof(int)).ToDictionary(f => f.Name, f => (int)f.GetValue(null));
        if (resource != null) byName = table;
        return table;
      }
    }

    static IEnumerable<Type> SafeTypes(Assembly a)
    {
      try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
    }

    public static string Name(string kind, int id)
      => Table().TryGetValue(kind, out var m) ? m.FirstOrDefault(p => p.Value == id).Key : null;

    public static int? Id(string kind, string name)
      => Table().TryGetValue(kind, out var m) && m.TryGetValue(name, out var id) ? id : null;

    /// <summary>Text of the values/*.xml strings by Resource.String id.</summary>
    public static string GetString(int id)
    {
      var name = Name("String", id) ?? throw new Android.Content.Res.Resources.NotFoundException("String resource ID #0x" + id.ToString("x"));
      return GetStringByName(name) ?? throw new Android.Content.Res.Resources.NotFoundException("String resource " + name);
    }

    public static string GetStringByName(string name)
    {
      var folder = Path.Combine(Folder, "values");
      Dictionary<string, string> map;
      lock (strings)
        if (!strings.TryGetValue(folder, out map))
          strings[folder] = map = Directory.Exists(folder)
            ? Directory.GetFiles(folder, "*.xml").SelectMany(f => XDocument.Load(f).Root.Elements("string"))
                .ToDictionary(e => (string)e.Attribute("name"), e => Unescape(e.Value))
            : new Dictionary<string, string>();
      return map.TryGetValue(name, out var s) ? s : null;
    }

    static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");

    static string Value(XElement e, string name)
      => (string)e.Attributes().FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName != "http://schemas.android.com/apk/res-auto");

    /// <summary>Text attribute: @string/name or the literal.</summary>
    static string Text(string v) => v != null && v.StartsWith("@string/") ? GetStringByName(v.Substring(8)) : v;

    static int ViewId(string v)
    {
      if (v == null) return View.NoId;
      var name = v.Substring(v.IndexOf('/') + 1);
      lock (types)
      {
        var t = Table();
        if (!t.TryGetValue("Id", out var ids)) t["Id"] = ids = new Dictionary<string, int>();
        if (!ids.TryGetValue(name, out var id)) ids[name] = id = nextId++;
        return id;
      }
    }

    static int Dimension(string v, float density)
    {
      switch (v)
      {
        case null: case "wrap_content": return ViewGroup.LayoutParams.WrapContent;
        case "match_parent": case "fill_parent": return ViewGroup.LayoutParams.MatchParent;
      }
      // Every suffix except px, including sp, pt, in and mm, is scaled by density, and the result
      // is truncated. "1.5dp" at density 1 gives 1 here, where Android rounds to 2 and scales sp
      // by the font scale.
      var num = new string(v.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
      float.TryParse(num, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f);
      return (int)(v.EndsWith("px") ? f : f * density);
    }

    /// <summary>The view type an XML element names: short widget names or a full class name, any case.</summary>
    public static Type ViewType(string element)
    {
      lock (types)
      {
        if (types.TryGetValue(element, out var t)) return t;
        var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(SafeTypes).ToList();
        // Short names are tried only in Android.Widget and Android.Views, so a bare WebView (in
        // Android.Webkit) is not found, while Android's inflater also tries android.webkit and
        // android.app. Full names match in any case here, unlike Android's exact class lookup.
        t = element.Contains('.')
          ? all.FirstOrDefault(x => string.Equals(x.FullName, element, StringComparison.OrdinalIgnoreCase))
           ?? all.FirstOrDefault(x => x.IsSubclassOf(typeof(AndroidX.Fragment.App.Fragment)) && x.Name == element.Split('.').Last())
          : typeof(View).Assembly.GetType("Android.Widget." + element) ?? typeof(View).Assembly.GetType("Android.Views." + element);
        if (t == null) throw new InflateException("Binary XML file: Error inflating class " + element);
        return types[element] = t;
      }
    }

    /// <summary>Builds the views of layout <paramref name="layoutId"/>.</summary>
    public static View Inflate(Context context, int layoutId, ViewGroup root, bool attachToRoot)
    {
      var name = Name("Layout", layoutId) ?? throw new Android.Content.Res.Resources.NotFoundException("Layout resource ID #0x" + layoutId.ToString("x"));
      var doc = XDocument.Load(Path.Combine(Folder, "layout", name + ".xml"));
      var top = doc.Root;
      if (top.Name.LocalName == "merge")
      {
        if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
        foreach (var c in top.Elements()) Build(context, c, root);
        return root;
      }
      var view = Build(context, top, attachToRoot ? root : null, root);
      return attachToRoot && root != null ? root : view;
    }

    static View Build(Context context, XElement e, ViewGroup parent, ViewGroup paramsParent = null)
    {
      string tag = e.Name.LocalName;
      if (tag == "include")
        return Inflate(context, Id("Layout", ((string)e.Attribute("layout")).Split('/').Last()) ?? 0, parent, parent != null);
      if (tag == "fragment" || tag == "androidx.fragment.app.FragmentContainerView")
        return BuildFragment(context, e, parent);
      var type = ViewType(tag);
      var attrs = new XmlAttributeSet(e);
      var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
      // This falls back to the context-only constructor. Android's inflater needs a (Context,
      // AttributeSet) constructor and throws InflateException without one.
      var view = ctor != null ? (View)ctor.Invoke(new object[] { context, attrs }) : (View)Activator.CreateInstance(type, context);
      Apply(view, e, paramsParent ?? parent);
      parent?.AddView(view);
      if (view is ViewGroup g)
        foreach (var c in e.Elements()) Build(context, c, g);
      return view;
    }

    static View BuildFragment(Context context, XElement e, ViewGroup parent)
    {
      var container = new FrameLayout(context);
      Apply(container, e, parent);
      parent?.AddView(container);
      var activity = context as AndroidX.Fragment.App.FragmentActivity
        ?? throw new InflateException("A <fragment> needs a FragmentActivity context.");
      var fragment = (AndroidX.Fragment.App.Fragment)Activator.CreateInstance(ViewType(Value(e, "name") ?? Value(e, "class")));
      activity.SupportFragmentManager.Attach(fragment, container.Id, container, Value(e, "tag"));
      return container;
    }

    static void Apply(View view, XElement e, ViewGroup parent)
    {
      float density = view.Context.Resources.DisplayMetrics.Density;
      view.Id = ViewId(Value(e, "id"));
      int w = Dimension(Value(e, "layout_width"), density), h = Dimension(Value(e, "layout_height"), density);
      // Only width, height and weight reach the params. Layout margins and gravity in the XML are
      // not read, unlike Android, which builds params from all of them.
      var lp = parent is LinearLayout
        ? new LinearLayout.LayoutParams(w, h, float.TryParse(Value(e, "layout_weight"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var wt) ? wt : 0)
        : new ViewGroup.MarginLayoutParams(w, h);
      view.LayoutParameters = lp;
      switch (Value(e, "visibility"))
      {
        case "gone": view.Visibility = ViewStates.Gone; break;
        case "invisible": view.Visibility = ViewStates.Invisible; break;
      }
      if (view is TextView t)
      {
        if (Value(e, "text") is string text) t.Text = Text(text);
      }
      if (view is CompoundButton cb && Value(e, "checked") == "true") cb.Checked = true;
      if (view is LinearLayout ll && Value(e, "orientation") == "vertical") ll.Orientation = Orientation.Vertical;
    }
  }

  /// <summary>The XML attributes of one layout element.</summary>
  public partial class XmlAttributeSet : Java.Lang.Object, IAttributeSet
  {
    readonly List<XAttribute> attrs;
    public XmlAttributeSet(XElement element) { attrs = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList(); }
    public int AttributeCount => attrs.Count;
    public string GetAttributeName(int index) => attrs[index].Name.LocalName;
    public string GetAttributeValue(int index) => attrs[index].Value;
    public string GetAttributeValue(string namespaceUri, string attribute)
      => (string)attrs.FirstOrDefault(a => a.Name.LocalName == attribute && (namespaceUri == null || a.Name.NamespaceName == namespaceUri));
  }
}
