/*
 * Replaces one column of the table the Result migration creates with two new required string
 * columns. Up drops the old column and adds both new ones. Down drops the first new column and
 * renames the second one back to the old name, so a rollback keeps the second column's data under
 * that name.
 */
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
    [Migration("20230110035220_AddGroupResults")]
    [System.Serializable]
    public sealed class AddGroupResults : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping discards the old column's data, and Down does not bring those values back.
            migrationBuilder.DropColumn(StringCache.abe(-388430516), StringCache.abe(-388430507));
            migrationBuilder.AddColumn<string>(
                name: StringCache.abe(-388430755),
                table: StringCache.abe(-388430507),
                type: StringCache.abe(-388430448),
                nullable: false,
                defaultValue: string.Empty);
            migrationBuilder.AddColumn<string>(
                name: StringCache.abe(-388430752),
                table: StringCache.abe(-388430507),
                type: StringCache.abe(-388430448),
                nullable: false,
                defaultValue: string.Empty);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(StringCache.abe(-388430755), StringCache.abe(-388430507));
            // The renamed column keeps the type, nullability and default it was added with in Up.
            migrationBuilder.RenameColumn(StringCache.abe(-388430752), StringCache.abe(-388430507), StringCache.abe(-388430516));
        }
    }
}
