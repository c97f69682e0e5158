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
      internal blockDeviceParent[] blockdevices;

      public ObjectRecord(blockDeviceParent[] blockdevices)
      {
        this.blockdevices = blockdevices;
      }

      [JsonField("blockdevices")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public blockDeviceParent[] aod => blockdevices;
    }

    /// <summary>
    /// A partition (or other child) of a block device.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class blockDeviceChild
    {
      internal FSharpOption<string> mountpoint;

      public blockDeviceChild(FSharpOption<string> mountpoint)
      {
        this.mountpoint = mountpoint;
      }

      [JsonField("mountpoint")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpOption<string> aoe => mountpoint;
    }

    /// <summary>
    /// A top-level block device: its name, mount point, model, whether it is removable, and its
    /// children.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class blockDeviceParent
    {
      internal string name;
      internal FSharpOption<string> mountpoint;
      internal FSharpOption<string> model;
      internal bool rm;
      internal FSharpOption<blockDeviceChild[]> children;

      public blockDeviceParent(string name, FSharpOption<string> mountpoint, FSharpOption<string> model, bool rm, FSharpOption<blockDeviceChild[]> children)
      {
        this.name = name;
        this.mountpoint = mountpoint;
        this.model = model;
        this.rm = rm;
        this.children = children;
      }

      [JsonField("name")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string aof => name;

      [JsonField("mountpoint")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpOption<string> aog => mountpoint;

      [JsonField("model")]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public FSharpOption<string> aoh => model;

      [JsonField("rm")]
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public bool aoi => rm;

      [JsonField("children")]
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public FSharpOption<blockDeviceChild[]> aoj => children;
    }

    /// <summary>
    /// Keeps the device that holds the root file system: mounted at "/" itself or through one of
    /// its children.
    /// </summary>
    [Serializable]
    internal sealed class BlockDeviceFilter : FSharpFunc<blockDeviceParent, bool>
    {
      internal static readonly BlockDeviceFilter aok = new BlockDeviceFilter();

      public override bool Invoke(blockDeviceParent device)
      {
        if (device.aog != null && device.aog.Value == "/")
          return true;
        if (device.aoj == null)
          return false;
        return ArrayModule.Exists<blockDeviceChild>(FSharpFunc<blockDeviceChild, bool>.FromConverter(child => child.aoe != null && child.aoe.Value == "/"), device.aoj.Value);
      }
    }

    internal static string bpw => DiskInfoLoader.ProcessOutput;
    internal static JsonConfig bpx => DiskInfoLoader.JsonSettings;
    internal static ObjectRecord bpy => DiskInfoLoader.DiskRecord;
    internal static blockDeviceParent[] bpz => DiskInfoLoader.BlockDevices;
    internal static FSharpOption<blockDeviceParent> bqa => DiskInfoLoader.FirstBlockDevice;
    internal static FSharpOption<blockDeviceParent> bqb => DiskInfoLoader.RootBlockDevice;

    /// <summary>
    /// The root disk's model ("" when unknown) and whether it is removable.
    /// </summary>
    public static Tuple<string, bool> getRootDisk => DiskInfoLoader.RootDiskInfo;
  }
}
