/*
 * Second set of EF Core entity configurations, whose four builders declare the same columns, store
 * types, keys and table names as the four builders in EntityConfigurationsV1, with no migration
 * helpers. Each method takes a non-generic EntityTypeBuilder, marks every column required with an
 * explicit TEXT or INTEGER store type, then sets a one-column key and the table name. If a column
 * here changes while its match in EntityConfigurationsV1 does not, the two mappings for that table
 * stop agreeing.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

#nullable disable

namespace DatabaseSchema
{
    internal static class EntityConfigurationsV2
    {
        internal static class EventLogTableBuilderAlt
        {
            /// <summary>
            /// Same layout as ConfigureEventLogTable: a DateTime column stored as TEXT, then eight
            /// required INTEGER columns named by StringCache.abe ids.
            /// </summary>
            internal static void ConfigureEventLogTableAlt(EntityTypeBuilder b)
            {
                b.Property<DateTime>("lastLogin")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<int>(StringCache.abe(-388430701))
                    .IsRequired()
                    .HasColumnType("INTEGER");

                b.Property<int>(StringCache.abe(-388430657))
                    .IsRequired()
                    .HasColumnType("INTEGER");

                b.Property<int>(StringCache.abe(-388430651))
                    .IsRequired()
                    .HasColumnType("INTEGER");

                b.Property<int>(StringCache.abe(-388430636))
                    .IsRequired()
                    .HasColumnType("INTEGER");

                b.Property<int>(StringCache.abe(-388430618))
                    .IsRequired()
                    .HasColumnType("INTEGER");

                b.Property<int>(StringCache.abe(-388430607))
                    .IsRequired()
                    .HasColumnType("INTEGER");

                b.Property<int>(StringCache.abe(-388430848))
                    .IsRequired()
                    .HasColumnType("INTEGER");

                b.Property<int>(StringCache.abe(-388430830))
                    .IsRequired()
                    .HasColumnType("INTEGER");

                // Keying on the DateTime means each stored row needs a distinct lastLogin value.
                b.HasKey("lastLogin");

                b.ToTable(StringCache.abe(-388430803));
            }
        }

        internal static class SingleKeyTableBuilderAlt
        {
            /// <summary>
            /// One-column table whose string userId is both its only data and its key.
            /// </summary>
            internal static void ConfigureSingleKeyTableAlt(EntityTypeBuilder b)
            {
                b.Property<string>("userId")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.HasKey("userId");

                b.ToTable("SupabaseAuthLogins");
            }
        }

        internal static class ThreeStringTableBuilderAlt
        {
            /// <summary>
            /// Three required TEXT columns from StringCache.abe lookups, keyed on the first of
            /// them.
            /// </summary>
            internal static void ConfigureThreeStringTableAlt(EntityTypeBuilder b)
            {
                b.Property<string>(StringCache.abe(-388430460))
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>(StringCache.abe(-388430474))
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>(StringCache.abe(-388430708))
                    .IsRequired()
                    .HasColumnType("TEXT");

                // Reuses the id of the first Property call; a different id here would point the
                // key at another column.
                b.HasKey(StringCache.abe(-388430460));

                b.ToTable(StringCache.abe(-388430416));
            }
        }

        internal static class GuidTableBuilderAlt
        {
            /// <summary>
            /// Users mapping with a generated Guid key and ten required columns.
            /// </summary>
            internal static void ConfigureGuidTableAlt(EntityTypeBuilder b)
            {
                // With ValueGeneratedOnAdd, EF Core fills in a Guid when a new entity arrives with
                // Guid.Empty, and the Guid is kept as TEXT.
                b.Property<Guid>("iid")
                    .IsRequired()
                    .ValueGeneratedOnAdd()
                    .HasColumnType("TEXT");

                b.Property<string>("SubId")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("Email")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<DateTime>("lastLogin")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("RefreshToken")
                    .IsRequired()
                    .HasColumnType("TEXT");

                // The bool maps to an INTEGER column, as in ConfigureGuidTable.
                b.Property<bool>("EmailIsVerified")
                    .IsRequired()
                    .HasColumnType("INTEGER");

                b.Property<string>("CognitoUserStatus")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<int>("Settings")
                    .IsRequired()
                    .HasColumnType("INTEGER");

                b.Property<string>("UploadFolder")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("UploadPrefix")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("UploadKeyFormat")
                    .IsRequired()
                    .HasColumnType("TEXT");

                // Only iid is keyed; no other column gets a uniqueness rule from this method.
                b.HasKey("iid");

                b.ToTable("Users");
            }
        }
    }
}
