/*
 * Adds a required string column with an empty-string default to the table the Result migration
 * creates, and drops it on rollback.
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
    [Migration("20221212043245_AddTestSource")]
    [System.Serializable]
    public sealed class AddTestSource : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows receive the empty string, since a non-nullable column needs a value in
            // every row.
            migrationBuilder.AddColumn<string>(
                name: StringCache.abe(-388430784),
                table: StringCache.abe(-388430507),
                type: StringCache.abe(-388430448),
                nullable: false,
                defaultValue: string.Empty);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column in Down loses whatever was written to it.
            migrationBuilder.DropColumn(StringCache.abe(-388430784), StringCache.abe(-388430507));
        }
    }
}
