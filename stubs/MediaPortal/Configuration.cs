// Stand-in for MediaPortal.Configuration: the host's folders, all under the host's own folder.
using System;
using System.IO;

namespace MediaPortal.Configuration
{
  public static class Config
  {
    public enum Dir { Plugins, Skin, Database, Thumbs }

    /// <summary>The host's folder; the host program's own by default.</summary>
    public static string BasePath { get; set; } = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);

    public static string GetFolder(Dir dir)
    {
      return Path.Combine(BasePath, dir.ToString().ToLowerInvariant());
    }
  }
}
