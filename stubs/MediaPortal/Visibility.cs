// Stand-in for System.Windows.Visibility (PresentationCore), which Mono lacks.
namespace System.Windows
{
  public enum Visibility { Visible, Hidden, Collapsed }
}
