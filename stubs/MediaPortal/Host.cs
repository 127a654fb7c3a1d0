// Stand-in for the MediaPortal host program. It loads plugins/windows/*.dll as the host does and
// lists each setup form; with the argument "config" it opens their setup dialogs; otherwise it
// activates the plug-in window and reads commands from standard input:
//   N         click facade item N        select N  move onto item N
//   play      send ACTION_PLAY           back      send ACTION_PREVIOUS_MENU
//   quit      end
// After each it prints the facade's items and the properties that were set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MediaPortal.Configuration;
using MediaPortal.Dialogs;
using MediaPortal.GUI.Library;

namespace MediaPortal
{
  public static class Host
  {
    [STAThread]
    public static int Main(string[] args)
    {
      AddDialogs();
      List<ISetupForm> plugins = LoadPlugins(Path.Combine(Config.GetFolder(Config.Dir.Plugins), "windows"));
      foreach (ISetupForm p in plugins)
      {
        string text, image, focus, picture;
        p.GetHome(out text, out image, out focus, out picture);
        Console.WriteLine("plugin: {0} | {1} | {2} | window {3} | home button {4}", p.PluginName(), p.Description(), p.Author(), p.GetWindowId(), text);
      }
      if (args.Length > 0 && args[0] == "config")
      {
        foreach (ISetupForm p in plugins.Where(p => p.HasSetup())) p.ShowPlugin();
        return 0;
      }
      GUIWindow window = plugins.OfType<GUIWindow>().FirstOrDefault();
      if (window == null) return 1;
      GUIWindowManager.Add(window);
      if (!window.Init()) Console.WriteLine("[host] skin file not loaded");
      Run(window);
      return 0;
    }

    public static void AddDialogs()
    {
      GUIWindowManager.Add(new GUIDialogOK());
      GUIWindowManager.Add(new GUIDialogProgress());
      GUIWindowManager.Add(new VirtualKeyboard());
    }

    public static List<ISetupForm> LoadPlugins(string folder)
    {
      var plugins = new List<ISetupForm>();
      if (!Directory.Exists(folder)) return plugins;
      foreach (string dll in Directory.GetFiles(folder, "*.dll"))
        foreach (Type t in Assembly.LoadFrom(dll).GetExportedTypes())
          if (typeof(ISetupForm).IsAssignableFrom(t) && !t.IsAbstract)
            plugins.Add((ISetupForm)Activator.CreateInstance(t));
      return plugins;
    }

    /// <summary>Activates the window, then runs the commands read from input until quit.</summary>
    public static void Run(GUIWindow window)
    {
      var before = new Dictionary<string, string>(GUIPropertyManager.Properties);
      window.PageLoad();
      Print(window, before);
      string line;
      while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
      {
        before = new Dictionary<string, string>(GUIPropertyManager.Properties);
        Command(window, line.Trim());
        Print(window, before);
      }
    }

    public static void Command(GUIWindow window, string command)
    {
      GUIFacadeControl facade = window.Children.OfType<GUIFacadeControl>().FirstOrDefault();
      string[] words = command.Split(' ');
      int index;
      if (words[0] == "play") window.OnAction(new GUI.Library.Action(GUI.Library.Action.ActionType.ACTION_PLAY));
      else if (words[0] == "back") window.OnAction(new GUI.Library.Action(GUI.Library.Action.ActionType.ACTION_PREVIOUS_MENU));
      else if (facade != null && int.TryParse(words.Last(), out index))
      {
        facade.SelectedListItemIndex = index;
        if (words[0] != "select") window.Click(facade);
      }
      else Console.WriteLine("[host] commands: N, select N, play, back, quit");
    }

    private static void Print(GUIWindow window, Dictionary<string, string> before)
    {
      GUIFacadeControl facade = window.Children.OfType<GUIFacadeControl>().FirstOrDefault();
      for (int i = 0; facade != null && i < facade.Count; i++)
        Console.WriteLine("{0}: {1} | {2} | {3} | {4}", i, facade[i].Label, facade[i].Year, facade[i].Rating, facade[i].ThumbnailImage);
      foreach (var p in GUIPropertyManager.Properties.Where(p => !before.ContainsKey(p.Key) || before[p.Key] != p.Value))
        Console.WriteLine("  {0} = {1}", p.Key, p.Value);
      Console.WriteLine("> ");
    }
  }
}
