// Stand-in for MediaPortal.Dialogs: the dialogs print what they show; the virtual keyboard reads a
// line from the host's input (an empty line is a cancel).
using System;
using MediaPortal.GUI.Library;

namespace MediaPortal.Dialogs
{
  public class GUIDialogOK : GUIWindow
  {
    private string heading;
    private string line;

    public GUIDialogOK() { GetID = (int)Window.WINDOW_DIALOG_OK; }

    public void Reset() { heading = line = null; }

    public void SetHeading(string text) { heading = text; }

    public void SetLine(int lineNr, string text) { line = text; }

    /// <summary>
    /// Only prints and returns at once, unlike MediaPortal, which shows a modal window; only the
    /// last SetLine text is kept, whatever lineNr is.
    /// </summary>
    public void DoModal(int parentId) { Console.WriteLine("[dialog] {0}: {1}", heading, line); }
  }

  public class GUIDialogProgress : GUIWindow
  {
    public GUIDialogProgress() { GetID = (int)Window.WINDOW_DIALOG_PROGRESS; }

    public bool DisplayProgressBar { get; set; }
    public bool ShowWaitCursor { get; set; }
    public int Percentage { get; set; }
    public string Heading { get; private set; }
    public string Line { get; private set; }

    public void Reset() { Percentage = 0; Line = null; }

    public void SetHeading(string text) { Heading = text; }

    public void SetLine(int lineNr, string text) { Line = text; }

    public void StartModal(int parentId) { }

    public void Progress() { Console.WriteLine("[progress] {0} {1}% {2}", Heading, Percentage, Line); }

    /// <summary>
    /// Does nothing here, unlike MediaPortal, where Close hides the dialog.
    /// </summary>
    public void Close() { }
  }

  public class VirtualKeyboard : GUIWindow
  {
    public VirtualKeyboard() { GetID = (int)Window.WINDOW_VIRTUAL_KEYBOARD; }

    public string Text { get; set; }
    public bool IsConfirmed { get; private set; }

    public void Reset() { Text = string.Empty; IsConfirmed = false; }

    public void DoModal(int parentId)
    {
      Console.WriteLine("[keyboard] type the text, an empty line cancels:");
      Text = Console.ReadLine() ?? string.Empty;
      IsConfirmed = Text.Length > 0;
    }
  }
}
