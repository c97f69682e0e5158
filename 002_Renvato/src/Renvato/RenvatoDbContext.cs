using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.FSharp.Core;

namespace Renvato
{
  /// <summary>
  /// The local SQLite database in the data directory: accounts, results, the sensor log and the
  /// store id. Every new context makes sure the schema exists, so any context works on a fresh
  /// install.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public class RenvatoDbContext : DbContext
  {
    internal DbSet<Account> accountsSet;
    internal DbSet<Result> resultsSet;
    internal DbSet<SensorLog> sensorLogSet;
    internal DbSet<Store> storesSet;

    public RenvatoDbContext()
    {
      this.Database.EnsureCreated();
    }

    public DbSet<Account> accounts { get => accountsSet; set => accountsSet = value; }

    public DbSet<Result> results { get => resultsSet; set => resultsSet = value; }

    public DbSet<SensorLog> sensorLog { get => sensorLogSet; set => sensorLogSet = value; }

    public DbSet<Store> stores { get => storesSet; set => storesSet = value; }

    /// <summary>
    /// The data directory is read on each new context, so it follows the environment of the moment.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder options)
    {
      string directory = RuntimeInformation.IsOSPlatform(OSPlatform.Linux) ? Linux.dataDirectory() : SystemInfo.dataDirectory;
      Directory.CreateDirectory(directory);
      options.UseSqlite("Data Source=" + Path.Combine(directory, "renvato.db"));
    }

    /// <summary>
    /// Result's record-typed properties are stored as JSON text written by Extensions.serializer.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
      EntityTypeBuilder<Result> result = modelBuilder.Entity<Result>();
      result.Property(r => r.system).HasConversion(v => toJson(v), s => ofJson<InfoTypes.SystemInfo>(s));
      result.Property(r => r.groupResults).HasConversion(v => toJson(v), s => ofJson<TestTypes.GroupResults>(s));
      result.Property(r => r.testResults).HasConversion(v => toJson(v), s => ofJson<TestTypes.SubResult[]>(s));
      result.Property(r => r.customName).HasConversion(v => toJson(v), s => ofJson<FSharpOption<Notes>>(s));
    }

    internal static string toJson<T>(T value)
    {
      StringWriter writer = new StringWriter();
      Extensions.serializer.Serialize(writer, value);
      return writer.ToString();
    }

    internal static T ofJson<T>(string text)
    {
      return (T)Extensions.serializer.Deserialize(new StringReader(text), typeof(T));
    }
  }
}
