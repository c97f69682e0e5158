/*
 * Describes three entity tables to Entity Framework Core and supplies the column and primary-key
 * builders for a create-table migration. Each configuration method takes an EntityTypeBuilder,
 * declares every property as required with a store type, then sets the key and the table name. The
 * key calls name properties through the same string lookup used when declaring them. The migration
 * half builds nine columns into a ColumnSet, and the primary-key step reads one member of that set
 * back, so the two must agree on which member holds which column.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace DatabaseSchema {
    using ColumnSet = OperationBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;

    internal static class SchemaConfigurations {
        internal static class GuidKeyTableConfiguration {
            /// <summary>
            /// Declares eight required properties, and only the Guid key is generated on add, so
            /// inserts may leave it unset. The Guid, string and DateTime properties share one
            /// column-type lookup, while the bool and int properties share another.
            /// </summary>
            internal static void ConfigureGuidKeyTable(EntityTypeBuilder a) {
                a.Property<Guid>(StringCache.abe(-388430381)).IsRequired(true).ValueGeneratedOnAdd().HasColumnType(StringCache.abe(-388430448));
                a.Property<string>(StringCache.abe(-388430360)).IsRequired(true).HasColumnType(StringCache.abe(-388430448));
                a.Property<DateTime>(StringCache.abe(-388430341)).IsRequired(true).HasColumnType(StringCache.abe(-388430448));
                a.Property<bool>(StringCache.abe(-388430346)).IsRequired(true).HasColumnType(StringCache.abe(-388430588));
                a.Property<string>(StringCache.abe(-388430570)).IsRequired(true).HasColumnType(StringCache.abe(-388430448));
                a.Property<int>(StringCache.abe(-388430555)).IsRequired(true).HasColumnType(StringCache.abe(-388430588));
                a.Property<string>(StringCache.abe(-388430516)).IsRequired(true).HasColumnType(StringCache.abe(-388430448));
                a.Property<string>(StringCache.abe(-388430504)).IsRequired(true).HasColumnType(StringCache.abe(-388430448));
                // The key lookup argument matches the Guid property declared first; if the two
                // drift apart, EF Core will not find the key property when building the model.
                a.HasKey(StringCache.abe(-388430381));
                a.ToTable(StringCache.abe(-388430507));
            }
        }

        internal static class MetricsTableConfiguration {
            /// <summary>
            /// Declares one DateTime plus eight ints, the same shape as the nine columns built in
            /// BuildAddColumnOperations. No value generation is configured here, so every row needs
            /// its DateTime supplied.
            /// </summary>
            internal static void ConfigureMetricsTable(EntityTypeBuilder a) {
                a.Property<DateTime>(StringCache.abe(-388430341)).IsRequired(true).HasColumnType(StringCache.abe(-388430448));
                a.Property<int>(StringCache.abe(-388430701)).IsRequired(true).HasColumnType(StringCache.abe(-388430588));
                a.Property<int>(StringCache.abe(-388430657)).IsRequired(true).HasColumnType(StringCache.abe(-388430588));
                a.Property<int>(StringCache.abe(-388430651)).IsRequired(true).HasColumnType(StringCache.abe(-388430588));
                a.Property<int>(StringCache.abe(-388430636)).IsRequired(true).HasColumnType(StringCache.abe(-388430588));
                a.Property<int>(StringCache.abe(-388430618)).IsRequired(true).HasColumnType(StringCache.abe(-388430588));
                a.Property<int>(StringCache.abe(-388430607)).IsRequired(true).HasColumnType(StringCache.abe(-388430588));
                a.Property<int>(StringCache.abe(-388430848)).IsRequired(true).HasColumnType(StringCache.abe(-388430588));
                a.Property<int>(StringCache.abe(-388430830)).IsRequired(true).HasColumnType(StringCache.abe(-388430588));
                // The table is keyed on the DateTime property, so two rows with the same DateTime
                // value collide.
                a.HasKey(StringCache.abe(-388430341));
                a.ToTable(StringCache.abe(-388430803));
            }
        }

        internal static class StringKeyTableConfiguration {
            /// <summary>
            /// Declares three required string properties with no value generation; the first is
            /// also the key, so callers must supply it.
            /// </summary>
            internal static void ConfigureStringKeyTable(EntityTypeBuilder a) {
                a.Property<string>(StringCache.abe(-388430460)).IsRequired(true).HasColumnType(StringCache.abe(-388430448));
                a.Property<string>(StringCache.abe(-388430474)).IsRequired(true).HasColumnType(StringCache.abe(-388430448));
                a.Property<string>(StringCache.abe(-388430708)).IsRequired(true).HasColumnType(StringCache.abe(-388430448));
                a.HasKey(StringCache.abe(-388430460));
                a.ToTable(StringCache.abe(-388430416));
            }
        }

        internal static class AddColumnsMigration {
            /// <summary>
            /// Each Column call only describes a column with its store type, and nothing touches
            /// the database here. No name argument is passed, so each column's name is left to the
            /// create-table builder that consumes the set.
            /// </summary>
            internal static ColumnSet BuildAddColumnOperations(ColumnsBuilder a) {
                var date = a.Column<DateTime>(type: StringCache.abe(-388430448));
                var column2 = a.Column<int>(type: StringCache.abe(-388430588));
                var column3 = a.Column<int>(type: StringCache.abe(-388430588));
                var column4 = a.Column<int>(type: StringCache.abe(-388430588));
                var column5 = a.Column<int>(type: StringCache.abe(-388430588));
                var column6 = a.Column<int>(type: StringCache.abe(-388430588));
                var column7 = a.Column<int>(type: StringCache.abe(-388430588));
                var column8 = a.Column<int>(type: StringCache.abe(-388430588));
                var column9 = a.Column<int>(type: StringCache.abe(-388430588));
                // The constructor is positional, so this order decides which builder each tuple
                // member holds. The date builder is passed sixth, and swapping arguments changes
                // which column ConfigurePrimaryKey makes the key.
                return new ColumnSet(column8, column9, column3, column2, column4, date, column6, column5, column7);
            }
        }

        internal static class CreateTableMigration {
            internal static void ConfigurePrimaryKey(CreateTableBuilder<ColumnSet> a) {
                // The key column is chosen by a lambda over the column set, so the key rests on
                // whatever builder the date member holds after the reordering in
                // BuildAddColumnOperations.
                a.PrimaryKey(StringCache.abe(-388430787), x => x.date);
            }
        }
    }
}
