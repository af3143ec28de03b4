/*
 * Rolls the schema back when Entity Framework Core runs Down. It removes the repository and group
 * tables and columns, and restores the older ID-suffixed column, index and foreign-key names on
 * SectionUserRelation and package_access_group. It also rebuilds the AspNetUserRoles key on UserId
 * and RoleId, and rebuilds the keys of four t_ tables. Each call only queues an operation in
 * migrationBuilder.Operations, so the order of calls matters: constraints are dropped before the
 * columns and tables they cover, and keys are dropped before their columns are altered, then
 * re-added. When the provider is Oracle, queued operations on t_ tables are rewritten in place
 * with uppercase names before any SQL is generated from them.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Oracle.EntityFrameworkCore.Metadata;

namespace EaInfoportT3.Data.Migrations
{
    public partial class _7_2 : CalvoviaMigration
    {
        /// <summary>
        /// Entity Framework Core calls this when migrating to a point before this migration.
        /// Nothing runs against the database until the queued operations are turned into SQL after
        /// this method returns, which is what lets the Oracle block at the end still edit them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Only the letter case changes, which matters because identifiers are quoted on
            // providers such as PostgreSQL, where "IsDeleted" and "isDeleted" are different names.
            migrationBuilder.RenameColumn(
                name: "IsDeleted",
                table: "Sections",
                newName: "isDeleted");

            migrationBuilder.RenameColumn(
                name: "IsDeleted",
                table: "Publications",
                newName: "isDeleted");

            // Every foreign key on a column that is renamed, retyped or dropped further down is
            // removed first, because a column bound by a live constraint cannot be retyped or
            // dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_SectionUserRelation_RelationType_RelationTypeId",
                table: "SectionUserRelation");

            migrationBuilder.DropForeignKey(
                name: "FK_SectionUserRelation_Sections_SectionId",
                table: "SectionUserRelation");

            migrationBuilder.DropForeignKey(
                name: "FK_package_access_group_AspNetGroups_GroupId",
                table: "package_access_group");

            // These three go before the RepositoryId and RepoId columns are dropped below, so
            // those column drops are not blocked by a constraint.
            migrationBuilder.DropForeignKey(
                name: "FK_AspNetUsers_Repositories_RepositoryId",
                table: "AspNetUsers");

            migrationBuilder.DropForeignKey(
                name: "FK_AspNetUserRoles_Repositories_RepoId",
                table: "AspNetUserRoles");

            migrationBuilder.DropForeignKey(
                name: "FK_Sections_Repositories_RepositoryId",
                table: "Sections");

            migrationBuilder.DropForeignKey(
                name: "FK_SectionUserRelation_AspNetGroups_GroupId",
                table: "SectionUserRelation");

            // After this rename the column is GroupID, so the AlterColumn and AddForeignKey calls
            // further down must use that spelling because they run later.
            migrationBuilder.RenameColumn(
                name: "GroupId",
                table: "package_access_group",
                newName: "GroupID");

            migrationBuilder.RenameColumn(
                name: "GroupId",
                table: "SectionUserRelation",
                newName: "GroupID");

            migrationBuilder.RenameColumn(
                name: "SectionId",
                table: "SectionUserRelation",
                newName: "SectionID");

            migrationBuilder.RenameColumn(
                name: "RelationTypeId",
                table: "SectionUserRelation",
                newName: "RelationTypeID");

            // Index names follow the same Id to ID change so they match the IX_Table_Column names
            // EF Core derives for the renamed columns.
            migrationBuilder.RenameIndex(
                name: "IX_SectionUserRelation_SectionId",
                table: "SectionUserRelation",
                newName: "IX_SectionUserRelation_SectionID");

            migrationBuilder.RenameIndex(
                name: "IX_SectionUserRelation_RelationTypeId",
                table: "SectionUserRelation",
                newName: "IX_SectionUserRelation_RelationTypeID");

            migrationBuilder.RenameIndex(
                name: "IX_SectionUserRelation_GroupId",
                table: "SectionUserRelation",
                newName: "IX_SectionUserRelation_GroupID");

            migrationBuilder.RenameIndex(
                name: "IX_package_access_group_GroupId",
                table: "package_access_group",
                newName: "IX_package_access_group_GroupID");

            // The two foreign keys naming AspNetGroups were removed above, and the two AspNetGroup
            // link tables are dropped before AspNetGroups itself, so those constraints do not
            // block this drop.
            migrationBuilder.DropTable(
                name: "AspNetGroupRoles");

            migrationBuilder.DropTable(
                name: "AspNetGroupUsers");

            migrationBuilder.DropTable(
                name: "AspNetGroups");

            // The three foreign keys naming Repositories were dropped above; the RepositoryId
            // columns in other tables are removed further down.
            migrationBuilder.DropTable(
                name: "Repositories");

            // Indexes on RepositoryId and RepoId are dropped before the columns they cover.
            migrationBuilder.DropIndex(
                name: "IX_AspNetUsers_RepositoryId",
                table: "AspNetUsers");

            migrationBuilder.DropIndex(
                name: "IX_Sections_RepositoryId",
                table: "Sections");

            // The AspNetUserRoles key is dropped before RepoId is removed and is re-created
            // further down on UserId and RoleId only.
            migrationBuilder.DropPrimaryKey(
                name: "PK_AspNetUserRoles",
                table: "AspNetUserRoles");

            migrationBuilder.DropIndex(
                name: "IX_AspNetUserRoles_RepoId",
                table: "AspNetUserRoles");

            // These four tables lose RepositoryId with no foreign key or index dropped on them
            // first in this method.
            migrationBuilder.DropColumn(
                name: "RepositoryId",
                table: "package_access");

            migrationBuilder.DropColumn(
                name: "RepositoryId",
                table: "detail_authorize_key");

            migrationBuilder.DropColumn(
                name: "RepositoryId",
                table: "package_access_user");

            migrationBuilder.DropColumn(
                name: "RepositoryId",
                table: "package_access_group");

            migrationBuilder.DropColumn(
                name: "RepositoryId",
                table: "Sections");

            migrationBuilder.DropColumn(
                name: "RepositoryId",
                table: "AspNetUsers");

            migrationBuilder.DropColumn(
                name: "RepoId",
                table: "AspNetUserRoles");

            // SectionID and RelationTypeID on SectionUserRelation become nullable ints again; the
            // names used are the spellings produced by the renames above.
            migrationBuilder.AlterColumn<int>(
                name: "SectionID",
                table: "SectionUserRelation",
                nullable: true,
                oldClrType: typeof(int));

            migrationBuilder.AlterColumn<int>(
                name: "RelationTypeID",
                table: "SectionUserRelation",
                nullable: true,
                oldClrType: typeof(int));

            // GroupID changes from a nullable string to a nullable int. How existing text values
            // are converted depends on the provider, and the foreign key to user_group.ID added
            // below needs int values that match.
            migrationBuilder.AlterColumn<int>(
                name: "GroupID",
                table: "package_access_group",
                nullable: true,
                oldClrType: typeof(string),
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "GroupID",
                table: "SectionUserRelation",
                nullable: true,
                oldClrType: typeof(string),
                oldNullable: true);

            // Leaving maxLength out while keeping the string type removes the 150 and 255 limits
            // on these AspNetUsers columns, falling back to the provider's default string type.
            migrationBuilder.AlterColumn<string>(
                name: "SurName",
                table: "AspNetUsers",
                nullable: true,
                oldClrType: typeof(string),
                oldMaxLength: 150,
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "FirstName",
                table: "AspNetUsers",
                nullable: true,
                oldClrType: typeof(string),
                oldMaxLength: 150,
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "Department",
                table: "AspNetUsers",
                nullable: true,
                oldClrType: typeof(string),
                oldMaxLength: 255,
                oldNullable: true);

            // Foreign keys are re-created under the ID spellings. With Restrict, deleting a
            // referenced user_group, RelationType or Sections row is refused while rows here still
            // point at it.
            migrationBuilder.AddForeignKey(
                name: "FK_SectionUserRelation_user_group_GroupID",
                table: "SectionUserRelation",
                column: "GroupID",
                principalTable: "user_group",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_package_access_group_user_group_GroupID",
                table: "package_access_group",
                column: "GroupID",
                principalTable: "user_group",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_SectionUserRelation_RelationType_RelationTypeID",
                table: "SectionUserRelation",
                column: "RelationTypeID",
                principalTable: "RelationType",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_SectionUserRelation_Sections_SectionID",
                table: "SectionUserRelation",
                column: "SectionID",
                principalTable: "Sections",
                principalColumn: "ID",
                onDelete: ReferentialAction.Restrict);

            // Rebuilt after RepoId is gone, so a given user can hold a given role only once.
            migrationBuilder.AddPrimaryKey(
                name: "PK_AspNetUserRoles",
                table: "AspNetUserRoles",
                columns: new[] { "UserId", "RoleId" });

            // Both names start with t_, so on Oracle the loop below turns them into
            // T_CONNECTORCONSTRAINT and T_CONNECTORTAG.
            migrationBuilder.DropTable("t_connectorconstraint");
            migrationBuilder.DropTable("t_connectortag");

            // The keys of the four t_ tables are dropped before their key columns are altered and
            // added back afterwards, since the type, nullability or identity setting of a key
            // column cannot be changed while the constraint holds it on some providers.
            migrationBuilder.DropPrimaryKey(
            name: "PK_t_operationpres",
            table: "t_operationpres");

            migrationBuilder.DropPrimaryKey(
                name: "PK_t_operationposts",
                table: "t_operationposts");

            migrationBuilder.DropPrimaryKey(
                name: "PK_t_complexitytypes",
                table: "t_complexitytypes");

            migrationBuilder.DropPrimaryKey(
                name: "PK_t_attributeconstraints",
                table: "t_attributeconstraints");

            // PreCondition stays a string limited to 255 but becomes nullable.
            migrationBuilder.AlterColumn<string>(
               name: "PreCondition",
               table: "t_operationpres",
               maxLength: 255,
               nullable: true,
               oldClrType: typeof(string),
               oldMaxLength: 255);

            // Each provider reads only the annotation with its own prefix. So this one call makes
            // OperationId an identity column on SQL Server, MySQL and Oracle and a serial column
            // on PostgreSQL.
            migrationBuilder.AlterColumn<int>(
                name: "OperationId",
                table: "t_operationpres",
                nullable: false,
                oldClrType: typeof(int))
                .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn);

            migrationBuilder.AlterColumn<string>(
                name: "PostCondition",
                table: "t_operationposts",
                maxLength: 255,
                nullable: true,
                oldClrType: typeof(string),
                oldMaxLength: 255);

            migrationBuilder.AlterColumn<int>(
                name: "OperationId",
                table: "t_operationposts",
                nullable: false,
                oldClrType: typeof(int))
                .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn);

            // NumericWeight gets the same per-provider identity setting and is the column that the
            // key of t_complexitytypes is rebuilt on below.
            migrationBuilder.AlterColumn<int>(
                name: "NumericWeight",
                table: "t_complexitytypes",
                nullable: false,
                oldClrType: typeof(int))
                .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn)
                .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
                .Annotation("Oracle:ValueGenerationStrategy", OracleValueGenerationStrategy.IdentityColumn)
                .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn);

            migrationBuilder.AlterColumn<string>(
                name: "Complexity",
                table: "t_complexitytypes",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldMaxLength: 50);

            // Object_ID becomes required because it joins the composite primary key below, and key
            // columns cannot hold nulls; existing null rows make this statement fail.
            migrationBuilder.AlterColumn<int>(
                name: "Object_ID",
                table: "t_attributeconstraints",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            migrationBuilder.AddPrimaryKey(
                name: "PK_t_operationpres",
                table: "t_operationpres",
                column: "OperationId");

            migrationBuilder.AddPrimaryKey(
                name: "PK_t_operationposts",
                table: "t_operationposts",
                column: "OperationId");

            migrationBuilder.AddPrimaryKey(
                name: "PK_t_complexitytypes",
                table: "t_complexitytypes",
                column: "NumericWeight");

            // Pairing Object_ID with Constraint lets an object list each constraint only once.
            migrationBuilder.AddPrimaryKey(
                name: "PK_t_attributeconstraints",
                table: "t_attributeconstraints",
                columns: new string[] { "Object_ID", "Constraint" });
            
            // Oracle needs uppercaase tablenames and collunm names as default
            if (ActiveProvider == "Oracle.EntityFrameworkCore")
            {
                // Each queued operation on a table whose name begins with lowercase t_ gets its
                // table name uppercased, and most column names as well; operations on other
                // tables, such as AspNetUserRoles or Sections, are left untouched. Each continue
                // skips only the current operation, since an operation matches at most one of the
                // type checks below.
                foreach (MigrationOperation item in migrationBuilder.Operations)
                {
                    if (item is CreateTableOperation createTableItem)
                    {
                        // StartsWith here is case-sensitive, so a name already beginning with T_
                        // is skipped.
                        if (!createTableItem.Name.StartsWith("t_"))
                        {
                            continue;
                        }

                        createTableItem.Name = createTableItem.Name.ToUpper();
                        foreach (AddColumnOperation createTableItemColumn in createTableItem.Columns)
                        {
                            // Constraint, Default and Resource keep their spelling in column
                            // definitions and in key column lists throughout this loop; other
                            // names are uppercased.
                            if (createTableItemColumn.Name == "Constraint" || createTableItemColumn.Name == "Default" || createTableItemColumn.Name == "Resource")
                            {
                                continue;
                            }
                            createTableItemColumn.Name = createTableItemColumn.Name.ToUpper();
                        }
                        // Key column names are edited in place in the array so they stay in step
                        // with the uppercased column definitions; otherwise the key would name
                        // columns that no longer exist under that spelling.
                        for (int index = 0; index < createTableItem.PrimaryKey.Columns.Length; index++)
                        {
                            if (createTableItem.PrimaryKey.Columns[index] == "Constraint" || createTableItem.PrimaryKey.Columns[index] == "Default" || createTableItem.PrimaryKey.Columns[index] == "Resource")
                            {
                                continue;
                            }
                            createTableItem.PrimaryKey.Columns[index] = createTableItem.PrimaryKey.Columns[index].ToUpper();
                        }
                        // Only the foreign key's own columns are uppercased; its principal table
                        // and principal columns keep the names they were queued with.
                        foreach (AddForeignKeyOperation createTableItemForeignKey in createTableItem.ForeignKeys)
                        {
                            for (int index = 0; index < createTableItemForeignKey.Columns.Length; index++)
                            {
                                if (createTableItemForeignKey.Columns[index] == "Constraint" || createTableItemForeignKey.Columns[index] == "Default" || createTableItemForeignKey.Columns[index] == "Resource")
                                {
                                    continue;
                                }
                                createTableItemForeignKey.Columns[index] = createTableItemForeignKey.Columns[index].ToUpper();
                            }
                        }
                    }
                    // Example: the queued drop of t_connectortag becomes a drop of T_CONNECTORTAG.
                    if (item is DropTableOperation dropTableItem)
                    {
                        if (!dropTableItem.Name.StartsWith("t_"))
                        {
                            continue;
                        }
                        dropTableItem.Name = dropTableItem.Name.ToUpper();
                    }
                    // Only the table name changes; the constraint name, such as
                    // PK_t_operationpres, stays as queued.
                    if (item is DropPrimaryKeyOperation dropPrimaryKeyItem)
                    {
                        if (!dropPrimaryKeyItem.Table.StartsWith("t_"))
                        {
                            continue;
                        }

                        dropPrimaryKeyItem.Table = dropPrimaryKeyItem.Table.ToUpper();
                    }
                    // The column name is uppercased here with no exception list, so Object_ID on
                    // t_attributeconstraints becomes OBJECT_ID on T_ATTRIBUTECONSTRAINTS.
                    if (item is AlterColumnOperation alterColumnItem)
                    {
                        if (!alterColumnItem.Table.StartsWith("t_"))
                        {
                            continue;
                        }
                        alterColumnItem.Table = alterColumnItem.Table.ToUpper();
                        alterColumnItem.Name = alterColumnItem.Name.ToUpper();
                    }
                    // Worked case: the key on t_attributeconstraints over {Object_ID, Constraint}
                    // becomes a key on T_ATTRIBUTECONSTRAINTS over {OBJECT_ID, Constraint}, which
                    // matches the OBJECT_ID name produced by the alter-column rewrite.
                    if (item is AddPrimaryKeyOperation addPrimaryKeyItem)
                    {
                        if (!addPrimaryKeyItem.Table.StartsWith("t_"))
                        {
                            continue;
                        }

                        addPrimaryKeyItem.Table = addPrimaryKeyItem.Table.ToUpper();

                        for (int index = 0; index < addPrimaryKeyItem.Columns.Length; index++)
                        {
                            if (addPrimaryKeyItem.Columns[index] == "Constraint" || addPrimaryKeyItem.Columns[index] == "Default" || addPrimaryKeyItem.Columns[index] == "Resource")
                            {
                                continue;
                            }
                            addPrimaryKeyItem.Columns[index] = addPrimaryKeyItem.Columns[index].ToUpper();
                        }
                    }
                }
            }
        }
    }
}
