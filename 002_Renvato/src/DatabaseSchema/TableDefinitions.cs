/*
 * Sets up Entity Framework Core mappings for two tables and helpers for a migration that creates
 * an eight-column table with a primary key. The entity callbacks declare required properties with
 * store types on an EntityTypeBuilder, then set the key and the table name. Every name and type
 * string comes from a StringCache.abe lookup by integer key, so the text is fetched each time a
 * callback runs. ConfigureExtendedTable and ConfigureBaseTable make identical calls.
 * ConfigureSmallTable matches ConfigureStringKeyTable minus its third property. BuildAddColumns
 * returns exactly the tuple type that ConfigurePrimaryKey's CreateTableBuilder is typed over.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using System;

namespace DatabaseSchema
{
    /// <summary>
    /// Groups stateless nested static classes, each holding one callback that is handed a builder
    /// and mutates it; nothing is returned except by BuildAddColumns.
    /// </summary>
    internal static class TableDefinitions
    {
        /// <summary>
        /// Maps the table keyed by -388430507 with a generated Guid key and seven more required
        /// columns.
        /// </summary>
        [System.Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ExtendedTableConfiguration
        {
            /// <summary>
            /// Each Property call creates the property if absent and returns its builder, so
            /// calling this twice on one builder reconfigures the same properties rather than
            /// adding copies.
            /// </summary>
            internal static void
              ConfigureExtendedTable(EntityTypeBuilder a)
              {
                // ValueGeneratedOnAdd lets EF Core supply the Guid on insert when none is set; the
                // store-type key -388430448 here is the one reused for every Guid, string and
                // DateTime column in this class.
                RelationalPropertyBuilderExtensions.HasColumnType<Guid>(a.Property<Guid>(StringCache.abe(-388430381)).IsRequired().ValueGeneratedOnAdd(), StringCache.abe(-388430448));
                RelationalPropertyBuilderExtensions.HasColumnType<string>(a.Property<string>(StringCache.abe(-388430360)).IsRequired(), StringCache.abe(-388430448));
                RelationalPropertyBuilderExtensions.HasColumnType<DateTime>(a.Property<DateTime>(StringCache.abe(-388430341)).IsRequired(), StringCache.abe(-388430448));
                // Bool and int properties take the other store-type key, -388430588, not the one
                // shared by the string, Guid and DateTime columns.
                RelationalPropertyBuilderExtensions.HasColumnType<bool>(a.Property<bool>(StringCache.abe(-388430346)).IsRequired(), StringCache.abe(-388430588));
                RelationalPropertyBuilderExtensions.HasColumnType<string>(a.Property<string>(StringCache.abe(-388430570)).IsRequired(), StringCache.abe(-388430448));
                RelationalPropertyBuilderExtensions.HasColumnType<int>(a.Property<int>(StringCache.abe(-388430555)).IsRequired(), StringCache.abe(-388430588));
                RelationalPropertyBuilderExtensions.HasColumnType<string>(a.Property<string>(StringCache.abe(-388430516)).IsRequired(), StringCache.abe(-388430448));
                RelationalPropertyBuilderExtensions.HasColumnType<string>(a.Property<string>(StringCache.abe(-388430504)).IsRequired(), StringCache.abe(-388430448));
                // The key names the same property as the generated Guid above; adding names to
                // this array would make the key composite.
                a.HasKey(new string[]{StringCache.abe(-388430381)});
                // The table key -388430507 is also used by ConfigureBaseTable, so both callbacks
                // target the same table name.
                RelationalEntityTypeBuilderExtensions.ToTable(a, StringCache.abe(-388430507));
              }
        }

        /// <summary>
        /// Maps a three-column table whose primary key is a string property.
        /// </summary>
        [System.Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class StringKeyTableConfiguration
        {
            internal static void
              ConfigureStringKeyTable(EntityTypeBuilder a)
              {
                // This property, keyed -388430460, becomes the primary key below, so IsRequired
                // here matches a non-null key column.
                RelationalPropertyBuilderExtensions.HasColumnType<string>(a.Property<string>(StringCache.abe(-388430460)).IsRequired(), StringCache.abe(-388430448));
                RelationalPropertyBuilderExtensions.HasColumnType<string>(a.Property<string>(StringCache.abe(-388430417)).IsRequired(), StringCache.abe(-388430448));
                RelationalPropertyBuilderExtensions.HasColumnType<string>(a.Property<string>(StringCache.abe(-388430427)).IsRequired(), StringCache.abe(-388430448));
                // Uses the same property key as the first Property call; changing one without the
                // other would key the entity on a different property.
                a.HasKey(new string[]{StringCache.abe(-388430460)});
                // Shares table key -388430416 with ConfigureSmallTable, which configures only the
                // first two of these three properties.
                RelationalEntityTypeBuilderExtensions.ToTable(a, StringCache.abe(-388430416));
              }
        }

        /// <summary>
        /// Builds the column set passed to a create-table migration operation.
        /// </summary>
        [System.Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class AddColumnsOperations
        {
            /// <summary>
            /// Returns one AddColumnOperation builder per column; the generic tuple fixes the count
            /// at eight.
            /// </summary>
            internal static OperationBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>
              BuildAddColumns(ColumnsBuilder a)
              {
                // Column<T>'s first positional parameter is the store type, so each call passes
                // only a type key and leaves the column name unset.
                OperationBuilder<AddColumnOperation> item = a.Column<Guid>(StringCache.abe(-388430448));
                OperationBuilder<AddColumnOperation> item2 = a.Column<DateTime>(StringCache.abe(-388430448));
                OperationBuilder<AddColumnOperation> item3 = a.Column<string>(StringCache.abe(-388430448));
                // As in the entity mappings, bool and int columns use key -388430588 and all
                // others -388430448.
                OperationBuilder<AddColumnOperation> item4 = a.Column<bool>(StringCache.abe(-388430588));
                OperationBuilder<AddColumnOperation> item5 = a.Column<string>(StringCache.abe(-388430448));
                OperationBuilder<AddColumnOperation> item6 = a.Column<int>(StringCache.abe(-388430588));
                OperationBuilder<AddColumnOperation> item7 = a.Column<string>(StringCache.abe(-388430448));
                // Tuple slots follow constructor order, not creation order: string, DateTime,
                // Guid, bool, string, int, string, then an eighth string built inline; a selector
                // reading a slot gets whichever builder sits there, so reordering changes its
                // column.
                return new OperationBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(item3, item2, item, item4, item5, item6, item7, a.Column<string>(StringCache.abe(-388430448)));
              }
        }

        /// <summary>
        /// Adds the primary key to a table built from BuildAddColumns' tuple.
        /// </summary>
        [System.Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class PrimaryKeyConfiguration
        {
            /// <summary>
            /// The builder's type argument must be the exact tuple from BuildAddColumns, or this
            /// callback cannot be passed to that CreateTableBuilder.
            /// </summary>
            internal static void
              ConfigurePrimaryKey(CreateTableBuilder<OperationBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> a)
              {
                // The key name is looked up by key -388430490. The column selector is rebuilt on
                // every call: FSharpExpr.Deserialize40 reads the byte array against the listed
                // type table, FSharpExpr.Cast types it as a function from the tuple to object, and
                // LeafExpressionConverter turns that into the LINQ expression PrimaryKey inspects
                // to pick key columns.
                a.PrimaryKey(StringCache.abe(-388430490), LeafExpressionConverter.QuotationToLambdaExpression<Func<OperationBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>, object>>(FSharpExpr.Cast<Func<OperationBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>, object>>(FSharpExpr.Deserialize40(typeof(TableDefinitions), new Type[]{typeof(OperationBuilder<>), typeof(AddColumnOperation), typeof(OperationBuilderTuple<,,,,,,,>), typeof(object), typeof(Func<,>), typeof(System.Tuple<,>), typeof(string), typeof(System.Tuple<,,,,>), typeof(int)}, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[]{1, 1, 52, 1, 0, 1, 1, 50, 1, 1, 48, 1, 1, 49, 1, 1, 51, 1, 1, 120, 1, 2, 105, 100, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 1, 56, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 53, 68, 58, 92, 97, 92, 65, 112, 112, 92, 65, 112, 112, 92, 99, 111, 114, 101, 92, 77, 105, 103, 114, 97, 116, 105, 111, 110, 115, 47, 50, 48, 50, 50, 48, 50, 50, 50, 48, 52, 50, 53, 51, 52, 95, 82, 101, 115, 117, 108, 116, 46, 102, 115, 0, 129, 252, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 1, 1, 2, 5, 1, 0, 0, 0, 1, 2, 6, 1, 2, 2, 1, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 0, 28, 1, 1, 2, 5, 1, 0, 0, 1, 0, 4, 2, 1, 7, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 10, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 11, 1, 0, 1, 1, 2, 11, 1, 0, 1, 1, 2, 11, 1, 0, 1, 1, 2, 11, 1, 0, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 10, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 11, 1, 0, 1, 1, 2, 11, 1, 0, 1, 1, 2, 11, 1, 0, 1, 1, 2, 11, 1, 0, 0, 0, 1, 0, 12, 13, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 65, 1, 1, 2, 11, 1, 0, 0, 0, 1, 0, 20, 50, 1, 1, 2, 11, 1, 0, 0, 0, 1, 0, 20, 65, 1, 1, 2, 11, 1, 0, 0, 0, 1, 0, 20, 74, 1, 1, 2, 11, 1, 0, 0, 0, 0, 0, 0}))));
              }
        }
    }

    /// <summary>
    /// Holds a second set of entity callbacks that reuse the property and table keys of
    /// TableDefinitions.
    /// </summary>
    internal static class TableConfigurations
    {
        /// <summary>
        /// Maps the table keyed by -388430416 with two required string columns.
        /// </summary>
        [System.Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class SmallTableConfiguration
        {
            internal static void
              ConfigureSmallTable(EntityTypeBuilder a)
              {
                // Key -388430460 is also the primary key, as in ConfigureStringKeyTable.
                RelationalPropertyBuilderExtensions.HasColumnType<string>(a.Property<string>(StringCache.abe(-388430460)).IsRequired(), StringCache.abe(-388430448));
                RelationalPropertyBuilderExtensions.HasColumnType<string>(a.Property<string>(StringCache.abe(-388430417)).IsRequired(), StringCache.abe(-388430448));
                // The key array must name a property configured above so the key stays a required
                // string.
                a.HasKey(new string[]{StringCache.abe(-388430460)});
                // Same table key as ConfigureStringKeyTable, which also maps a third property
                // keyed -388430427 that this callback leaves unconfigured.
                RelationalEntityTypeBuilderExtensions.ToTable(a, StringCache.abe(-388430416));
              }
        }

        /// <summary>
        /// Maps the table keyed by -388430507 with the same eight properties and key as
        /// ConfigureExtendedTable.
        /// </summary>
        [System.Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class BaseTableConfiguration
        {
            /// <summary>
            /// A change here that must also hold for ConfigureExtendedTable has to be made in both
            /// places, since neither calls the other.
            /// </summary>
            internal static void
              ConfigureBaseTable(EntityTypeBuilder a)
              {
                // The Guid property is generated on add and becomes the key at the HasKey call
                // below.
                RelationalPropertyBuilderExtensions.HasColumnType<Guid>(a.Property<Guid>(StringCache.abe(-388430381)).IsRequired().ValueGeneratedOnAdd(), StringCache.abe(-388430448));
                RelationalPropertyBuilderExtensions.HasColumnType<string>(a.Property<string>(StringCache.abe(-388430360)).IsRequired(), StringCache.abe(-388430448));
                RelationalPropertyBuilderExtensions.HasColumnType<DateTime>(a.Property<DateTime>(StringCache.abe(-388430341)).IsRequired(), StringCache.abe(-388430448));
                // Bool uses store-type key -388430588, as does the int property two lines down.
                RelationalPropertyBuilderExtensions.HasColumnType<bool>(a.Property<bool>(StringCache.abe(-388430346)).IsRequired(), StringCache.abe(-388430588));
                RelationalPropertyBuilderExtensions.HasColumnType<string>(a.Property<string>(StringCache.abe(-388430570)).IsRequired(), StringCache.abe(-388430448));
                RelationalPropertyBuilderExtensions.HasColumnType<int>(a.Property<int>(StringCache.abe(-388430555)).IsRequired(), StringCache.abe(-388430588));
                RelationalPropertyBuilderExtensions.HasColumnType<string>(a.Property<string>(StringCache.abe(-388430516)).IsRequired(), StringCache.abe(-388430448));
                RelationalPropertyBuilderExtensions.HasColumnType<string>(a.Property<string>(StringCache.abe(-388430504)).IsRequired(), StringCache.abe(-388430448));
                // Key on the generated Guid property, matching ConfigureExtendedTable.
                a.HasKey(new string[]{StringCache.abe(-388430381)});
                // Table key -388430507, the same name ConfigureExtendedTable maps to.
                RelationalEntityTypeBuilderExtensions.ToTable(a, StringCache.abe(-388430507));
              }
        }
    }
}
