// Stand-in for MediaPortal.GUI.Library: the window, control, list item, property and log types that
// the plug-in calls, doing plainly what the host does with them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using MediaPortal.Configuration;

namespace MediaPortal.GUI.Library
{
  public interface ISetupForm
  {
    string PluginName();
    string Description();
    string Author();
    void ShowPlugin();
    bool CanEnable();
    int GetWindowId();
    bool DefaultEnabled();
    bool HasSetup();
    bool GetHome(out string strButtonText, out string strButtonImage, out string strButtonImageFocus, out string strPictureImage);
  }

  [AttributeUsage(AttributeTargets.Class)]
  public class PluginIconsAttribute : Attribute
  {
    public PluginIconsAttribute(string activatedResourceName, string deactivatedResourceName)
    {
      ActivatedResourceName = activatedResourceName;
      DeactivatedResourceName = deactivatedResourceName;
    }
    public string ActivatedResourceName { get; }
    public string DeactivatedResourceName { get; }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public class SkinControlAttribute : Attribute
  {
    public SkinControlAttribute(int id) { ID = id; }
    public int ID { get; }
  }

  public class Action
  {
    public enum ActionType { ACTION_INVALID = 0, ACTION_PREVIOUS_MENU = 10, ACTION_SELECT_ITEM = 7, ACTION_PLAY = 68, ACTION_MUSIC_PLAY = 89 }

    public Action(ActionType type) { wID = type; }
    public ActionType wID { get; set; }
  }

  public class GUIControl
  {
    public int GetID { get; set; }
    public System.Windows.Visibility Visibility { get; set; }
    public virtual bool Selected { get; set; }
  }

  public class GUIImage : GUIControl { }

  public delegate void ItemSelectedHandler(GUIListItem item, GUIControl parent);

  public class GUIListItem
  {
    public string Label { get; set; }
    public string ThumbnailImage { get; set; }
    public int Year { get; set; }
    public int Duration { get; set; }
    public object AlbumInfoTag { get; set; }
    public float Rating { get; set; }
    public object MusicTag { get; set; }
    public event ItemSelectedHandler OnItemSelected;

    internal void ItemSelected(GUIControl parent) { OnItemSelected?.Invoke(this, parent); }
  }

  public class GUIFacadeControl : GUIControl
  {
    public enum Layout { List, Icons, LargeIcons, Filmstrip }

    private readonly List<GUIListItem> items = new List<GUIListItem>();
    private int selected = -1;

    public Layout CurrentLayout { get; set; }
    public int Count { get { return items.Count; } }
    public GUIListItem this[int index] { get { return items[index]; } }
    public override bool Selected { get { return SelectedListItem != null; } set { } }

    public void Clear() { items.Clear(); selected = -1; }

    public void Add(GUIListItem item) { items.Add(item); }

    public GUIListItem SelectedListItem { get { return selected >= 0 && selected < items.Count ? items[selected] : null; } }

    /// <summary>Moves the selection, as the remote's arrows do, and tells the item it was selected.</summary>
    public int SelectedListItemIndex
    {
      get { return selected; }
      set
      {
        selected = value;
        if (SelectedListItem != null) SelectedListItem.ItemSelected(this);
      }
    }
  }

  public class GUIWindow
  {
    public enum Window { WINDOW_HOME = 0, WINDOW_VIRTUAL_KEYBOARD = 1002, WINDOW_DIALOG_OK = 2002, WINDOW_DIALOG_PROGRESS = 101 }

    public virtual int GetID { get; set; }

    /// <summary>The controls made from the skin file.</summary>
    public List<GUIControl> Children { get; } = new List<GUIControl>();

    public virtual bool Init() { return true; }

    /// <summary>
    /// Reads the skin file and binds each [SkinControl(id)] field to a control made for that id.
    /// Returns false when the file is missing; its fields then stay null.
    /// </summary>
    public bool Load(string skinFileName)
    {
      string file = skinFileName.Replace('\\', Path.DirectorySeparatorChar);
      if (!File.Exists(file)) return false;
      var controls = XDocument.Load(file).Descendants("control").Where(c => c.Element("id") != null)
        .ToDictionary(c => (int)c.Element("id"), c => (string)c.Element("type"));
      for (Type t = GetType(); t != null; t = t.BaseType)
        foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          var attr = field.GetCustomAttribute<SkinControlAttribute>();
          string type;
          if (attr == null || !controls.TryGetValue(attr.ID, out type)) continue;
          GUIControl control = type == "facadeview" ? new GUIFacadeControl() : type == "image" ? new GUIImage() : new GUIControl();
          control.GetID = attr.ID;
          Children.Add(control);
          if (field.FieldType.IsInstanceOfType(control)) field.SetValue(this, control);
        }
      return true;
    }

    /// <summary>The host activates the window.</summary>
    public void PageLoad() { GUIWindowManager.ActiveWindow = GetID; OnPageLoad(); }

    /// <summary>The user clicks a control of the window.</summary>
    public void Click(GUIControl control) { OnClicked(control.GetID, control, Action.ActionType.ACTION_SELECT_ITEM); }

    protected virtual void OnPageLoad() { }

    protected virtual void OnClicked(int controlId, GUIControl control, Action.ActionType actionType) { }

    public virtual void OnAction(Action action) { }
  }

  public static class GUIWindowManager
  {
    private static readonly Dictionary<int, GUIWindow> windows = new Dictionary<int, GUIWindow>();

    public static int ActiveWindow { get; set; }

    public static void Add(GUIWindow window) { windows[window.GetID] = window; }

    public static GUIWindow GetWindow(int id)
    {
      GUIWindow window;
      return windows.TryGetValue(id, out window) ? window : null;
    }

    /// <summary>Goes back to the host's home window.</summary>
    public static void ShowPreviousWindow()
    {
      // Always goes to the home window in this stub, while MediaPortal's ShowPreviousWindow
      // returns to the window that was shown before the current one.
      ActiveWindow = (int)GUIWindow.Window.WINDOW_HOME;
      Console.WriteLine("[host] previous window: home");
    }
  }

  public static class GUIPropertyManager
  {
    public static readonly Dictionary<string, string> Properties = new Dictionary<string, string>();

    public static void SetProperty(string tag, string value) { Properties[tag] = value; }

    public static string GetProperty(string tag)
    {
      string value;
      return Properties.TryGetValue(tag, out value) ? value : string.Empty;
    }
  }

  public static class GUIGraphicsContext
  {
    public static string Skin { get { return Config.GetFolder(Config.Dir.Skin); } }
  }

  public static class Log
  {
    public static void Info(string format, params object[] args) { Write("INFO", format, args); }

    public static void Error(string format, params object[] args) { Write("ERROR", format, args); }

    private static void Write(string level, string format, object[] args)
    {
      // Writes each line to standard error in this stub, while MediaPortal's Log writes to its log
      // files.
      Console.Error.WriteLine("[{0}] {1}", level, args.Length == 0 ? format : string.Format(format, args));
    }
  }
}
