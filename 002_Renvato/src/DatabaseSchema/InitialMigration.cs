/*
 * Defines the model mapping and the matching create-table pieces for one table of three required
 * string columns. Configure maps three properties with one shared column type and makes the first
 * of them the key. BuildColumns makes three non-nullable columns of that same type for a
 * CreateTable call, and AddPrimaryKey then puts a named key constraint on the table those columns
 * build. Both sides read the column type from the same StringCache key, so the model and the
 * migration agree on it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.FSharp.Core;
using static Renvato.State;
using System;

namespace DatabaseSchema
{
    static class InitialMigration
    {
        /// <summary>
        /// Holds the model side: it runs against an entity type builder, not a migration, and so
        /// shapes what EF expects the table to look like.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class EntityConfiguration
        {
            internal static void Configure(global::Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder builder)
            {
                // Each property is marked required and given the same column type.
                // IsRequired(true) here pairs with nullable false in BuildColumns, and the two
                // must agree or EF sees a model difference when the next migration is made.
                global::Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType(builder.Property<string>(global::StringCache.abe(-388430460)).IsRequired(true), global::StringCache.abe(-388430448));
                global::Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType(builder.Property<string>(global::StringCache.abe(-388430417)).IsRequired(true), global::StringCache.abe(-388430448));
                global::Microsoft.EntityFrameworkCore.RelationalPropertyBuilderExtensions.HasColumnType(builder.Property<string>(global::StringCache.abe(-388430427)).IsRequired(true), global::StringCache.abe(-388430448));
                // The key reuses the key string of the first property, so renaming that property
                // means changing both calls.
                builder.HasKey(new[] { global::StringCache.abe(-388430460) });
                // The table name comes from its own key and has to match the name the migration
                // gives to CreateTable.
                global::Microsoft.EntityFrameworkCore.RelationalEntityTypeBuilderExtensions.ToTable(builder, global::StringCache.abe(-388430416));
            }
        }

        /// <summary>
        /// Holds the migration side, which supplies the columns lambda for CreateTable.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ColumnMigrations
        {
            /// <summary>
            /// Returns a BuilderTuple rather than an anonymous type. Each column's name argument is
            /// left null, so EF names each column after the tuple property that holds it.
            /// </summary>
            internal static global::BuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder columns)
            {
                // The arguments follow ColumnsBuilder.Column order: the column type first, then
                // unicode, maxLength, rowVersion false, name null and nullable false, with the
                // rest left at their defaults.
                var first = columns.Column<string>(global::StringCache.abe(-388430448), default(bool?), default(int?), false, default(string), false, default(object), default(string), default(string), default(bool?), default(string), default(string), default(int?), default(int?), default(bool?));
                var second = columns.Column<string>(global::StringCache.abe(-388430448), default(bool?), default(int?), false, default(string), false, default(object), default(string), default(string), default(bool?), default(string), default(string), default(int?), default(int?), default(bool?));
                // The tuple is filled with first, then a column built inline here, then second.
                // ColumnsBuilder adds each column to the table as it is created, so the table
                // order is first, second, inline, while the names follow tuple slots one, three,
                // two.
                return new global::BuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(first, columns.Column<string>(global::StringCache.abe(-388430448), default(bool?), default(int?), false, default(string), false, default(object), default(string), default(string), default(bool?), default(string), default(string), default(int?), default(int?), default(bool?)), second);
            }
        }

        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class PrimaryKeyMigrations
        {
            /// <summary>
            /// Adds the primary key constraint to the table built from BuildColumns; the constraint
            /// name comes from its own StringCache key.
            /// </summary>
            internal static void AddPrimaryKey(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::BuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The key column selector is an F# quotation stored as serialized bytes. It is
                // rebuilt at run time against the listed types and then turned into a LINQ
                // expression over BuilderTuple. EF reads the member access in that expression to
                // find the key columns, so changing BuilderTuple's shape also needs a matching
                // serialized quotation.
                table.PrimaryKey(global::StringCache.abe(-388430398), Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression(global::Microsoft.FSharp.Quotations.FSharpExpr.Cast<global::System.Func<global::BuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>, object>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(global::DatabaseSchema.InitialMigration), new[] { typeof(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<>), typeof(global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation), typeof(global::BuilderTuple<,,>), typeof(object), typeof(global::System.Func<,>), typeof(global::System.Tuple<,>), typeof(string), typeof(global::System.Tuple<,,,,>), typeof(int) }, global::System.Array.Empty<global::System.Type>(), global::System.Array.Empty<global::Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[]{1, 1, 52, 1, 0, 1, 1, 50, 1, 1, 48, 1, 1, 49, 1, 1, 51, 1, 1, 120, 1, 5, 101, 109, 97, 105, 108, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 1, 56, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 54, 68, 58, 92, 97, 92, 65, 112, 112, 92, 65, 112, 112, 92, 99, 111, 114, 101, 92, 77, 105, 103, 114, 97, 116, 105, 111, 110, 115, 47, 50, 48, 50, 50, 48, 49, 50, 57, 48, 52, 51, 51, 53, 56, 95, 73, 110, 105, 116, 105, 97, 108, 46, 102, 115, 0, 129, 72, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 1, 1, 2, 5, 1, 0, 0, 0, 1, 2, 6, 1, 2, 2, 1, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 0, 28, 1, 1, 2, 5, 1, 0, 0, 1, 0, 4, 2, 1, 7, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 10, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 11, 1, 0, 1, 1, 2, 11, 1, 0, 1, 1, 2, 11, 1, 0, 1, 1, 2, 11, 1, 0, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 10, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 11, 1, 0, 1, 1, 2, 11, 1, 0, 1, 1, 2, 11, 1, 0, 1, 1, 2, 11, 1, 0, 0, 0, 1, 0, 12, 13, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 39, 1, 1, 2, 11, 1, 0, 0, 0, 1, 0, 20, 51, 1, 1, 2, 11, 1, 0, 0, 0, 1, 0, 20, 39, 1, 1, 2, 11, 1, 0, 0, 0, 1, 0, 20, 78, 1, 1, 2, 11, 1, 0, 0, 0, 0, 0, 0}))));
            }
        }
    }
}
