/*
 * Four static helpers map entity types onto database tables by column name, and two more build
 * pieces of a create-table migration step. Each Configure method receives a non-generic
 * EntityTypeBuilder, declares every column as required with an explicit store type (TEXT for
 * string, DateTime and Guid; INTEGER for int and bool), then sets a single-column primary key and
 * the table name. Several column and table names come from StringCache.abe lookups keyed by
 * integer ids. BuildAddColumn returns the OperationResult column set, and ConfigurePrimaryKey keys
 * a CreateTableBuilder over that same type on its iid member.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace DatabaseSchema
{
    internal static class EntityConfigurationsV1
    {
        internal static class EventLogTableBuilder
        {
            /// <summary>
            /// Declares nine required columns: one DateTime stored as TEXT, followed by eight int
            /// columns stored as INTEGER, each named by its own StringCache.abe id.
            /// </summary>
            internal static void ConfigureEventLogTable(EntityTypeBuilder b)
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

                // The DateTime column alone is the primary key, so two rows holding the same
                // lastLogin value cannot both be stored.
                b.HasKey("lastLogin");

                b.ToTable(StringCache.abe(-388430803));
            }
        }

        internal static class SingleKeyTableBuilder
        {
            /// <summary>
            /// Maps a table whose only column is its required string key, userId, stored as TEXT.
            /// </summary>
            internal static void ConfigureSingleKeyTable(EntityTypeBuilder b)
            {
                b.Property<string>("userId")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.HasKey("userId");

                b.ToTable("SupabaseAuthLogins");
            }
        }

        internal static class ThreeStringTableBuilder
        {
            internal static void ConfigureThreeStringTable(EntityTypeBuilder b)
            {
                // The id -388430460 is passed again to HasKey below; both calls must keep the same
                // id so the key names this first column and not a different or missing one.
                b.Property<string>(StringCache.abe(-388430460))
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>(StringCache.abe(-388430474))
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>(StringCache.abe(-388430708))
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.HasKey(StringCache.abe(-388430460));

                b.ToTable(StringCache.abe(-388430416));
            }
        }

        internal static class GuidTableBuilder
        {
            /// <summary>
            /// Maps the Users table: a generated Guid key plus ten required columns, with the Guid
            /// and DateTime kept as TEXT and the bool and int as INTEGER.
            /// </summary>
            internal static void ConfigureGuidTable(EntityTypeBuilder b)
            {
                // ValueGeneratedOnAdd lets EF Core supply a new Guid when an added entity still
                // holds Guid.Empty, so callers need not set iid before inserting.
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

                b.Property<bool>("EmailIsVerified")
                    .IsRequired()
                    .HasColumnType("INTEGER");

                b.Property<string>("CognitoUserStatus")
                    .IsRequired()
                    .HasColumnType("TEXT");

                // Settings is a plain required int; the mapping puts no range or flag meaning on
                // it.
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

                // iid is the sole key, so SubId and Email carry no uniqueness rule from this
                // mapping.
                b.HasKey("iid");

                b.ToTable("Users");
            }
        }

        internal static class AddColumnMigrationBuilder
        {
            /// <summary>
            /// Creates one non-nullable TEXT column through ColumnsBuilder.Column and wraps it in
            /// OperationResult, the column-set type ConfigurePrimaryKey's table builder is declared
            /// over.
            /// </summary>
            internal static OperationResult<OperationBuilder<AddColumnOperation>> BuildAddColumn(ColumnsBuilder table)
            {
                return new OperationResult<OperationBuilder<AddColumnOperation>>(
                    table.Column<string>(type: "TEXT", nullable: false));
            }
        }

        internal static class PrimaryKeyMigrationBuilder
        {
            internal static void ConfigurePrimaryKey(CreateTableBuilder<OperationResult<OperationBuilder<AddColumnOperation>>> table)
            {
                // The constraint name comes from a StringCache.abe lookup, and the lambda selects
                // the iid member of the column set as the key's only column.
                table.PrimaryKey(StringCache.abe(-388429911), x => x.iid);
            }
        }
    }
}
