using System;

namespace IBM.Data.Tools.db2vutlx
{
  /// <summary>
  /// Writes method entry, exit, XML and text events, one line each, through
  /// System.Diagnostics.Trace. Each instance remembers the method it last entered.
  /// </summary>
  public class CTrace
  {
    public enum traceComponents
    {
      xmlC
    }

    public enum traceFlowEvents
    {
      enumC
    }

    private string method = "";

    public void enter(string method, traceComponents component, traceFlowEvents flowEvent, string file, int line)
    {
      this.method = method;
      write(line, "enter " + component.ToString() + " " + flowEvent.ToString() + " " + file);
    }

    public void exit(int line, int rc)
    {
      write(line, "exit rc=" + rc.ToString());
    }

    public void xml(int line, string xml)
    {
      write(line, "xml " + xml);
    }

    public void text(int line, string text)
    {
      write(line, "text " + text);
    }

    private void write(int line, string evt)
    {
      System.Diagnostics.Trace.WriteLine(method + "(" + line.ToString() + "): " + evt);
    }
  }
}
