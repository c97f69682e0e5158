/*
 * Creates the table that AddCustomName, AddGroupResults and AddTestSource later add columns to,
 * and drops it on rollback. The target model records both the account and result entities after
 * this step.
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
    [Migration("20220222042534_Result")]
    [System.Serializable]
    public sealed partial class Result : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Column and primary key setup are delegated, and the schema and comment are left
            // null.
            migrationBuilder.CreateTable(StringCache.abe(-388430507), DatabaseSchema.TableDefinitions.AddColumnsOperations.BuildAddColumns, null, DatabaseSchema.TableDefinitions.PrimaryKeyConfiguration.ConfigurePrimaryKey, null);
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity(typeof(Account).FullName, DatabaseSchema.TableDefinitions.StringKeyTableConfiguration.ConfigureStringKeyTable);
            // Renvato.Result is written in full because inside this class the bare name Result
            // refers to the migration class itself.
            modelBuilder.Entity(typeof(Renvato.Result).FullName, DatabaseSchema.TableDefinitions.ExtendedTableConfiguration.ConfigureExtendedTable);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(StringCache.abe(-388430507));
        }
    }
}
