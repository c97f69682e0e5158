/*
 * Creates the first table, the one that UpdateAccount and UpdateJwt later alter, and drops it on
 * rollback. Its target model holds only the account entity, since no other table exists at this
 * point.
 */
using System;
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
    [Migration("20220129043358_Initial")]
    [System.Serializable]
    public sealed partial class Initial : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Columns and the primary key come from delegates, and the nulls leave the schema and
            // table comment unset.
            migrationBuilder.CreateTable(StringCache.abe(-388430416), DatabaseSchema.InitialMigration.ColumnMigrations.BuildColumns, null, DatabaseSchema.InitialMigration.PrimaryKeyMigrations.AddPrimaryKey, null);
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity(typeof(Account).FullName, DatabaseSchema.InitialMigration.EntityConfiguration.Configure);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back drops the whole table along with every stored row.
            migrationBuilder.DropTable(StringCache.abe(-388430416));
        }
    }
}
