/*
 * Creates one new table and drops it on rollback. Column and primary key setup come from delegates
 * passed to CreateTable. The target model records the account, result and sensor log entities as
 * they stand after this step.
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
    [Migration("20221203185929_AddSensorLog")]
    [System.Serializable]
    public sealed partial class AddSensorLog : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The two null arguments are the schema, which leaves the database default, and the
            // table comment.
            migrationBuilder.CreateTable(StringCache.abe(-388430803), DatabaseSchema.SchemaConfigurations.AddColumnsMigration.BuildAddColumnOperations, null, DatabaseSchema.SchemaConfigurations.CreateTableMigration.ConfigurePrimaryKey, null);
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Entity names are taken from each CLR type's full name, so moving or renaming a type
            // changes the name used here.
            modelBuilder.Entity(typeof(Account).FullName, DatabaseSchema.SchemaConfigurations.StringKeyTableConfiguration.ConfigureStringKeyTable);
            modelBuilder.Entity(typeof(Renvato.Result).FullName, DatabaseSchema.SchemaConfigurations.GuidKeyTableConfiguration.ConfigureGuidKeyTable);
            modelBuilder.Entity(typeof(SensorLog).FullName, DatabaseSchema.SchemaConfigurations.MetricsTableConfiguration.ConfigureMetricsTable);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(StringCache.abe(-388430803));
        }
    }
}
