/*
 * Rewrites a migration's queued operations so that table and column names follow the case
 * conventions of Oracle or PostgreSQL. Up edits migrationBuilder.Operations in place and acts only
 * on tables whose names start with "t_". It touches create-table, drop-primary-key, alter-column
 * and add-primary-key operations. Any other operation type, and any provider other than these two,
 * passes through unchanged. Oracle names become upper case and PostgreSQL names lower case, except
 * for a few column names that keep their casing.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;

namespace EaInfoportT3.Data
{
    /// <summary>
    /// A migration class that automatically applies provider-specific casing rules to identifiers.
    /// </summary>
    public class CalvoviaMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up([NotNull] MigrationBuilder migrationBuilder)
        {
            MySqlProvider.IsMySql(ActiveProvider);

            // Convert all identifiers to UPPERCASE for Oracle databases
            if (ActiveProvider == "Oracle.EntityFrameworkCore")
            {
                // Operations are changed in place, so only those already in the list when this
                // runs are rewritten, and any added afterwards keep their original casing.
                foreach (MigrationOperation operation in migrationBuilder.Operations)
                {
                    if (operation is CreateTableOperation createTable)
                    {
                        // The prefix test is case-sensitive, and tables such as AspNetGroups do
                        // not match it and are left as written; continue moves straight on to the
                        // next operation.
                        if (!createTable.Name.StartsWith("t_"))
                        {
                            continue;
                        }

                        // For example, "t_Order" becomes "T_ORDER".
                        createTable.Name = createTable.Name.ToUpper();

                        foreach (var box in createTable.Columns)
                        {
                            // In the Oracle branch the columns "Constraint", "Default" and
                            // "Resource" keep their casing, so the columns Id, Default and
                            // CustomerId become ID, Default and CUSTOMERID.
                            if (box.Name == "Constraint" ||
                                box.Name == "Default" ||
                                box.Name == "Resource")
                            {
                                continue;
                            }
                            box.Name = box.Name.ToUpper();
                        }

                        // The primary key's column list gets the same rule so that it still names
                        // the renamed columns; otherwise the key would refer to "Id" while the
                        // column is now "ID".
                        for (var i = 0; i < createTable.PrimaryKey.Columns.Length; i++)
                        {
                            if (createTable.PrimaryKey.Columns[i] == "Constraint" ||
                                createTable.PrimaryKey.Columns[i] == "Default" ||
                                createTable.PrimaryKey.Columns[i] == "Resource")
                            {
                                continue;
                            }
                            createTable.PrimaryKey.Columns[i] = createTable.PrimaryKey.Columns[i].ToUpper();
                        }

                        // The local columns of each foreign key are renamed, and so are the principal
                        // table and its columns when that table's name starts with "t_".
                        foreach (var fk in createTable.ForeignKeys)
                        {
                            if (fk.PrincipalTable.StartsWith("t_"))
                            {
                                fk.PrincipalTable = fk.PrincipalTable.ToUpper();
                                for (var k = 0; k < fk.PrincipalColumns.Length; k++)
                                {
                                    if (fk.PrincipalColumns[k] == "Constraint" ||
                                        fk.PrincipalColumns[k] == "Default" ||
                                        fk.PrincipalColumns[k] == "Resource")
                                    {
                                        continue;
                                    }
                                    fk.PrincipalColumns[k] = fk.PrincipalColumns[k].ToUpper();
                                }
                            }
                            // Dependent columns are converted whatever the principal table is
                            // called, because they belong to the table being created, whose
                            // columns were converted above.
                            for (var j = 0; j < fk.Columns.Length; j++)
                            {
                                if (fk.Columns[j] == "Constraint" ||
                                    fk.Columns[j] == "Default" ||
                                    fk.Columns[j] == "Resource")
                                {
                                    continue;
                                }
                                fk.Columns[j] = fk.Columns[j].ToUpper();
                            }
                        }
                    }

                    // Only the table name is converted, and the key's constraint name is left as
                    // it is.
                    if (operation is DropPrimaryKeyOperation dropPrimaryKey)
                    {
                        if (!dropPrimaryKey.Table.StartsWith("t_"))
                        {
                            continue;
                        }
                        dropPrimaryKey.Table = dropPrimaryKey.Table.ToUpper();
                    }

                    // As in the other cases, the column name here is uppercased unless it is one
                    // of the reserved names.
                    if (operation is AlterColumnOperation alterColumn)
                    {
                        if (!alterColumn.Table.StartsWith("t_"))
                        {
                            continue;
                        }
                        // For example, a change to column CustomerId on "t_Order" becomes a change
                        // to CUSTOMERID on "T_ORDER", while a column named "Default" keeps its
                        // name.
                        alterColumn.Table = alterColumn.Table.ToUpper();
                        if (alterColumn.Name != "Constraint" &&
                            alterColumn.Name != "Default" &&
                            alterColumn.Name != "Resource")
                        {
                            alterColumn.Name = alterColumn.Name.ToUpper();
                        }
                    }

                    if (operation is AddPrimaryKeyOperation addPrimaryKey)
                    {
                        if (!addPrimaryKey.Table.StartsWith("t_"))
                        {
                            continue;
                        }
                        addPrimaryKey.Table = addPrimaryKey.Table.ToUpper();
                        // The columns of an added key use the same exclusions, so the key matches
                        // the column names produced when the table was created.
                        for (var i = 0; i < addPrimaryKey.Columns.Length; i++)
                        {
                            if (addPrimaryKey.Columns[i] == "Constraint" ||
                                addPrimaryKey.Columns[i] == "Default" ||
                                addPrimaryKey.Columns[i] == "Resource")
                            {
                                continue;
                            }
                            addPrimaryKey.Columns[i] = addPrimaryKey.Columns[i].ToUpper();
                        }
                    }
                }

                // The Oracle branch returns here, so the PostgreSQL checks below never run for it.
                return;
            }

            // Convert all identifiers to lowercase for PostgreSQL databases
            if (ActiveProvider == "Npgsql.EntityFrameworkCore.PostgreSQL")
            {
                // This branch mirrors the Oracle one but lowercases, and it exempts only
                // "Constraint" and "Default": a table "t_Order" with columns Id, Default and
                // Resource becomes "t_order" with id, Default and resource.
                foreach (MigrationOperation operation in migrationBuilder.Operations)
                {
                    if (operation is CreateTableOperation createTable)
                    {
                        if (!createTable.Name.StartsWith("t_"))
                        {
                            continue;
                        }

                        // The "t_" prefix is already lower case, so the converted name still
                        // starts with it.
                        createTable.Name = createTable.Name.ToLower();

                        foreach (var box in createTable.Columns)
                        {
                            if (box.Name == "Constraint" ||
                                box.Name == "Default")
                            {
                                continue;
                            }
                            box.Name = box.Name.ToLower();
                        }

                        // Key columns are lowercased with the same exclusions so that they keep
                        // matching the converted column names.
                        for (var i = 0; i < createTable.PrimaryKey.Columns.Length; i++)
                        {
                            if (createTable.PrimaryKey.Columns[i] == "Constraint" ||
                                createTable.PrimaryKey.Columns[i] == "Default")
                            {
                                continue;
                            }
                            createTable.PrimaryKey.Columns[i] = createTable.PrimaryKey.Columns[i].ToLower();
                        }

                        foreach (var fk in createTable.ForeignKeys)
                        {
                            // The principal table and its columns are converted only when that
                            // table carries the "t_" prefix, so references to other tables keep
                            // their names.
                            if (fk.PrincipalTable.StartsWith("t_"))
                            {
                                fk.PrincipalTable = fk.PrincipalTable.ToLower();
                                for (var k = 0; k < fk.PrincipalColumns.Length; k++)
                                {
                                    if (fk.PrincipalColumns[k] == "Constraint" ||
                                        fk.PrincipalColumns[k] == "Default")
                                    {
                                        continue;
                                    }
                                    fk.PrincipalColumns[k] = fk.PrincipalColumns[k].ToLower();
                                }
                            }
                            // As in the Oracle branch, the dependent columns follow this table's
                            // own conversion whatever the principal table is called.
                            for (var j = 0; j < fk.Columns.Length; j++)
                            {
                                if (fk.Columns[j] == "Constraint" ||
                                    fk.Columns[j] == "Default")
                                {
                                    continue;
                                }
                                fk.Columns[j] = fk.Columns[j].ToLower();
                            }
                        }
                    }

                    if (operation is DropPrimaryKeyOperation dropPrimaryKey)
                    {
                        if (!dropPrimaryKey.Table.StartsWith("t_"))
                        {
                            continue;
                        }
                        // As with Oracle, only the table name changes when a primary key is
                        // dropped.
                        dropPrimaryKey.Table = dropPrimaryKey.Table.ToLower();
                    }

                    // As in the Oracle branch, the column name is lowercased unless it is one of the
                    // reserved names.
                    if (operation is AlterColumnOperation alterColumn)
                    {
                        if (!alterColumn.Table.StartsWith("t_"))
                        {
                            continue;
                        }
                        // Column names keep the same two exemptions here, so "Resource" is
                        // lowercased in PostgreSQL but would be left as is under Oracle.
                        alterColumn.Table = alterColumn.Table.ToLower();
                        if (alterColumn.Name != "Constraint" &&
                            alterColumn.Name != "Default")
                        {
                            alterColumn.Name = alterColumn.Name.ToLower();
                        }
                    }

                    if (operation is AddPrimaryKeyOperation addPrimaryKey)
                    {
                        if (!addPrimaryKey.Table.StartsWith("t_"))
                        {
                            continue;
                        }
                        addPrimaryKey.Table = addPrimaryKey.Table.ToLower();
                        // The key columns get the same exemptions as the table's columns, so "Id"
                        // on "t_Order" becomes id on "t_order".
                        for (var i = 0; i < addPrimaryKey.Columns.Length; i++)
                        {
                            if (addPrimaryKey.Columns[i] == "Constraint" ||
                                addPrimaryKey.Columns[i] == "Default")
                            {
                                continue;
                            }
                            addPrimaryKey.Columns[i] = addPrimaryKey.Columns[i].ToLower();
                        }
                    }
                }
            }
        }
    }
}
