/*
 * Removes one column from the table the Initial migration creates. On rollback it adds the column
 * back as a required string column. The target model records the account and result entities after
 * the change.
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
    [Migration("20221030202038_UpdateAccount")]
    [System.Serializable]
    public sealed class UpdateAccount : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The dropped column's data is lost, and Down cannot restore it.
            migrationBuilder.DropColumn(StringCache.abe(-388430427), StringCache.abe(-388430416));
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity(typeof(Account).FullName, DatabaseSchema.TableConfigurations.SmallTableConfiguration.ConfigureSmallTable);
            modelBuilder.Entity(typeof(Renvato.Result).FullName, DatabaseSchema.TableConfigurations.BaseTableConfiguration.ConfigureBaseTable);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Once re-added, the column holds the empty string in every existing row, not the
            // values it had before Up ran.
            migrationBuilder.AddColumn<string>(
                name: StringCache.abe(-388430427),
                table: StringCache.abe(-388430416),
                type: StringCache.abe(-388430448),
                nullable: false,
                defaultValue: string.Empty);
        }
    }
}
