/*
 * Adds one required string column, defaulting to the empty string, to the table the Result
 * migration creates, and drops it again on rollback. EF Core orders this step among the others by
 * the id in its Migration attribute.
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
    [Migration("20230114231902_AddCustomName")]
    [System.Serializable]
    public sealed class AddCustomName : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows already in the table get the empty-string default, because a non-nullable
            // column cannot be added to them without a value.
            migrationBuilder.AddColumn<string>(
                name: StringCache.abe(-388430730),
                table: StringCache.abe(-388430507),
                type: StringCache.abe(-388430448),
                nullable: false,
                defaultValue: string.Empty);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(StringCache.abe(-388430730), StringCache.abe(-388430507));
        }
    }
}
