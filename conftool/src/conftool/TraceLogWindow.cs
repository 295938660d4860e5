using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace conftool
{
  /// <summary>
  /// Window that shows the trace of a conftool run; Writer appends to it from any thread.
  /// </summary>
  public class TraceLogWindow : Form
  {
    private readonly TextBox logBox;
    private readonly TextWriter writer;

    public TraceLogWindow()
    {
      Text = "conftool";
      Width = 640;
      Height = 400;
      logBox = new TextBox();
      logBox.Multiline = true;
      logBox.ReadOnly = true;
      logBox.ScrollBars = ScrollBars.Both;
      logBox.WordWrap = false;
      logBox.Dock = DockStyle.Fill;
      Controls.Add(logBox);
      writer = new LogWriter(this);
    }

    public TextWriter Writer
    {
      get { return writer; }
    }

    private void Append(string text)
    {
      if (logBox.IsHandleCreated && logBox.InvokeRequired)
        logBox.BeginInvoke(new Action<string>(Append), text);
      else
        logBox.AppendText(text);
    }

    private class LogWriter : TextWriter
    {
      private readonly TraceLogWindow window;

      public LogWriter(TraceLogWindow window)
      {
        this.window = window;
      }

      public override Encoding Encoding
      {
        get { return Encoding.Unicode; }
      }

      public override void Write(char value)
      {
        window.Append(value.ToString());
      }

      public override void Write(string value)
      {
        if (value != null) window.Append(value.Replace("\n", Environment.NewLine));
      }
    }
  }
}
