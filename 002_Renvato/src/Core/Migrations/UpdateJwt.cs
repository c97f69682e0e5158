/*
 * Reshapes the table the Initial migration creates. Up drops one column and adds two required
 * string columns. Down drops the first added column and renames the second to the dropped column's
 * name. A round trip therefore keeps the second column's data under the old name, while the old
 * column's original values are gone. The target model records the account and result entities
 * afterward.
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
    [Migration("20221030223425_UpdateJwt")]
    [System.Serializable]
    public sealed class UpdateJwt : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(StringCache.abe(-388430417), StringCache.abe(-388430416));
            // Existing rows get the empty-string default in both new columns, because they are
            // non-nullable.
            migrationBuilder.AddColumn<string>(
                name: StringCache.abe(-388430474),
                table: StringCache.abe(-388430416),
                type: StringCache.abe(-388430448),
                nullable: false,
                defaultValue: string.Empty);
            migrationBuilder.AddColumn<string>(
                name: StringCache.abe(-388430708),
                table: StringCache.abe(-388430416),
                type: StringCache.abe(-388430448),
                nullable: false,
                defaultValue: string.Empty);
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Entity names come from each CLR type's full name.
            modelBuilder.Entity(typeof(Account).FullName, DatabaseSchema.EntityConfigurations.TextKeyEntityMapping.ConfigureTextKeyEntity);
            modelBuilder.Entity(typeof(Renvato.Result).FullName, DatabaseSchema.EntityConfigurations.GuidKeyEntityMapping.ConfigureGuidKeyEntity);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(StringCache.abe(-388430474), StringCache.abe(-388430416));
            // The renamed column keeps the type and nullability it had when Up added it.
            migrationBuilder.RenameColumn(StringCache.abe(-388430708), StringCache.abe(-388430416), StringCache.abe(-388430417));
        }
    }
}
