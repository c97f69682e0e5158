using System;
using Microsoft.FSharp.Core;
using Microsoft.Management.Infrastructure;

namespace Renvato.Windows
{
  /// <summary>
  /// Reading CIM (WMI) instances through Microsoft.Management.Infrastructure.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Mmi
  {
    /// <summary>
    /// The property's value as text, or the default when the instance lacks it or it is null.
    /// </summary>
    public static string readCimProperty(string defaultValue, CimInstance instance, string propertyName)
    {
      CimProperty property = instance.CimInstanceProperties[propertyName];
      if (property == null || property.Value == null)
        return defaultValue;
      return property.Value.ToString();
    }
  }
}
