/*
 * Maps two record types onto database tables through Entity Framework's non-generic
 * EntityTypeBuilder. One type is keyed by a string property and the other by a Guid. Each method
 * declares required properties, then the key, then the table. Every property name, column type and
 * table name comes from StringCache.abe by numeric id.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DatabaseSchema;

/// Entity Framework mappings for the stored record types
internal static class EntityConfigurations
{
  internal static class TextKeyEntityMapping
  {
    /// <summary>
    /// All three properties are required and use the same column type id.
    /// </summary>
    internal static void ConfigureTextKeyEntity(EntityTypeBuilder builder)
    {
      builder.Property<string>(StringCache.abe(-388430460)).IsRequired(true)
        .HasColumnType(StringCache.abe(-388430448));
      builder.Property<string>(StringCache.abe(-388430474)).IsRequired(true)
        .HasColumnType(StringCache.abe(-388430448));
      builder.Property<string>(StringCache.abe(-388430708)).IsRequired(true)
        .HasColumnType(StringCache.abe(-388430448));
      // The key reuses the id of the first property, so that string column is the primary key.
      builder.HasKey(new string[] { StringCache.abe(-388430460) });
      builder.ToTable(StringCache.abe(-388430416));
    }
  }

  internal static class GuidKeyEntityMapping
  {
    internal static void ConfigureGuidKeyEntity(EntityTypeBuilder builder)
    {
      // ValueGeneratedOnAdd marks the Guid as generated when a new row is added, so callers need
      // not set it.
      builder.Property<Guid>(StringCache.abe(-388430381)).IsRequired(true).ValueGeneratedOnAdd()
        .HasColumnType(StringCache.abe(-388430448));
      builder.Property<string>(StringCache.abe(-388430360)).IsRequired(true)
        .HasColumnType(StringCache.abe(-388430448));
      builder.Property<DateTime>(StringCache.abe(-388430341)).IsRequired(true)
        .HasColumnType(StringCache.abe(-388430448));
      // The bool and int properties share one column type id, distinct from the one used by the
      // string, Guid and DateTime properties.
      builder.Property<bool>(StringCache.abe(-388430346)).IsRequired(true)
        .HasColumnType(StringCache.abe(-388430588));
      builder.Property<string>(StringCache.abe(-388430570)).IsRequired(true)
        .HasColumnType(StringCache.abe(-388430448));
      builder.Property<int>(StringCache.abe(-388430555)).IsRequired(true)
        .HasColumnType(StringCache.abe(-388430588));
      builder.Property<string>(StringCache.abe(-388430516)).IsRequired(true)
        .HasColumnType(StringCache.abe(-388430448));
      builder.Property<string>(StringCache.abe(-388430504)).IsRequired(true)
        .HasColumnType(StringCache.abe(-388430448));
      // The key is the generated Guid property declared first.
      builder.HasKey(new string[] { StringCache.abe(-388430381) });
      builder.ToTable(StringCache.abe(-388430507));
    }
  }
}
