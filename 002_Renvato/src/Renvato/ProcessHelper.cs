using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Renvato
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class ProcessHelper
  {
    /// <summary>
    /// Runs a program, waits for it to end and returns what it wrote to standard output. A program
    /// that cannot be started throws, so callers choose their own fallback.
    /// </summary>
    public static string run(string fileName, string arguments)
    {
      ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments);
      startInfo.RedirectStandardOutput = true;
      startInfo.UseShellExecute = false;
      startInfo.CreateNoWindow = true;
      using (Process process = Process.Start(startInfo))
      {
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
      }
    }
  }
}
