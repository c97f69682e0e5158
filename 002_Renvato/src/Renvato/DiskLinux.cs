using System;
using FSharp.Json;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Renvato
{
  /// <summary>
  /// The Linux disk module: `lsblk -J` read into records; its values live in DiskInfoLoader.cs's
  /// DiskInfoLoader.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class DiskLinux
  {
    /// <summary>
    /// The whole `lsblk -J` document.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ObjectRecord
    {
      internal blockDeviceParent[] _blockdevices;

      public ObjectRecord(blockDeviceParent[] blockdevices)
      {
        this._blockdevices = blockdevices;
      }

      [JsonField("blockdevices")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public blockDeviceParent[] blockdevices => _blockdevices;
    }

    /// <summary>
    /// A partition (or other child) of a block device.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class blockDeviceChild
    {
      internal FSharpOption<string> _mountpoint;

      public blockDeviceChild(FSharpOption<string> mountpoint)
      {
        this._mountpoint = mountpoint;
      }

      [JsonField("mountpoint")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> mountpoint => _mountpoint;
    }

    /// <summary>
    /// A top-level block device: its name, mount point, model, whether it is removable, and its
    /// children.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class blockDeviceParent
    {
      internal string _name;
      internal FSharpOption<string> _mountpoint;
      internal FSharpOption<string> _model;
      internal bool _rm;
      internal FSharpOption<blockDeviceChild[]> _children;

      public blockDeviceParent(string name, FSharpOption<string> mountpoint, FSharpOption<string> model, bool rm, FSharpOption<blockDeviceChild[]> children)
      {
        this._name = name;
        this._mountpoint = mountpoint;
        this._model = model;
        this._rm = rm;
        this._children = children;
      }

      [JsonField("name")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string name => _name;

      [JsonField("mountpoint")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<string> mountpoint => _mountpoint;

      [JsonField("model")]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public FSharpOption<string> model => _model;

      [JsonField("rm")]
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public bool rm => _rm;

      [JsonField("children")]
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public FSharpOption<blockDeviceChild[]> children => _children;
    }

    /// <summary>
    /// Keeps the device that holds the root file system: mounted at "/" itself or through one of
    /// its children.
    /// </summary>
    [Serializable]
    internal sealed class BlockDeviceFilter : FSharpFunc<blockDeviceParent, bool>
    {
      internal static readonly BlockDeviceFilter Instance = new BlockDeviceFilter();

      public override bool Invoke(blockDeviceParent device)
      {
        if (device.mountpoint != null && device.mountpoint.Value == "/")
          return true;
        if (device.children == null)
          return false;
        return ArrayModule.Exists<blockDeviceChild>(FSharpFunc<blockDeviceChild, bool>.FromConverter(child => child.mountpoint != null && child.mountpoint.Value == "/"), device.children.Value);
      }
    }

    internal static string ProcessOutput => DiskInfoLoader.ProcessOutput;
    internal static JsonConfig JsonSettings => DiskInfoLoader.JsonSettings;
    internal static ObjectRecord DiskRecord => DiskInfoLoader.DiskRecord;
    internal static blockDeviceParent[] BlockDevices => DiskInfoLoader.BlockDevices;
    internal static FSharpOption<blockDeviceParent> FirstBlockDevice => DiskInfoLoader.FirstBlockDevice;
    internal static FSharpOption<blockDeviceParent> RootBlockDevice => DiskInfoLoader.RootBlockDevice;

    /// <summary>
    /// The root disk's model ("" when unknown) and whether it is removable.
    /// </summary>
    public static Tuple<string, bool> getRootDisk => DiskInfoLoader.RootDiskInfo;
  }
}
