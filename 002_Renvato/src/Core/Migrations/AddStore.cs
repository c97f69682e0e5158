/*
 * Creates one table whose columns and primary key are built by delegates passed to CreateTable,
 * and drops that table on rollback. It supplies no target model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Renvato;
using Microsoft.FSharp.Core;

#nullable disable

namespace Core.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(RenvatoDbContext))]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    [Migration("20230129174447_AddStore")]
    [System.Serializable]
    public sealed partial class AddStore : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The null schema keeps the database default, and the final null means no table
            // comment.
            migrationBuilder.CreateTable(StringCache.abe(-388429923), DatabaseSchema.EntityConfigurationsV1.AddColumnMigrationBuilder.BuildAddColumn, null, DatabaseSchema.EntityConfigurationsV1.PrimaryKeyMigrationBuilder.ConfigurePrimaryKey, null);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(StringCache.abe(-388429923));
        }
    }
}
