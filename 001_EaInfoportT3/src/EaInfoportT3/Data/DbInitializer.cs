/*
 * Prepares the application database at startup and, on first run, fills it with initial data. The
 * process exits in three cases: a MySQL server older than 5.7.7, a non-empty schema on a database
 * with no applied migrations, or inconsistent MySQL collations on an existing database. After
 * those checks it applies Entity Framework Core migrations, then runs data upgrades chosen by
 * comparing the applied and pending migration lists. If the database has no users yet, it seeds
 * repositories, identities, package access, icons, artifact types, sections and publications from
 * JSON files named with a configurable prefix, then rebuilds the dynamic detail configuration.
 * Helpers that read the static fields depend on Initialize having assigned them first.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using Calvovia.Models.Publication;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.Infoport;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

namespace EaInfoportT3.Data
{
    /// <summary>
    /// All state is kept in static fields. A second call to Initialize therefore replaces the
    /// context and managers that every helper below works with, including any helper still using
    /// them.
    /// </summary>
    public class DbInitializer
    {
        /// <summary>
        /// Context assigned by Initialize. Several helpers use it alongside their own context
        /// argument; when they are called from Initialize, both refer to the same object, so
        /// changes tracked through either are written by the same SaveChanges.
        /// </summary>
        private static InfoportDbContext _context;

        /// <summary>
        /// Identity manager used to create users, look them up by name and assign repository-scoped
        /// roles. Its async calls are blocked on with Wait or Result, because the whole initializer
        /// is synchronous.
        /// </summary>
        private static ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;
        /// <summary>
        /// Role manager used by the seed and by the 8.x upgrades to create roles. Its
        /// IdentityResult is read but never checked, so a failed creation, such as a duplicate
        /// name, does not stop startup.
        /// </summary>
        private static RoleManager<ApplicationRole> _roleManager;
        /// <summary>
        /// Group manager that creates groups per repository, finds them by name and repository id,
        /// and attaches users and roles to them.
        /// </summary>
        private static ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>
            _groupManager;
        /// <summary>
        /// Repository manager through which the seed creates repositories and later finds them by
        /// name.
        /// </summary>
        private static RepositoryManager<Repository, ApplicationUser, ApplicationGroup>
            _repositoryManager;

        /// <summary>
        /// Configuration kept for Migrate_72_JsonToDatabase, which reads connection strings and the
        /// Repository section after Initialize has stored this value.
        /// </summary>
        private static IConfiguration _configuration;

        /// <summary>
        /// Prefix of every seed file name, read from InfoportDatabaseData:DataJsonPrefix with the
        /// default "Init". For example, the prefix "Init" makes ParseInitUserManager read
        /// JsonFolder + "InitUserManager.json". The value "Demo" also turns on ParseInitRelation.
        /// </summary>
        private static string jsonName;

        /// <summary>
        /// The seed files ship beside the program, in Data/JSONs.
        /// </summary>
        private static string JsonFolder => Path.Combine(AppContext.BaseDirectory, "Data", "JSONs") + Path.DirectorySeparatorChar;

        /// <summary>
        /// Entry point. It checks the server and schema, migrates, runs version-specific data
        /// upgrades and, only when no user exists, seeds everything from JSON and rebuilds the
        /// dynamic detail pages. Each seed step is saved before the next one because later steps
        /// find earlier rows with database queries, which do not see entities that were added but
        /// not yet saved.
        /// </summary>
        public static void Initialize(InfoportDbContext context, RepositoryDbContextList repositoryContext,
        ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager,
        ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> groupManager,
            RoleManager<ApplicationRole> roleManager,
            RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager,
        IConfiguration configuration, ILogger logger)
        {
            // The in-memory provider supports neither migrations nor raw SQL, so the method
            // returns before anything else. The static fields then stay unassigned, and any helper
            // that reads them will find null.
            if (context.Database.ProviderName == "Microsoft.EntityFrameworkCore.InMemory")
            {
                return;
            }

            _context = context;

            _userManager = userManager;
            _roleManager = roleManager;
            _groupManager = groupManager;
            _repositoryManager = repositoryManager;

            _configuration = configuration;

            // GetValue falls back to "Init" when the key is absent, so a default install reads the
            // Init* files.
            jsonName = _configuration.GetSection("InfoportDatabaseData").GetValue("DataJsonPrefix", "Init");

            // Both lists are requested before Migrate runs. The conditions below use them to tell
            // a fresh database (nothing applied) from an upgrade, and to decide which one-time
            // data upgrades this start must perform.
            var appliedMigrations = context.Database.GetAppliedMigrations();
            var pendingMigrations = context.Database.GetPendingMigrations();

            // Runs before anything touches the schema, so an outdated MySQL server ends the
            // process before any migration is attempted.
            EnsureMinimalDatabaseVersion(_context, configuration, logger);

            // A database with no applied migrations is treated as a new install. Its target schema
            // must contain no tables, otherwise EnsureEmptySchema logs and exits.
            if (!appliedMigrations.Any())
            {
                EnsureEmptySchema(_context, logger);
            }

            // Only databases that already have migrations are checked for collation consistency,
            // since a new install has no columns to compare yet.
            if (appliedMigrations.Any())
            {
                CheckInconsistencyCollation(_context, logger);
            }

            // Applies every pending migration. The data upgrades below rely on the columns and
            // tables those migrations create.
            context.Database.Migrate();

            // Called after Migrate and before Migrate_73_PackageDefaults, which reads
            // repositoryContext.DbContextList.
            repositoryContext.Refresh();

            // This test uses the pending list. It therefore fires whenever this start applies the
            // 7_2 migration, including a first install where every migration is pending.
            if (pendingMigrations.Contains("20190618125055_7_2"))
            {
                Migrate_72_JsonToDatabase(_context);
            }

            // Also keyed on the pending list. On a new install it runs as well, but it only does
            // work when repositoryContext already holds repository contexts.
            if (pendingMigrations.Contains("20191128085636_7_3"))
            {
                Migrate_73_PackageDefaults(_context, repositoryContext);
            }

            // The remaining upgrades need at least one applied migration and require that the
            // named migration had not yet been applied. A new install skips all of them, because
            // the seed below builds current data directly.
            if (appliedMigrations.Any() && !appliedMigrations.Contains("20200416153700_7_4"))
            {
                Migrate_74_SearchDefault(_context);
            }

            if (appliedMigrations.Any() && !appliedMigrations.Contains("20200618153412_7_5"))
            {
                Migrate_75_DynamicDetailForEdit(_context);
            }

            if (appliedMigrations.Any() && !appliedMigrations.Contains("20200831093534_7_6"))
            {
                Migrate_76_DynamicDetailSearchResult(_context);
            }

            // These two checks run on every start of a database that has users, whatever the
            // migration history. They re-add the Package search-result item and the Delete
            // relation type with ID 10 when either is absent.
            if (_context.Users.Any())
            {
                // SingleOrDefault throws if two matching rows exist, so this check also assumes
                // the Package search-result item is unique.
                if (_context.DetailItems
                    .Where(di => di.DetailKind == DetailKind._SearchResult && di.Name == "Package")
                    .SingleOrDefault() == null)
                {
                    Migrate_76_DynamicDetailSearchResult(context);
                }

                // Looks for a relation type with both Type "Delete" and ID 10.
                // Migrate_76_RelationTypeForDelete does not set an ID, so the key of the row it
                // adds comes from the database.
                if (_context.PublicationRelationType
                    .Where(di => di.Type == "Delete" && di.ID == 10)
                    .SingleOrDefault() == null)
                {
                    Migrate_76_RelationTypeForDelete(context);
                }
            }

            if (appliedMigrations.Any() && !appliedMigrations.Contains("20220906063151_8_2"))
            {
                Migrate_82_NewRoleEditorGlossary(_context);
            }

            if (appliedMigrations.Any() && !appliedMigrations.Contains("20230201114623_8_4"))
            {
                Migrate_84_NewRoleViews(_context);
            }
            if (appliedMigrations.Any() && !appliedMigrations.Contains("20230411104805_8_5"))
            {
                Migrate_8_5_SearchItemStatus(_context);
            }

            if (appliedMigrations.Any() && !appliedMigrations.Contains("20230914094145_8_6"))
            {
                Migrate_8_6_AddUserIdToAuthorizeKeys(_context);
            }

            if (appliedMigrations.Any() && !appliedMigrations.Contains("20240610111232_8_7"))
            {
                Migrate_8_7(_context);
            }

            // Any existing user means the seed has already run, so everything below runs at most
            // once per database.
            if (_context.Users.Any())
            {
                return;
            }

            // The order matters. Repositories come first because users carry a default repository
            // id and groups are created per repository. Roles and groups must exist before they
            // are linked. Users must exist before their detail pages and package access are added.
            ParseRepositoryManager();
            _context.SaveChanges();

            ParseInitUserManager();
            _context.SaveChanges();

            ParseRoleManager();
            _context.SaveChanges();

            ParseGroupManager();
            _context.SaveChanges();

            ParseUserRoleRepo();
            _context.SaveChanges();

            ParseGroupRoleManager();
            _context.SaveChanges();

            ParseGroupUserManager();
            _context.SaveChanges();

            // Links users to detail pages found by kind and name. Those DetailPage rows must
            // already exist when this step runs, or Single throws.
            ParseInitUsers();
            _context.SaveChanges();

            // The package rows are saved here so that the group and user steps after it can find
            // them with a Single query by GUID.
            ParseInitPackagesAccess();
            _context.SaveChanges();

            ParseInitGroupPackagesAccess();
            _context.SaveChanges();

            ParseInitUserPackagesAccess();
            _context.SaveChanges();

            // Every icon ID read from JSON is reset to 0, so the database generates the keys
            // instead of the file supplying them.
            foreach (var icon in ListIco())
            {
                icon.ID = 0;
                _context.EA_icon_s.Add(icon);
            }

            // Two artifact types, ELEMENT and DIAGRAM, are added as reference rows.
            _context.Enum_artifact_type_s.Add(
                new Models.Infoport.Enum_artifact_type()
                {
                    NAME = "ELEMENT"
                }
            );
            _context.Enum_artifact_type_s.Add(
                new Models.Infoport.Enum_artifact_type()
                {
                    NAME = "DIAGRAM"
                }
            );

            context.SaveChanges();

            // Adds sections, artifacts and publications in that order, saving between steps.
            InitializeSection();

            // Section-to-user relations are seeded only from the Demo data set. Any other prefix
            // leaves SectionUserRelation empty.
            if (jsonName == "Demo")
            {
                ParseInitRelation();
            }

            _context.SaveChanges();

            // Clears every dynamic detail configuration of the listed kinds, together with all
            // Regid rows, then DefineDynamicDetail recreates them with a single "Default" Regid.
            RemoveDynamicDetail(_context);

            DefineDynamicDetail(_context);
        }

        /// <summary>
        /// Deletes dynamic detail data in this order: Regid-to-page links, items, bundle-item
        /// links, bundles, pages, and finally every Regid. Changes are saved after each removal.
        /// Only pages and items whose kind appears in the two lists below are selected.
        /// </summary>
        public static void RemoveDynamicDetail(InfoportDbContext context)
        {
            //Removing data
            var dPages = context.DetailPages
                .Where(dp =>
                    dp.DetailKind == DetailKind.Diagram ||
                    dp.DetailKind == DetailKind.Element ||
                    dp.DetailKind == DetailKind.Package ||
                    dp.DetailKind == DetailKind.Attribute ||
                    dp.DetailKind == DetailKind.Operation ||
                    dp.DetailKind == DetailKind.Constraint ||
                    dp.DetailKind == DetailKind.Requirement ||
                    dp.DetailKind == DetailKind.Connector ||
                    dp.DetailKind == DetailKind.Scenario ||
                    dp.DetailKind == DetailKind.File ||
                    dp.DetailKind == DetailKind.Risk ||
                    dp.DetailKind == DetailKind.Effort ||
                    dp.DetailKind == DetailKind.TaggedValue ||
                    dp.DetailKind == DetailKind.Resource ||
                    dp.DetailKind == DetailKind.Issue ||
                    dp.DetailKind == DetailKind.Test ||
                    dp.DetailKind == DetailKind.Metric ||
                    dp.DetailKind == DetailKind.StructuredScenario ||
                    dp.DetailKind == DetailKind._DetailPageElement ||
                    dp.DetailKind == DetailKind._DetailPagePackage ||
                    dp.DetailKind == DetailKind._DetailPageAttribute ||
                    dp.DetailKind == DetailKind._DetailPageOperation ||
                    dp.DetailKind == DetailKind._SearchType ||
                    dp.DetailKind == DetailKind._SearchResult)
                .ToList();

            // Items are selected with the same kind list as the pages, so both sides of the
            // configuration are cleared together.
            var dItems =
                context.DetailItems
                .Where(di =>
                    di.DetailKind == DetailKind.Diagram ||
                    di.DetailKind == DetailKind.Element ||
                    di.DetailKind == DetailKind.Package ||
                    di.DetailKind == DetailKind.Attribute ||
                    di.DetailKind == DetailKind.Operation ||
                    di.DetailKind == DetailKind.Constraint ||
                    di.DetailKind == DetailKind.Requirement ||
                    di.DetailKind == DetailKind.Connector ||
                    di.DetailKind == DetailKind.Scenario ||
                    di.DetailKind == DetailKind.File ||
                    di.DetailKind == DetailKind.Risk ||
                    di.DetailKind == DetailKind.Effort ||
                    di.DetailKind == DetailKind.TaggedValue ||
                    di.DetailKind == DetailKind.Resource ||
                    di.DetailKind == DetailKind.Issue ||
                    di.DetailKind == DetailKind.Test ||
                    di.DetailKind == DetailKind.Metric ||
                    di.DetailKind == DetailKind.StructuredScenario ||
                    di.DetailKind == DetailKind._DetailPageElement ||
                    di.DetailKind == DetailKind._DetailPagePackage ||
                    di.DetailKind == DetailKind._DetailPageAttribute ||
                    di.DetailKind == DetailKind._DetailPageOperation ||
                    di.DetailKind == DetailKind._SearchType ||
                    di.DetailKind == DetailKind._SearchResult
                )
                .ToList();

            // AsEnumerable brings all Regid_DetailPage rows into memory. Each row's DetailPage
            // reference is then compared with the tracked pages loaded above, so only links to
            // pages being removed are selected.
            var regiDPages = context.Regid_DetailPages.AsEnumerable()
                .Where(rdp => dPages.Contains(rdp.DetailPage)).ToList();

            // The links to the pages are removed and saved before the pages themselves.
            context.Regid_DetailPages.RemoveRange(regiDPages);

            context.SaveChanges();

            context.DetailItems.RemoveRange(dItems);

            context.SaveChanges();

            // The removed link objects still hold their DetailPage reference, which is used here
            // to find each page's bundles. A page with no Regid link is not visited by this loop,
            // so its bundles are left in place.
            foreach (var page in regiDPages)
            {
                var dBundles = context.DetailBundles.Where(db => db.DetailPage == page.DetailPage).ToList();

                foreach (var bundle in dBundles)
                {
                    // Holds the bundle-to-item link rows of one bundle. They are removed before
                    // the bundle so the bundle is no longer referenced.
                    var bundledPages = context.DetailBundle_DetailItems.Where(dbdi => dbdi.DetailBundle == bundle).ToList();

                    context.DetailBundle_DetailItems.RemoveRange(bundledPages);

                    context.SaveChanges();
                }

                context.DetailBundles.RemoveRange(dBundles);

                context.SaveChanges();
            }

            context.DetailPages.RemoveRange(dPages);

            context.SaveChanges();

            // Removes every Regid, not only "Default". DefineDynamicDetail relies on this when it
            // adds a fresh "Default" and later looks it up with Single.
            var regids = context.Regids;

            context.Regids.RemoveRange(regids);

            context.SaveChanges();
        }

        /// <summary>
        /// Rebuilds the standard dynamic detail configuration. It first adds the "Default" Regid,
        /// which every DefineDynamic call links its page to, then builds one page for each kind:
        /// entity pages, the tab pages of element, package, attribute and operation, and the search
        /// pages. The caller must have removed any earlier "Default" Regid, or the Single lookup in
        /// DefineDynamic throws.
        /// </summary>
        public static void DefineDynamicDetail(InfoportDbContext context)
        {
            //Define new data
            var regid = new Regid()
            {
                Name = "Default"
            };

            context.Regids.Add(regid);

            // Saved before the pages are defined because DefineDynamic finds this Regid with a
            // database query.
            context.SaveChanges();

            DefineDynamicDetailDiagram(context);
            DefineDynamicDetailElement(context);
            DefineDynamicDetailPackage(context);
            DefineDynamicDetailAttribute(context);
            DefineDynamicDetailOperation(context);
            DefineDynamicDetailConstraint(context);
            DefineDynamicDetailRequirement(context);
            DefineDynamicDetailConnector(context);
            DefineDynamicDetailScenario(context);
            DefineDynamicDetailFile(context);
            DefineDynamicDetailRisk(context);
            DefineDynamicDetailEffort(context);
            DefineDynamicDetailTaggedValue(context);
            DefineDynamicDetailResource(context);
            DefineDynamicDetailIssue(context);
            DefineDynamicDetailTest(context);
            DefineDynamicDetailMetric(context);
            DefineDynamicDetailStructuredScenarion(context);

            DefineDynamicDetailElementTabs(context);
            DefineDynamicDetailPackageTabs(context);
            DefineDynamicDetailAttributeTabs(context);
            DefineDynamicDetailOperationTabs(context);

            DefineDynamicDetailSearchType(context);
            DefineDynamicDetailSearchResult(context);

            DefineDynamicDetailSearchRecentProblems(context);
        }

        /// <summary>
        /// Each tuple is (bundle suffix, is header, list of (item name, size)). Sizes are stored as
        /// written, for example 1 | 2 stored as 3 and 4 | 8 as 12. Items in the tuple with an empty
        /// suffix become DetailItems but are placed in no bundle.
        /// </summary>
        private static void DefineDynamicDetailDiagram(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("D_1", false, new List<(string, int)>
                {
                    ("Notes", 4 | 8)
                }),
                ("D_2", false, new List<(string, int)>
                {
                    ("Name", 1 | 2),
                    ("Type", 1 | 2),
                    ("Stereotype", 1 | 2),
                    ("MDGTechnology", 1 | 2)
                }),
                ("D_3", false, new List<(string, int)>
                {
                    ("Author", 1 | 2),
                    ("Created", 1 | 2),
                    ("Modified", 1 | 2),
                    ("Version", 1 | 2)
                }),
                ("D_4", false, new List<(string, int)>
                {
                    ("GUID", 1 | 2),
                    ("ID", 1 | 2),
                    ("Theme", 1 | 2)
                }),
                ("", false, new List<(string, int)>
                {
                    ("AppliedMetamodel", 1),
                    ("ContextNavigation", 1),
                    ("FilterToVersion", 1),
                    ("NewToVersion", 1),
                    ("HandDrawn", 1),
                    ("Whiteboard", 1),
                    ("CustomStyle", 1),
                    ("DisableFullyScopedObjectNames", 1)
                })
            };

            // Gives a page named "Diagram" with bundles Diagram_D_1 through Diagram_D_4 at Order 0
            // to 3, and 20 Diagram items in total: 1 + 4 + 4 + 3 + 8.
            DefineDynamic(context, bundleItems, DetailKind.Diagram);
        }

        /// <summary>
        /// Element page: five named bundles, E_1 to E_5, get Order 0 to 4. The nine items under the
        /// empty suffix are created as Element items, but no bundle contains them.
        /// </summary>
        private static void DefineDynamicDetailElement(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("E_1", false, new List<(string, int)>
                {
                    ("Notes", 4 | 8)
                }),
                ("E_2", false, new List<(string, int)>
                {
                    ("Name", 1 | 2),
                    ("Alias", 1 | 2),
                    ("Type", 1 | 2),
                    ("Stereotype", 1 | 2)
                }),
                ("E_3", false, new List<(string, int)>
                {
                    ("Status", 1 | 2),
                    ("Version", 1 | 2),
                    ("Phase", 1 | 2),
                    ("Keywords", 1 | 2)
                }),
                ("E_4", false, new List<(string, int)>
                {
                    ("Author", 1 | 2),
                    ("Created", 1 | 2),
                    ("Modified", 1 | 2),
                    ("Complexity", 1 | 2)
                }),
                ("E_5", false, new List<(string, int)>
                {
                    ("GUID", 1 | 2),
                    ("ID", 1 | 2),
                    ("Classifier", 1 | 2),
                    ("Language", 1 | 2)
                }),
                ("", false, new List<(string, int)>
                {
                    ("Multiplicity", 1),
                    ("IsLeaf", 1),
                    ("IsRoot", 1),
                    ("IsSpecification", 1),
                    ("Persistence", 1),
                    ("Package", 1),
                    ("Filename", 2),
                    ("Abstract", 1),
                    ("Scope", 1)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.Element);
        }

        /// <summary>
        /// Package page: same shape as the element page, with P_1 to P_5 at Order 0 to 4.
        /// ExcludeFromGeneratedReports, Package and Scope exist only as unplaced items.
        /// </summary>
        private static void DefineDynamicDetailPackage(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("P_1", false, new List<(string, int)>
                {
                    ("Notes", 4 | 8)
                }),
                ("P_2", false, new List<(string, int)>
                {
                    ("Name", 1 | 2),
                    ("Alias", 1 | 2),
                    ("Type", 1 | 2),
                    ("Stereotype", 1 | 2)
                }),
                ("P_3", false, new List<(string, int)>
                {
                    ("Status", 1 | 2),
                    ("Version", 1 | 2),
                    ("Phase", 1 | 2),
                    ("Keywords", 1 | 2)
                }),
                ("P_4", false, new List<(string, int)>
                {
                    ("Author", 1 | 2),
                    ("Created", 1 | 2),
                    ("Modified", 1 | 2),
                    ("Complexity", 1 | 2)
                }),
                ("P_5", false, new List<(string, int)>
                {
                    ("GUID", 1 | 2),
                    ("ID", 1 | 2),
                    ("Language", 1 | 2),
                    ("Filename", 1 | 2)
                }),
                ("", false, new List<(string, int)>
                {
                    ("ExcludeFromGeneratedReports", 1),
                    ("Package", 1),
                    ("Scope", 1)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.Package);
        }

        /// <summary>
        /// The header bundle "A" lists items that DefineDynamic does not create for header bundles.
        /// Each of its names must therefore also appear in a non-header bundle of this list; here
        /// Name, Alias and Type come from A_2, and Scope and InitialValue from A_3. Bundle "A" gets
        /// Order 0, and A_1 to A_5 get Order 1 to 5.
        /// </summary>
        private static void DefineDynamicDetailAttribute(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("A", true, new List<(string, int)>
                {
                    ("Name", 1),
                    ("Alias", 1),
                    ("Type", 1),
                    ("Scope", 1),
                    ("InitialValue", 1)
                }),
                ("A_1", false, new List<(string, int)>
                {
                    ("Notes", 4 | 8)
                }),
                ("A_2", false, new List<(string, int)>
                {
                    ("Name", 1 | 2),
                    ("Alias", 1 | 2),
                    ("Type", 1 | 2),
                    ("Stereotype", 1 | 2)
                }),
                ("A_3", false, new List<(string, int)>
                {
                    ("Scope", 1 | 2),
                    ("InitialValue", 1 | 2),
                    ("Property", 1 | 2),
                    ("Containment", 1 | 2)
                }),
                ("A_4", false, new List<(string, int)>
                {
                    ("Multiplicity", 1 | 2),
                    ("IsCollection", 1 | 2),
                    ("ContainerType", 1 | 2),
                    ("Static", 1 | 2)
                }),
                ("A_5", false, new List<(string, int)>
                {
                    ("GUID", 1 | 2),
                    ("ID", 1 | 2)
                }),
                ("", false, new List<(string, int)>
                {
                    ("Leaf", 1),
                    ("Const", 1),
                    ("Transient", 1),
                    ("Derived", 1),
                    ("DerivedUnion", 1),
                    ("IsID", 1),
                    ("IsLiteral", 1)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.Attribute);
        }

        /// <summary>
        /// The header "O" draws Name, Alias and Return from O_2, and Static and Scope from O_3.
        /// Eight named tuples give bundle orders 0 to 7; the two tuples with suffix O_5 become two
        /// bundles named Operation_O_5, at Order 5 and 6.
        /// </summary>
        private static void DefineDynamicDetailOperation(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("O", true, new List<(string, int)>
                {
                    ("Name", 1),
                    ("Alias", 1),
                    ("Static", 1),
                    ("Scope", 1),
                    ("Return", 1)
                }),
                ("O_1", false, new List<(string, int)>
                {
                    ("Notes", 4 | 8)
                }),
                ("O_2", false, new List<(string, int)>
                {
                    ("Name", 1 | 2),
                    ("Alias", 1 | 2),
                    ("Stereotype", 1 | 2),
                    ("Return", 1 | 2)
                }),
                ("O_3", false, new List<(string, int)>
                {
                    ("Scope", 2),
                    ("Abstract", 1 | 2),
                    ("Static", 1 | 2),
                    ("Modifiers", 1 | 2)
                }),
                ("O_4", false, new List<(string, int)>
                {
                    ("GUID", 1 | 2),
                    ("ID", 1 | 2),
                    ("Concurrency", 1 | 2),
                    ("RaisedExceptions", 1 | 2)
                }),
                ("O_5", false, new List<(string, int)>
                {
                    ("Parameters", 4 | 8)
                }),
                ("O_5", false, new List<(string, int)>
                {
                    ("Behaviour", 4 | 8)
                }),
                ("O_6", false, new List<(string, int)>
                {
                    ("Code", 4 | 8)
                }),
                ("", false, new List<(string, int)>
                {
                    ("Leaf", 1),

                })
            };

            DefineDynamic(context, bundleItems, DetailKind.Operation);
        }

        /// <summary>
        /// Constraint page: header X repeats the four items of X_2, so every header name resolves
        /// to an item that X_2 creates.
        /// </summary>
        private static void DefineDynamicDetailConstraint(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>
                {
                    ("Name", 1),
                    ("Type", 1),
                    ("Status", 1),
                    ("Weight", 1)
                }),
                ("X_1", false, new List<(string, int)>
                {
                    ("Notes", 4 | 8)
                }),
                ("X_2", false, new List<(string, int)>
                {
                    ("Name", 1 | 2),
                    ("Type", 1 | 2),
                    ("Status", 1 | 2),
                    ("Weight", 1 | 2)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.Constraint);
        }

        /// <summary>
        /// Requirement page: header X uses Name, Status, Type and Priority from X_2, and Difficulty
        /// and Stability from X_3.
        /// </summary>
        private static void DefineDynamicDetailRequirement(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>
                {
                    ("Name", 1),
                    ("Status", 1),
                    ("Type", 1),
                    ("Priority", 1),
                    ("Difficulty", 1),
                    ("Stability", 1)
                }),
                ("X_1", false, new List<(string, int)>
                {
                    ("Notes", 4 | 8)
                }),
                ("X_2", false, new List<(string, int)>
                {
                    ("Name", 1 | 2),
                    ("Status", 1 | 2),
                    ("Type", 1 | 2),
                    ("Priority", 1 | 2)
                }),
                ("X_3", false, new List<(string, int)>
                {
                    ("Difficulty", 1 | 2),
                    ("Stability", 1 | 2)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.Requirement);
        }

        /// <summary>
        /// Connector page: Width and Color are created as Connector items but are not placed in any
        /// bundle.
        /// </summary>
        private static void DefineDynamicDetailConnector(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>
                {
                    ("Name", 1),
                    ("Type", 1),
                    ("Stereotype", 1)
                }),
                ("X_1", false, new List<(string, int)>
                {
                    ("Notes", 4 | 8)
                }),
                ("X_2", false, new List<(string, int)>
                {
                    ("Name", 1 | 2),
                    ("Type", 1 | 2),
                    ("Stereotype", 1 | 2),
                    ("Alias", 1 | 2)
                }),
                ("", false, new List<(string, int)>
                {
                    ("Width", 1),
                    ("Color", 1)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.Connector);
        }

        /// <summary>
        /// File page: header X uses the three items of X_2. Notes is stored with size 1 | 8, which
        /// is 9.
        /// </summary>
        private static void DefineDynamicDetailFile(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>()
            {
                ("X", true, new List<(string, int)>()
                {
                    ("Name", 1),
                    ("FileDate", 1),
                    ("Size", 1)
                }),
                ("X_1", false, new List<(string, int)>()
                {
                    ("Notes", 1 | 8)
                }),
                ("X_2", false, new List<(string, int)>()
                {
                    ("Name", 1 | 2),
                    ("FileDate", 1 | 2),
                    ("Size", 1 | 2)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.File);
        }

        /// <summary>
        /// Scenario page: X_3 holds only XMLContent, stored with size 9 (1 | 8), after the header
        /// and the two other bundles.
        /// </summary>
        private static void DefineDynamicDetailScenario(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>()
            {
                ("X", true, new List<(string, int)>()
                {
                    ("Name", 1),
                    ("Type", 1),
                    ("Weight", 1)
                }),
                ("X_1", false, new List<(string, int)>()
                {
                    ("Notes", 1 | 8)
                }),
                ("X_2", false, new List<(string, int)>()
                {
                    ("Name", 1 | 2),
                    ("Type", 1 | 2),
                    ("Weight", 1 | 2)
                }),
                ("X_3", false, new List<(string, int)>()
                {
                    ("XMLContent", 1 | 8)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.Scenario);
        }

        /// <summary>
        /// Risk page: same layout as the Effort and Metric pages, with a header over Name, Type and
        /// Weight taken from X_2.
        /// </summary>
        private static void DefineDynamicDetailRisk(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>()
                {
                    ("Name", 1),
                    ("Type", 1),
                    ("Weight", 1)
                }),
                ("X_1", false, new List<(string, int)>()
                {
                    ("Notes", 1 | 8)
                }),
                ("X_2", false, new List<(string, int)>()
                {
                    ("Name", 1 | 2),
                    ("Type", 1 | 2),
                    ("Weight", 1 | 2)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.Risk);
        }

        private static void DefineDynamicDetailEffort(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>()
                {
                    ("Name", 1),
                    ("Type", 1),
                    ("Weight", 1)
                }),
                ("X_1", false, new List<(string, int)>()
                {
                    ("Notes", 1 | 8)
                }),
                ("X_2", false, new List<(string, int)>()
                {
                    ("Name", 1 | 2),
                    ("Type", 1 | 2),
                    ("Weight", 1 | 2)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.Effort);
        }

        /// <summary>
        /// Tagged value page: here sizes use 1 | 4 (stored as 5) and 2 | 8 (stored as 10).
        /// ElementID becomes an item that no bundle places.
        /// </summary>
        private static void DefineDynamicDetailTaggedValue(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>()
                {
                    ("Name", 1),
                    ("Value", 1)
                }),
                ("X_1", false, new List<(string, int)>()
                {
                    ("Notes", 2 | 8)
                }),
                ("X_2", false, new List<(string, int)>()
                {
                    ("Name", 1 | 4),
                    ("Value", 1 | 4)
                }),
                ("X_3", false, new List<(string, int)>()
                {
                    ("PropertyGUID", 1 | 4),
                    ("PropertyID", 1 | 4)
                }),
                ("", false, new List<(string, int)>()
                {
                    ("ElementID", 1)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.TaggedValue);
        }

        /// <summary>
        /// Resource page: header X takes PercentComplete from X_3 and its other four names from
        /// X_2.
        /// </summary>
        private static void DefineDynamicDetailResource(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>()
                {
                    ("Name", 1),
                    ("Role", 1),
                    ("DateStart", 1),
                    ("DateEnd", 1),
                    ("PercentComplete", 1)
                }),
                ("X_1", false, new List<(string, int)>()
                {
                    ("Notes", 4 | 8)
                }),
                ("X_2", false, new List<(string, int)>()
                {
                    ("Name", 1 | 2),
                    ("Role", 1 | 2),
                    ("DateStart", 1 | 2),
                    ("DateEnd", 1 | 2)
                }),
                ("X_3", false, new List<(string, int)>()
                {
                    ("PercentComplete", 1 | 2),
                    ("ExpectedHours", 1 | 2),
                    ("ActualHours", 1 | 2),
                    ("Time", 1 | 2)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.Resource);
        }

        /// <summary>
        /// Issue page: sizes differ inside one bundle; X_2 stores 3 for Name, 2 for Type, Status,
        /// Priority and Severity, and 1 for Version. Reporter and DateReported in the header come
        /// from X_3.
        /// </summary>
        private static void DefineDynamicDetailIssue(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>()
                {
                    ("Name", 1),
                    ("Type", 1),
                    ("Status", 1),
                    ("Reporter", 1),
                    ("DateReported", 1),
                    ("Priority", 1),
                    ("Severity", 1)
                }),
                ("X_1", false, new List<(string, int)>()
                {
                    ("Notes", 4 | 8)
                }),
                ("X_2", false, new List<(string, int)>()
                {
                    ("Name", 1 | 2),
                    ("Type", 2),
                    ("Status", 2),
                    ("Priority", 2),
                    ("Severity", 2),
                    ("Version", 1)
                }),
                ("X_3", false, new List<(string, int)>()
                {
                   ("Reporter", 1 | 2),
                   ("DateReported", 2)
                }),
                ("X_4", false, new List<(string, int)>()
                {
                   ("Resolver", 1 | 2),
                   ("DateResolved", 2)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.Issue);
        }

        /// <summary>
        /// Test page: header X takes CheckedBy from X_3 and its other four names from X_2.
        /// </summary>
        private static void DefineDynamicDetailTest(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>()
                {
                    ("Name", 1),
                    ("Type", 1),
                    ("Status", 1),
                    ("DateRun", 1),
                    ("CheckedBy", 1)
                }),
                ("X_1", false, new List<(string, int)>()
                {
                    ("Notes", 4 | 8)
                }),
                ("X_2", false, new List<(string, int)>()
                {
                    ("Name", 1 | 2),
                    ("Type", 1 | 2),
                    ("Status", 1 | 2),
                    ("DateRun", 1 | 2),
                }),
                ("X_3", false, new List<(string, int)>()
                {
                   ("AcceptanceCriteria", 1 | 2),
                   ("Class", 1 | 2),
                   ("CheckedBy", 1 | 2)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.Test);
        }

        /// <summary>
        /// Metric page: one header and two plain bundles, all over Name, Type and Weight, with
        /// Notes alone in X_1.
        /// </summary>
        private static void DefineDynamicDetailMetric(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>()
                {
                    ("Name", 1),
                    ("Type", 1),
                    ("Weight", 1)
                }),
                ("X_1", false, new List<(string, int)>()
                {
                    ("Notes", 4 | 8)
                }),
                ("X_2", false, new List<(string, int)>()
                {
                    ("Name", 1 | 2),
                    ("Type", 1 | 2),
                    ("Weight", 1 | 2)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.Metric);
        }

        /// <summary>
        /// Structured scenario page: the header uses Step and Name, which X_1 creates. X_2 adds
        /// four more items with size 1.
        /// </summary>
        private static void DefineDynamicDetailStructuredScenarion(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>()
                {
                    ("Step", 1),
                    ("Name", 1)
                }),
                ("X_1", false, new List<(string, int)>()
                {
                    ("Step", 1),
                    ("Name", 1 | 2),
                    ("Uses", 1),
                    ("Result", 1),
                    ("State", 1)
                }),
                ("X_2", false, new List<(string, int)>()
                {
                    ("Guid", 1),
                    ("UsesList", 1),
                    ("Trigger", 1),
                    ("Link", 1)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind.StructuredScenario);
        }

        /// <summary>
        /// Tab page for elements: the unnamed tuple creates the fourteen _DetailPageElement items,
        /// and header bundle X places them all in the same order, from Order 0 to 13.
        /// </summary>
        private static void DefineDynamicDetailElementTabs(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>
                {
                    ("TaggedValue", 1),
                    ("Issue", 1),
                    ("Connector", 1),
                    ("Attribute", 1),
                    ("Operation", 1),
                    ("Constraint", 1),
                    ("Scenario", 1),
                    ("Requirement", 1),
                    ("File", 1),
                    ("Risk", 1),
                    ("Resource", 1),
                    ("Test", 1),
                    ("Metric", 1),
                    ("Effort", 1)
                }),
                ("", false, new List<(string, int)>
                {
                    ("TaggedValue", 1),
                    ("Issue", 1),
                    ("Connector", 1),
                    ("Attribute", 1),
                    ("Operation", 1),
                    ("Constraint", 1),
                    ("Scenario", 1),
                    ("Requirement", 1),
                    ("File", 1),
                    ("Risk", 1),
                    ("Resource", 1),
                    ("Test", 1),
                    ("Metric", 1),
                    ("Effort", 1)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind._DetailPageElement);
        }

        /// <summary>
        /// Tab page for packages: five tab items created by the unnamed tuple and placed in header
        /// X.
        /// </summary>
        private static void DefineDynamicDetailPackageTabs(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>()
                {
                    ("TaggedValue", 1),
                    ("Connector", 1),
                    ("Constraint", 1),
                    ("Requirement", 1),
                    ("File", 1)
                }),
                ("", false, new List<(string, int)>()
                {
                    ("TaggedValue", 1),
                    ("Connector", 1),
                    ("Constraint", 1),
                    ("Requirement", 1),
                    ("File", 1)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind._DetailPagePackage);
        }

        /// <summary>
        /// Tab page for attributes: TaggedValue and Constraint, the same pair that Migrate_8_7
        /// checks for when upgrading older data.
        /// </summary>
        private static void DefineDynamicDetailAttributeTabs(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>()
                {
                    ("TaggedValue", 1),
                    ("Constraint", 1)
                }),
                ("", false, new List<(string, int)>()
                {
                    ("TaggedValue", 1),
                    ("Constraint", 1)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind._DetailPageAttribute);
        }

        /// <summary>
        /// Tab page for operations: a single TaggedValue tab.
        /// </summary>
        private static void DefineDynamicDetailOperationTabs(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("X", true, new List<(string, int)>()
                {
                    ("TaggedValue", 1)
                }),
                ("", false, new List<(string, int)>()
                {
                    ("TaggedValue", 1)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind._DetailPageOperation);
        }

        /// <summary>
        /// Search type page: header bundle "Header" becomes "_SearchType_Header", holding five
        /// items with size 2.
        /// </summary>
        private static void DefineDynamicDetailSearchType(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("Header", true, new List<(string, int)>
                {
                    ("Simple", 2),
                    ("Extend", 2),
                    ("Path", 2),
                    ("Guid", 2),
                    ("Diagram", 2)
                }),
                ("", false, new List<(string, int)>
                {
                    ("Simple", 2),
                    ("Extend", 2),
                    ("Path", 2),
                    ("Guid", 2),
                    ("Diagram", 2)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind._SearchType);
        }

        /// <summary>
        /// Search result page: the header shows six columns; the unnamed tuple creates twelve
        /// _SearchResult items, which the upgrades in Migrate_74, Migrate_76 and Migrate_8_5 also
        /// add item by item on older data.
        /// </summary>
        private static void DefineDynamicDetailSearchResult(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>
            {
                ("Header", true, new List<(string, int)>
                {
                    ("EaObjectType", 2),
                    ("Name", 2),
                    ("Type", 2),
                    ("Stereotype", 2),
                    ("Modified", 2),
                    ("Package", 2)
                }),
                ("", false, new List<(string, int)>
                {
                    ("EaObjectType", 2),
                    ("Name", 2),
                    ("Type", 2),
                    ("Stereotype", 2),
                    ("Notes", 2),
                    ("GUID", 2),
                    ("Author", 2),
                    ("Created", 2),
                    ("Modified", 2),
                    ("Version", 2),
                    ("Package", 2),
                    ("Sattus", 2),
                })
            };

            DefineDynamic(context, bundleItems, DetailKind._SearchResult);
        }

        /// <summary>
        /// Search page of kind _SearchRecentProblems, also created by
        /// Migrate_82_NewRoleEditorGlossary when no item of that kind exists.
        /// </summary>
        private static void DefineDynamicDetailSearchRecentProblems(InfoportDbContext context)
        {
            var bundleItems = new List<(string, bool, List<(string, int)>)>()
            {
                ("Header", true, new List<(string, int)>
                {
                    ("Name", 2),
                    ("Type", 2),
                    ("Status", 2),
                    ("Priority", 2),
                    ("Resolver", 2),
                    ("DateResolved", 2)
                }),
                ("", false, new List<(string, int)>
                {
                    ("Name", 2),
                    ("Type", 2),
                    ("Status", 2),
                    ("Priority", 2),
                    ("Resolver", 2),
                    ("DateResolved", 2)
                })
            };

            DefineDynamic(context, bundleItems, DetailKind._SearchRecentProblems);
        }

        /// <summary>
        /// Works in three passes. First it adds and saves one DetailItem per entry of every
        /// non-header tuple. Then it adds a page named kind.ToString() with a null Type and
        /// Stereotype. Finally it adds one bundle per tuple with a non-empty suffix and links it to
        /// the items by name, then links the page to the "Default" Regid. Each item name must occur
        /// exactly once among the non-header tuples, because the lookup in the third pass uses
        /// Single.
        /// </summary>
        private static void DefineDynamic(InfoportDbContext context,
            List<(string, bool, List<(string, int)>)> BundleItems, DetailKind kind)
        {
            foreach (var (bName, header, bItems) in BundleItems)
            {
                // Header tuples create no items of their own; they only reference items that the
                // non-header tuples have already created.
                if (header == false)
                {
                    foreach (var bItem in bItems)
                    {
                        context.Add(new DetailItem()
                        {
                            Name = bItem.Item1,
                            DetailKind = kind
                        });

                        context.SaveChanges();
                    }
                }
            }

            // For DetailKind._SearchResult the page is named "_SearchResult", so its header bundle
            // becomes "_SearchResult_Header".
            var page = context.Add(new DetailPage()
            {
                Name = kind.ToString(),
                DetailKind = kind,
                Type = null,
                Stereotype = null
            }).Entity;

            context.SaveChanges();

            // i counts only named bundles, header bundles included. For the attribute page, "A"
            // gets Order 0, A_1 to A_5 get 1 to 5, and the unnamed tuple uses no order number.
            int i = 0;
            foreach (var (bName, header, bItems) in BundleItems)
            {
                if (string.IsNullOrEmpty(bName) == false)
                {
                    var bundle = context.Add(new DetailBundle()
                    {
                        Name = page.Name + "_" + bName,
                        IsHeader = header,
                        DetailPage = page,
                        Order = i++
                    }).Entity;

                    context.SaveChanges();

                    // Item order restarts at 0 in each bundle and follows the list order. Size is
                    // copied from the tuple's second value.
                    var j = 0;
                    foreach (var item in bItems)
                    {
                        // This is a database query, which finds the items because the first pass
                        // saved each one. Two items with the same name and kind would make Single
                        // throw.
                        var dItem = context.DetailItems.Where(di =>
                            di.DetailKind == kind && di.Name == item.Item1)
                            .Single();

                        context.Add(new DetailBundle_DetailItem()
                        {
                            DetailBundle = bundle,
                            DetailItem = dItem,
                            Size = item.Item2,
                            Order = j++
                        });

                        context.SaveChanges();
                    }
                }
            }

            // Requires exactly one Regid named "Default". DefineDynamicDetail adds it before
            // calling the page builders.
            var regid = context.Regids.Where(r => r.Name == "Default").Single();


            context.Add(new Regid_DetailPage()
            {
                Regid = regid,
                DetailPage = page
            });

            context.SaveChanges();
        }

        /// <summary>
        /// Only MySQL is checked. For example, a server at 5.7.6 logs a critical message and ends
        /// the process with code -1, while 5.7.7 and 8.0 pass.
        /// </summary>
        private static void EnsureMinimalDatabaseVersion(InfoportDbContext context, IConfiguration configuration, ILogger logger)
        {

            if (MySqlProvider.IsMySql(context.Database.ProviderName))
            {
                // The version is detected from the InfoportConnection_MySql connection string, not
                // from the context's own connection object. AutoDetect connects to the server to
                // read its version.
                var serverVersion = ServerVersion.AutoDetect(configuration.GetConnectionString("InfoportConnection_MySql"));

                if (serverVersion.Version < new Version(5, 7, 7))
                {
                    logger.LogCritical("The database version is outdated!!!");
                    Environment.Exit(-1);
                    return;
                }
            }
        }

        /// <summary>
        /// Does nothing if the database does not exist yet. Otherwise it opens the context's
        /// connection when it is closed, leaves it open, and runs a provider-specific query that
        /// returns a row when any table exists. Any row ends the process.
        /// </summary>
        public static void EnsureEmptySchema(InfoportDbContext context, ILogger logger)
        {
            // The cast gives the relational creator. The in-memory provider never reaches this
            // point because Initialize returns first.
            var db = context.Database.GetService<IDatabaseCreator>() as RelationalDatabaseCreator;

            if (db.Exists())
            {
                var conn = context.Database.GetDbConnection();
                if (conn.State.Equals(System.Data.ConnectionState.Closed))
                {
                    conn.Open();
                }


                using (DbCommand command = conn.CreateCommand())
                {

                    if (context.Database.ProviderName == "Oracle.EntityFrameworkCore")
                    {

                        // On Oracle, the table owner is the value of the "User Id" entry of the
                        // connection string, matched without regard to case; for example, "User
                        // Id=APP;..." gives the owner APP.
                        var list = context.Database.GetDbConnection().ConnectionString.SplitToDictionary(';');
                        var user = "";

                        foreach (var al in list)
                        {
                            if (al.Key.ToLower() == "user id")
                            {
                                user = al.Value;
                                break;
                            }
                        }

                        command.CommandText = "SELECT table_name FROM all_tables WHERE owner=:owner";
                        AddParameter(command, "owner", user);

                    }
                    else if (context.Database.ProviderName == "Npgsql.EntityFrameworkCore.PostgreSQL")
                    {

                        // On PostgreSQL, both the current database and the schema resolved for
                        // this connection must contain no tables.
                        var database = context.Database.GetDbConnection().Database;
                        var schema = Extensions.NpgsqlSchemaResolver.ResolveSchema(conn);
                        command.CommandText = "SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_CATALOG = @catalog " +
                               "AND TABLE_SCHEMA = @schema";
                        AddParameter(command, "@catalog", database);
                        AddParameter(command, "@schema", schema);

                    }
                    else
                    {
                        // For the remaining providers, the database name is used as the schema
                        // name in INFORMATION_SCHEMA, which matches MySQL, where database and
                        // schema are the same.
                        var database = context.Database.GetDbConnection().Database;
                        command.CommandText = "SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = @schema";
                        AddParameter(command, "@schema", database);
                    }


                    // ExecuteScalar returns null when the query yields no rows, so any returned
                    // value, whether 1 or a table name, counts as an existing table.
                    bool exists = command.ExecuteScalar() != null;

                    if (exists)
                    {
                        logger.LogCritical("Database schema is not empty!!! Create empty database schema for Infoport.");
                        Environment.Exit(-1);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a named parameter to a command. A null value is sent as DBNull.Value, because
        /// ADO.NET expects DBNull rather than null to mean SQL NULL.
        /// </summary>
        private static void AddParameter(DbCommand command, string name, object value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? (object)DBNull.Value;
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// MySQL-only check in three steps. All non-null column collations outside
        /// __EFMigrationsHistory must share one value, all table collations must equal that value,
        /// and the schema default collation must equal it too. Only full success returns; every
        /// other outcome falls through to the log and exit. For example, columns split between
        /// utf8mb4_general_ci and utf8mb4_unicode_ci give two distinct rows, so the process ends.
        /// </summary>
        public static void CheckInconsistencyCollation(InfoportDbContext context, ILogger logger)
        {
            if (!MySqlProvider.IsMySql(context.Database.ProviderName))
            {
                // Check applies to MySQL only!
                return;
            }

            var databaseName = context.Database.GetDbConnection().Database;
            var conn = context.Database.GetDbConnection();

            // The connection is opened only if closed and is left open afterwards, as in
            // EnsureEmptySchema.
            if (conn.State.Equals(System.Data.ConnectionState.Closed))
            {
                conn.Open();
            }

            var numberOfCollation = 0;
            var dbCollation = "";
            var tableCollation = "";

            using (DbCommand command1 = conn.CreateCommand())
            {
                //Standart collation database must be same as all tables!
                command1.CommandText = @"SELECT DISTINCT COLLATION_NAME
                                        FROM information_schema.columns
                                        WHERE TABLE_SCHEMA = @schema AND TABLE_NAME <>  '__EFMigrationsHistory' AND COLLATION_NAME IS NOT null";
                AddParameter(command1, "@schema", databaseName);
                using (var reader = command1.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Keeps the last value read. The value is used only when exactly one
                            // distinct collation was counted, so it is then the only one.
                            dbCollation = reader.GetString(0);
                            ++numberOfCollation;
                        }
                    }
                }
            }

            // A count of 0 (no collated columns) or more than 1 skips the later queries and leads
            // to the exit below.
            if (numberOfCollation == 1)
            {
                //OK No inconsistency. Is database collation and columns collation same????!!!!
                numberOfCollation = 0;

                using (DbCommand command2 = conn.CreateCommand())
                {
                    command2.CommandText = @"SELECT DISTINCT TABLE_COLLATION
                                            FROM information_schema.TABLES
                                            WHERE TABLE_SCHEMA = @schema AND TABLE_NAME <>  '__EFMigrationsHistory'";
                    AddParameter(command2, "@schema", databaseName);
                    using (var reader = command2.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                tableCollation = reader.GetString(0);
                                ++numberOfCollation;
                            }
                        }
                    }
                }

                // Both counts must be 1 and the two collations equal, or control falls through to
                // the exit.
                if (numberOfCollation == 1 && dbCollation == tableCollation)
                {
                    //OK No inconsistency.

                    using (DbCommand command3 = conn.CreateCommand())
                    {
                        command3.CommandText = @"SELECT DEFAULT_COLLATION_NAME
                                                FROM information_schema.SCHEMATA
                                                WHERE SCHEMA_NAME = @schema";
                        AddParameter(command3, "@schema", databaseName);

                        using (var reader = command3.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    var systemCollation = reader.GetString(0);

                                    // If the schema default differs from the column collation, the
                                    // loop ends without returning and the exit below runs.
                                    if (dbCollation == systemCollation)
                                    {
                                        //OK finish
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached whenever any of the three conditions above fails. The process ends with code
            // -1 after logging.
            logger.LogCritical("Inconsistency in the Infoport collation database and its columns! More info:\r\n" +
                "https://doc.infoport.example/books/question-answer/page/what-should-i-do-if-i-have-collations-inconsistency-in-my-database");
            Environment.Exit(-1);
        }


        /// <summary>
        /// Upgrades data for 7.2. It requires exactly one repository named
        /// "SingleRepositoryMigration". If its DBMS is Unknown, it fills the connection details
        /// from configuration and creates a Root section when no section exists. It then adjusts
        /// existing attribute and operation detail pages and adds the attribute and operation tab
        /// pages. Each of the four page blocks is wrapped in its own try, so a failing block is
        /// abandoned while the next one still runs.
        /// </summary>
        private static void Migrate_72_JsonToDatabase(InfoportDbContext context)
        {
            var repoMigration =
                    context.Repositories.Single(x => x.Name == "SingleRepositoryMigration");

            if (repoMigration.Dbms == Repository.DbmsEnum.Unknown)
            {
                // The first non-empty connection string wins, checked in the order MySql,
                // SqlServer, Oracle, Npgsql. With both the MySql and SqlServer strings set, the
                // repository becomes MySql.
                if (!string.IsNullOrEmpty(_configuration.GetConnectionString("RepositoryConnection_MySql")))
                {
                    repoMigration.Dbms = Repository.DbmsEnum.MySql;
                    repoMigration.Connection =
                        _configuration.GetConnectionString("RepositoryConnection_MySql");
                }
                else if (!string.IsNullOrEmpty(_configuration.GetConnectionString("RepositoryConnection_SqlServer")))
                {
                    repoMigration.Dbms = Repository.DbmsEnum.SqlServer;
                    repoMigration.Connection =
                        _configuration.GetConnectionString("RepositoryConnection_SqlServer");
                }
                else if (!string.IsNullOrEmpty(_configuration.GetConnectionString("RepositoryConnection_Oracle")))
                {
                    repoMigration.Dbms = Repository.DbmsEnum.Oracle;
                    repoMigration.Connection =
                        _configuration.GetConnectionString("RepositoryConnection_Oracle");
                }
                else if (!string.IsNullOrEmpty(_configuration.GetConnectionString("RepositoryConnection_Npgsql")))
                {
                    repoMigration.Dbms = Repository.DbmsEnum.Npgsql;
                    repoMigration.Connection =
                        _configuration.GetConnectionString("RepositoryConnection_Npgsql");
                }

                repoMigration.ConcurrencyStamp = System.Guid.NewGuid().ToString();
                repoMigration.NormalizedName = repoMigration.Name.ToUpper();
                // Repository:FilePath falls back to a single space, while the username and
                // password fall back to empty text.
                repoMigration.EapFile = _configuration.GetSection("Repository")
                    .GetValue("FilePath", " ");
                repoMigration.EapUsername = _configuration.GetSection("Repository")
                    .GetValue("Username", "");
                repoMigration.EapPassword = _configuration.GetSection("Repository")
                    .GetValue("Password", "");

                // Kind 2 and IsDeleted false are set only when a DBMS was found. Kind 2 is the
                // value Migrate_73_PackageDefaults uses to select repositories.
                if (!(repoMigration.Dbms == Repository.DbmsEnum.Unknown))
                {
                    repoMigration.Kind = 2;
                    repoMigration.IsDeleted = false;
                }

                context.SaveChanges();

                // A Root section pointing at this repository is created only when the Sections
                // table is empty.
                if (!context.Sections.Any()
                 )
                {
                    context.Sections.Add(new Section()
                    {
                        Name = "Root",
                        Notes = "Root",
                        DefaultReadAllowed = true,
                        Repository = repoMigration,
                        ApproveRequired = false
                    });

                    context.SaveChanges();
                }
            }

            //
            //INSERT ATTRIBUTE STEREOTYPE ITEM to the EXISTING ATTRIBUTE DETAIL PAGE
            //
            if (context.DetailPages.Where(p => p.DetailKind == DetailKind.Attribute).Any())
            {
                // The empty catch swallows any exception, for example First finding no match.
                // Entities already added or removed in the failed block stay tracked, and the next
                // successful SaveChanges on this context writes them.
                try
                {

                    var pageId = context.DetailPages
                        .First(p => p.DetailKind == DetailKind.Attribute).ID;

                    // Picks the first bundle on the attribute page whose name contains "ID" as a
                    // substring; all its item links are removed below.
                    var bundleId = context.DetailBundles
                        .First(b => b.DetailPage.ID == pageId
                        && b.Name.Contains("ID")).ID;


                    context.RemoveRange(context.DetailBundle_DetailItems
                        .Where(bi => bi.DetailBundle.ID == bundleId));


                    // A new Stereotype item is created for attributes and placed in the first
                    // bundle whose name contains "Main", at Order 2 with Size 1.
                    var styleItem = new DetailItem()
                    {
                        Name = "Stereotype",
                        DetailKind = DetailKind.Attribute
                    };

                    context.DetailItems.Add(styleItem);


                    var bundle = context.DetailBundles
                        .First(b => b.DetailPage.ID == pageId
                        && b.Name.Contains("Main"));

                    context.DetailBundle_DetailItems.Add(new DetailBundle_DetailItem()
                    {
                        DetailBundle = bundle,
                        DetailItem = styleItem,
                        Size = 1,
                        Order = 2
                    });


                    // Moves the Notes link in that Main bundle to Order 3 with Size 4, so it comes
                    // after the inserted Stereotype.
                    var itemNotes = context.DetailItems
                        .First(i => i.DetailKind == DetailKind.Attribute
                        && i.Name == "Notes");

                    var bundleItemNotes = context.DetailBundle_DetailItems
                        .First(bi => bi.DetailBundle == bundle && bi.DetailItem == itemNotes);

                    bundleItemNotes.Order = 3;
                    bundleItemNotes.Size = 4;

                    context.SaveChanges();


                }
                catch { }
            }

            //
            //INSERT OPERATION STEREOTYPE ITEM to the EXISTING OPERATION DETAIL PAGE
            //
            if (context.DetailPages.Where(p => p.DetailKind == DetailKind.Operation).Any())
            {
                try
                {

                    var pageId = context.DetailPages
                        .First(p => p.DetailKind == DetailKind.Operation).ID;


                    var bundleId = context.DetailBundles
                        .First(b => b.DetailPage.ID == pageId
                        && b.Name.Contains("ID")).ID;


                    context.RemoveRange(context.DetailBundle_DetailItems
                        .Where(bi => bi.DetailBundle.ID == bundleId));


                    // Unlike the attribute block, this one expects an operation Stereotype item to
                    // exist already. If First finds none, the catch abandons the block.
                    var styleItem = context.DetailItems
                        .First(i => i.DetailKind == DetailKind.Operation
                        && i.Name == "Stereotype");

                    var bundle = context.DetailBundles
                        .First(b => b.DetailPage.ID == pageId
                        && b.Name.Contains("Main"));

                    context.DetailBundle_DetailItems.Add(new DetailBundle_DetailItem()
                    {
                        DetailBundle = bundle,
                        DetailItem = styleItem,
                        Size = 1,
                        Order = 2
                    });


                    var itemNotes = context.DetailItems
                        .First(i => i.DetailKind == DetailKind.Operation
                        && i.Name == "Notes");

                    var bundleItemNotes = context.DetailBundle_DetailItems
                        .First(bi => bi.DetailBundle == bundle && bi.DetailItem == itemNotes);

                    bundleItemNotes.Order = 3;
                    bundleItemNotes.Size = 4;

                    context.SaveChanges();


                }
                catch { }
            }


            //
            //CREATE ATTRIBUTE DETAIL PAGE
            //
            if (context.DetailPages.Any())
            {
                try
                {

                    var detailPage = new DetailPage()
                    {
                        Name = "AttributeDetailTabs",
                        DetailKind = DetailKind._DetailPageAttribute
                    };

                    context.DetailPages.Add(detailPage);


                    // The new page is linked to the Regid with ID 1. Single throws if that row is
                    // absent, and the catch then drops the block.
                    var regid = context.Regids.Single(re => re.ID == 1);

                    context.Regid_DetailPages.Add(new Regid_DetailPage()
                    {
                        Regid = regid,
                        DetailPage = detailPage
                    });


                    var itemTaggedValues = new DetailItem()
                    {
                        Name = "TaggedValue",
                        DetailKind = DetailKind._DetailPageAttribute
                    };

                    context.DetailItems.Add(itemTaggedValues);


                    // Header bundle at Order 1 with a single TaggedValue tab at Order 1.
                    var bundleDefault = new DetailBundle()
                    {
                        Name = "AttributeDetailTabs Header",
                        IsHeader = true,
                        DetailPage = detailPage,
                        Order = 1
                    };

                    context.DetailBundles.Add(bundleDefault);


                    context.DetailBundle_DetailItems.Add(new DetailBundle_DetailItem()
                    {
                        DetailBundle = bundleDefault,
                        DetailItem = itemTaggedValues,
                        Size = 1,
                        Order = 1
                    });


                    context.SaveChanges();

                }
                catch { }
            }


            //
            //CREATE OPERATION DETAIL PAGE
            //
            if (context.DetailPages.Any())
            {
                try
                {

                    var detailPage = new DetailPage()
                    {
                        Name = "OperationDetailTabs",
                        DetailKind = DetailKind._DetailPageOperation
                    };

                    context.DetailPages.Add(detailPage);


                    var regid = context.Regids.Single(re => re.ID == 1);

                    context.Regid_DetailPages.Add(new Regid_DetailPage()
                    {
                        Regid = regid,
                        DetailPage = detailPage
                    });


                    var itemTaggedValues = new DetailItem()
                    {
                        Name = "TaggedValue",
                        DetailKind = DetailKind._DetailPageOperation
                    };

                    context.DetailItems.Add(itemTaggedValues);


                    var bundleDefault = new DetailBundle()
                    {
                        Name = "OperationDetailTabs Header",
                        IsHeader = true,
                        DetailPage = detailPage,
                        Order = 1
                    };

                    context.DetailBundles.Add(bundleDefault);


                    context.DetailBundle_DetailItems.Add(new DetailBundle_DetailItem()
                    {
                        DetailBundle = bundleDefault,
                        DetailItem = itemTaggedValues,
                        Size = 1,
                        Order = 1
                    });


                    context.SaveChanges();

                }
                catch { }
            }

        }

        /// <summary>
        /// For every repository of Kind 2, opens that repository's own context, looked up by
        /// repository Id, and adds one PackageAccess per root package (ParentID 0), with default
        /// read allowed and no approval required. Each row is saved as it is added. Nothing happens
        /// when the context list is empty.
        /// </summary>
        private static void Migrate_73_PackageDefaults(InfoportDbContext context,
            RepositoryDbContextList repositoryContext)
        {
            if (repositoryContext.DbContextList.Any())
            {
                var repositories = context.Repositories.Where(r => r.Kind == 2).ToList();

                foreach (var r in repositories)
                {
                    var eapDbContext = repositoryContext.DbContextList[r.Id];

                    var packages = eapDbContext.TPackage
                        .Where(p => p.ParentID == 0).ToList();

                    foreach (var p in packages)
                    {
                        context.PackageAccess.Add(new PackageAccess
                        {
                            RepositoryId = r.Id,
                            DefaultReadAllowed = true,
                            ApproveRequired = false,
                            Package = p.PackageGUID,
                        });

                        context.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Adds six _SearchResult items, GUID, Author, Created, Modified, Version and EaObjectType,
        /// without placing them in any bundle.
        /// </summary>
        private static void Migrate_74_SearchDefault(InfoportDbContext context)
        {
            //SearchResult bundle inserts
            context.Add(new DetailItem()
            {
                Name = "GUID",
                DetailKind = DetailKind._SearchResult
            });

            context.Add(new DetailItem()
            {
                Name = "Author",
                DetailKind = DetailKind._SearchResult
            });

            context.Add(new DetailItem()
            {
                Name = "Created",
                DetailKind = DetailKind._SearchResult
            });

            context.Add(new DetailItem()
            {
                Name = "Modified",
                DetailKind = DetailKind._SearchResult
            });

            context.Add(new DetailItem()
            {
                Name = "Version",
                DetailKind = DetailKind._SearchResult
            });

            context.Add(new DetailItem()
            {
                Name = "EaObjectType",
                DetailKind = DetailKind._SearchResult
            });
            context.SaveChanges();
        }

        /// <summary>
        /// For databases older than 7.5, the whole dynamic detail configuration is dropped and
        /// rebuilt to the current definitions.
        /// </summary>
        private static void Migrate_75_DynamicDetailForEdit(InfoportDbContext context)
        {
            RemoveDynamicDetail(context);

            DefineDynamicDetail(context);
        }

        /// <summary>
        /// Can run more than once, because it returns early if the Package search-result item
        /// exists. Otherwise it adds the item and appends it to every _SearchResult bundle with
        /// Size 2. For example, a bundle whose links have orders 0 to 4 gets Package at Order 5. A
        /// bundle with no links makes Max throw.
        /// </summary>
        private static void Migrate_76_DynamicDetailSearchResult(InfoportDbContext context)
        {
            if (context.DetailItems.Any(di => di.DetailKind == DetailKind._SearchResult && di.Name == "Package"))
            {
                return;
            }

            //SearchResult bundle inserts
            context.Add(new DetailItem()
            {
                Name = "Package",
                DetailKind = DetailKind._SearchResult
            });
            context.SaveChanges();

            // Found with a query, which works because the item was saved just above.
            var itemPackage = _context.DetailItems
                .Where(di => di.DetailKind == DetailKind._SearchResult && di.Name == "Package").Single();

            var bundles = _context.DetailBundles
                .Where(db => db.DetailPage.DetailKind == DetailKind._SearchResult).ToList();

            foreach (var bundle in bundles)
            {
                var maxOrder = _context.DetailBundle_DetailItems.Where(dbdi => dbdi.DetailBundle == bundle).Max(dbdi => dbdi.Order);

                _context.Add(new DetailBundle_DetailItem()
                {
                    DetailBundle = bundle,
                    DetailItem = itemPackage,
                    Size = 2,
                    Order = maxOrder + 1
                });
            }

            context.SaveChanges();
        }

        /// <summary>
        /// Adds a relation type with Type "Delete". Initialize calls this when no row with that
        /// type and ID 10 exists.
        /// </summary>
        private static void Migrate_76_RelationTypeForDelete(InfoportDbContext context)
        {
            _context.Add(new RelationType()
            {
                Type = "Delete"
            });

            context.SaveChanges();
        }

        /// <summary>
        /// Creates the EditorGlossary role. The recent-problems search page is defined only when no
        /// item of that kind exists, so an earlier definition is left untouched.
        /// </summary>
        private static void Migrate_82_NewRoleEditorGlossary(InfoportDbContext context)
        {
            var result = _roleManager.CreateAsync(new ApplicationRole("EditorGlossary")).Result;

            if (!context.DetailItems.Any(di => di.DetailKind == DetailKind._SearchRecentProblems))
            {
                DefineDynamicDetailSearchRecentProblems(context);
            }
        }

        /// <summary>
        /// Creates the Views role. The result is not inspected.
        /// </summary>
        private static void Migrate_84_NewRoleViews(InfoportDbContext context)
        {
            var result = _roleManager.CreateAsync(new ApplicationRole("Views")).Result;
        }

        /// <summary>
        /// Adds a single Status item for search results, without bundle placement.
        /// </summary>
        private static void Migrate_8_5_SearchItemStatus(InfoportDbContext context)
        {
            //SearchResult bundle inserts
            context.Add(new DetailItem()
            {
                Name = "Status",
                DetailKind = DetailKind._SearchResult
            });
            context.SaveChanges();
        }

        /// <summary>
        /// Fills UserId on every authorize key from its UserName. A key whose user is not found is
        /// assigned to a fixed host account, which must exist or reading its Id throws.
        /// </summary>
        private static void Migrate_8_6_AddUserIdToAuthorizeKeys(InfoportDbContext context)
        {
            var items = context.DetailAuthorizeKeys;

            foreach (var item in items)
            {
                var user = _userManager.FindByNameAsync(item.UserName).Result;
                if (user != null)
                {
                    item.UserId = user.Id;
                }
                else
                {
                    var host = _userManager.FindByNameAsync("host@EaInfoportT3.cz").Result;
                    item.UserId = host.Id;
                }
            }

            context.SaveChanges();
        }

        /// <summary>
        /// Creates the PublicKeys role, then gives the first attribute tab page that has a Regid
        /// link a Constraint item. The item goes into that page's first bundle at Order 1 with Size
        /// 1. The work stops after the first linked page, or at the first linked page without a
        /// bundle. It does nothing when such an item already exists.
        /// </summary>
        private static void Migrate_8_7(InfoportDbContext context)
        {
            var result = _roleManager.CreateAsync(new ApplicationRole("PublicKeys")).Result;

            if (context.DetailItems.Any(di => di.DetailKind == DetailKind._DetailPageAttribute && di.Name == "Constraint"))
            {
                return;
            }

            //Add Constraint for DetailKind._DetailPageAttribute
            var attributeDetailPages = _context.DetailPages.Where(x => x.DetailKind == DetailKind._DetailPageAttribute).ToArray();

            foreach (var page in attributeDetailPages)
            {
                var regDetailPage = _context.Regid_DetailPages.FirstOrDefault(p => p.DetailPageID == page.ID);

                if (regDetailPage != null)
                {
                    var detailBundle = _context.DetailBundles.FirstOrDefault(b => b.DetailPageID == page.ID);
                    if (detailBundle == null)
                    {
                        break;
                    }

                    var item = new DetailItem
                    {
                        DetailKind = DetailKind._DetailPageAttribute,
                        Name = "Constraint",
                        DetailDynamicKind = Calvovia.Models.DynamicDetailDynamicItems.DetailDynamicKind.None,
                        Deletable = false
                    };
                    _context.DetailItems.Add(item);
                    // The item is saved first so that its generated ID can be used in the link row
                    // below.
                    _context.SaveChanges();

                    var detailBundle_DetailItem = new DetailBundle_DetailItem
                    {
                        DetailBundleID = detailBundle.ID,
                        DetailItemID = item.ID,
                        Size = 1,
                        Order = 1
                    };

                    _context.DetailBundle_DetailItems.Add(detailBundle_DetailItem);
                    _context.SaveChanges();

                    break;
                }
            }
        }

        #region Seed

        /// <summary>
        /// Builds detail pages from the DynamicDetail JSON file. Each entry of "Pages" becomes a
        /// DetailPage whose kind is parsed by enum name, so an unknown name throws. Its bundles are
        /// built from the entry's "Bundles" node.
        /// </summary>
        private static void ParseInitDynamicDetail()
        {
            var detailToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}DynamicDetail.json"));

            IList<JsonNode> pages = ((JsonArray)detailToken["Pages"].AsArray()).Select(p => p).ToList();

            foreach (JsonNode page in pages)
            {
                _context.DetailPages.Add(new DetailPage()
                {
                    Name = (string)page.SelectToken("Name"),
                    DetailKind = (DetailKind)Enum.Parse(typeof(DetailKind), ((string)page.SelectToken("DetailKind"))),
                    Type = (string)page.SelectToken("Type"),
                    Stereotype = (string)page.SelectToken("Stereotype"),
                    DetailBundles = GetBundlesFromJToken((JsonNode)page.SelectToken("Bundles"))
                });
            }
        }

        /// <summary>
        /// Turns each bundle node into a DetailBundle. Order counts from 1 in file order, unlike
        /// DefineDynamic, which counts from 0. IsHeader must be text that Boolean.Parse accepts,
        /// such as "true".
        /// </summary>
        private static IList<DetailBundle> GetBundlesFromJToken(JsonNode token)
        {
            IList<DetailBundle> bundles = new List<DetailBundle>();
            int bundleOrder = 1;
            foreach (JsonNode bundle in token)
            {
                bundles.Add(new DetailBundle()
                {
                    Name = (string)bundle.SelectToken("Name"),
                    IsHeader = Boolean.Parse((string)bundle.SelectToken("IsHeader")),
                    DetailBundle_DetailItems = GetItemsFromJToken((JsonNode)bundle.SelectToken("Items")),
                    Order = bundleOrder
                });
                bundleOrder++;
            }

            return bundles;
        }

        /// <summary>
        /// Builds link rows with Order counting from 1 and Size taken from each item. Every named
        /// item must already exist as exactly one DetailItem of the page's kind, because the lookup
        /// uses Single.
        /// </summary>
        private static IList<DetailBundle_DetailItem> GetItemsFromJToken(JsonNode token)
        {
            IList<DetailBundle_DetailItem> items = new List<DetailBundle_DetailItem>();
            int itemOrder = 1;
            foreach (JsonNode item in token)
            {
                var kind = (string)token.Parent.Parent.Parent.Parent.Parent.SelectToken("DetailKind");
                var name = (string)item.SelectToken("Name");


                items.Add(new DetailBundle_DetailItem()
                {
                    DetailItem = _context.DetailItems.Single(i => i.Name == name &&
                        (int)i.DetailKind == (int)Enum.Parse(typeof(DetailKind), kind)),
                    Size = (int)item.SelectToken("Size"),
                    Order = itemOrder
                });

                itemOrder++;
            }

            return items;
        }

        /// <summary>
        /// Creates each user in "Users" with its password through the user manager. DefaultRepoId
        /// becomes RepositoryId, which is why repositories are seeded first. The returned
        /// IdentityResult is not read, so a user that fails validation is not created and the loop
        /// goes on.
        /// </summary>
        private static void ParseInitUserManager()
        {
            var contentToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}UserManager.json"));

            IList<JsonNode> users = ((JsonArray)contentToken["Users"].AsArray()).Select(u => u).ToList();

            foreach (JsonNode user in users)
            {
                _userManager.CreateAsync(new ApplicationUser
                {
                    UserName = (string)user.SelectToken("UserName"),
                    Email = (string)user.SelectToken("Email"),
                    EmailConfirmed = Boolean.Parse((string)user.SelectToken("EmailConfirmed")),
                    FirstName = (string)user.SelectToken("FirstName"),
                    SurName = (string)user.SelectToken("SurName"),
                    Department = (string)user.SelectToken("Department"),
                    IsDeleted = (bool)user.SelectToken("IsDeleted"),
                    RepositoryId = (int)user.SelectToken("DefaultRepoId")
                }, (string)user.SelectToken("Password")).Wait();
            }
        }

        /// <summary>
        /// Creates one role per "Roles" entry by name; results are not inspected.
        /// </summary>
        private static void ParseRoleManager()
        {
            var contentToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}RoleManager.json"));

            IList<JsonNode> roles = ((JsonArray)contentToken["Roles"].AsArray()).Select(u => u).ToList();

            foreach (JsonNode role in roles)
            {
                _roleManager.CreateAsync(new ApplicationRole((string)role.SelectToken("Name"))).Wait();
            }
        }

        /// <summary>
        /// Creates each repository through the manager and saves after each one. Dbms is parsed by
        /// enum name. Kind is cast from int to byte without an overflow check, so for example 258
        /// would be stored as 2.
        /// </summary>
        private static void ParseRepositoryManager()
        {
            var contentToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}RepositoryManager.json"));

            IList<JsonNode> repositories = ((JsonArray)contentToken["Repository"].AsArray()).Select(u => u).ToList();

            foreach (JsonNode repo in repositories)
            {
                var repository = new Repository()
                {
                    Name = (string)repo.SelectToken("Name"),
                    IsDeleted = (bool)repo.SelectToken("IsDeleted"),
                    Dbms = (Repository.DbmsEnum)Enum.Parse(typeof(Repository.DbmsEnum), (string)repo.SelectToken("Dbms")),
                    Connection = (string)repo.SelectToken("Connection"),
                    EapFile = (string)repo.SelectToken("EapFile"),
                    EapUsername = (string)repo.SelectToken("EapUsername"),
                    EapPassword = (string)repo.SelectToken("EapPassword"),
                    Kind = (byte)(int)repo.SelectToken("Kind")
                };

                _repositoryManager.CreateAsync(repository).Wait();

                _context.SaveChanges();
            }
        }

        /// <summary>
        /// For each entry, finds the repository by name (exactly one must exist) and the user by
        /// name, then gives the user the named role within that repository.
        /// </summary>
        private static void ParseUserRoleRepo()
        {
            var contentToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}UserRoleRepoManager.json"));
            IList<JsonNode> toAddList = ((JsonArray)contentToken["UserRoleRepo"].AsArray()).Select(u => u).ToList();

            foreach (var userRoleRepoToken in toAddList)
            {
                var userRepo = _context.Repositories.Single(r => r.Name == (string)userRoleRepoToken.SelectToken("RepositoryName"));
                _userManager.AddToRoleRepoAsync(_userManager.FindByNameAsync((string)userRoleRepoToken.SelectToken("UserName")).Result, userRepo, (string)userRoleRepoToken.SelectToken("RoleName")).Wait();
                _context.SaveChanges();
            }

        }

        /// <summary>
        /// Creates groups per repository. The repository is found by name, and a null result would
        /// fail when its Id is read.
        /// </summary>
        private static void ParseGroupManager()
        {
            var contentToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}GroupManager.json"));

            IList<JsonNode> groups = ((JsonArray)contentToken["Groups"].AsArray()).Select(u => u).ToList();

            foreach (JsonNode group in groups)
            {
                var repo = _repositoryManager.FindByNameAsync((string)group.SelectToken("Repository")).Result;

                var appGroup = new ApplicationGroup((string)group.SelectToken("Name"), repo.Id)
                {
                    Description = (string)group.SelectToken("Description"),
                    IsDeleted = (bool)group.SelectToken("IsDeleted")
                };

                _groupManager.CreateAsync(appGroup).Wait();

                _context.SaveChanges();
            }
        }

        /// <summary>
        /// Looks the group up with false as the third argument, repeats the lookup with true when
        /// that returns null, and then adds the named user to the group.
        /// </summary>
        private static void ParseGroupUserManager()
        {
            var contentToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}GroupUserManager.json"));
            IList<JsonNode> toAddList = ((JsonArray)contentToken["GroupUser"].AsArray()).Select(u => u).ToList();

            foreach (var groupUserToken in toAddList)
            {
                var group = _groupManager.FindByNameRepoAsync((string)groupUserToken.SelectToken("GroupName"), (int)groupUserToken.SelectToken("RepoId"), false).Result;
                if (group == null)
                {
                    group = _groupManager.FindByNameRepoAsync((string)groupUserToken.SelectToken("GroupName"), (int)groupUserToken.SelectToken("RepoId"), true).Result;
                }

                _groupManager.AddToUserAsync(group, _userManager.FindByNameAsync((string)groupUserToken.SelectToken("UserName")).Result).Wait();

                _context.SaveChanges();
            }

        }

        /// <summary>
        /// Finds the repository by name and the group within it, then adds the named role to the
        /// group.
        /// </summary>
        private static void ParseGroupRoleManager()
        {
            var contentToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}GroupRoleManager.json"));

            IList<JsonNode> toAddList = ((JsonArray)contentToken["GroupRole"].AsArray()).Select(u => u).ToList();

            foreach (var groupToken in toAddList)
            {
                var repo = _context.Repositories.Single(r => r.Name == (string)groupToken.SelectToken("RepositoryName"));
                var group = _groupManager.FindByNameRepoAsync((string)groupToken.SelectToken("GroupName"), repo.Id, false).Result;

                _groupManager.AddToRoleAsync(group, (string)groupToken.SelectToken("RoleName")).Wait();

                _context.SaveChanges();
            }
        }

        private static void AddToRoleFromJToken(JsonNode token)
        {
            foreach (JsonNode user in token)
            {
                _userManager.AddToRoleAsync(_userManager.
                    FindByNameAsync((string)user.SelectToken("UserName")).Result,
                    (string)token.Parent.Parent.SelectToken("RoleName")).Wait();
            }
        }

        /// <summary>
        /// Adds each Regid and saves it before linking pages, because CreateRegidDetailPages finds
        /// the Regid again with a query by name.
        /// </summary>
        private static void ParseInitRegids()
        {
            var contentToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}RegidsGroupsUsers.json"));

            IList<JsonNode> regids = ((JsonArray)contentToken["Regid"].AsArray()).Select(r => r).ToList();

            foreach (JsonNode r in regids)
            {
                _context.Regids.Add(new Regid()
                {
                    Name = (string)r.SelectToken("Name")
                });

                _context.SaveChanges();

                CreateRegidDetailPages((JsonNode)r.SelectToken("DetailPages"), (string)r.SelectToken("Name"));
            }
        }

        /// <summary>
        /// Every listed page must already exist as exactly one DetailPage of that kind and name,
        /// and the Regid name must be unique, because both lookups use Single.
        /// </summary>
        private static void CreateRegidDetailPages(JsonNode token, string nameRegid)
        {
            foreach (JsonNode p in token)
            {
                var kind = (DetailKind)Enum.Parse(typeof(DetailKind), (string)p.SelectToken("DetailKind"));
                var name = (string)p.SelectToken("Name");

                _context.Regid_DetailPages.Add(new Regid_DetailPage()
                {
                    Regid = _context.Regids.Single(r => r.Name == nameRegid),
                    DetailPage = _context.DetailPages.Single(dp => dp.DetailKind == kind && dp.Name == name)
                });
            }
        }

        /// <summary>
        /// Reads the "Users" array of the same RegidsGroupsUsers file and links each named user to
        /// the listed detail pages.
        /// </summary>
        private static void ParseInitUsers()
        {
            var contentToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}RegidsGroupsUsers.json"));

            IList<JsonNode> users = ((JsonArray)contentToken["Users"].AsArray()).Select(u => u).ToList();

            foreach (JsonNode u in users)
            {
                CreateUserDetailPages((JsonNode)u.SelectToken("DetailPages"), (string)u.SelectToken("UserName"));
            }
        }

        /// <summary>
        /// The user and each page must exist exactly once, or Single throws. The links are saved by
        /// Initialize afterwards.
        /// </summary>
        private static void CreateUserDetailPages(JsonNode token, string nameUser)
        {
            foreach (var p in token)
            {
                var detailKind = (DetailKind)Enum.Parse(typeof(DetailKind), (string)p.SelectToken("DetailKind"));
                var name = (string)p.SelectToken("Name");

                _context.User_DetailPages.Add(new User_DetailPage()
                {
                    User = _context.Users.Single(u => u.UserName == nameUser),
                    DetailPage = _context.DetailPages.Single(dg => dg.DetailKind == detailKind && dg.Name == name)
                });
            }
        }

        /// <summary>
        /// Adds one PackageAccess per package GUID with its Access flag parsed from text.
        /// Initialize saves these before the group and user steps look them up.
        /// </summary>
        private static void ParseInitPackagesAccess()
        {
            var contentToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}PackageAccess.json"));

            IList<JsonNode> packages = ((JsonArray)contentToken["Packages"].AsArray()).Select(u => u).ToList();

            foreach (JsonNode p in packages)
            {
                _context.PackageAccess.Add(new PackageAccess()
                {
                    Package = (string)p.SelectToken("Guid"),
                    Access = bool.Parse((string)p.SelectToken("Access"))
                });
            }
        }

        private static void ParseInitUserPackagesAccess()
        {
            var contentToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}PackageAccess.json"));

            IList<JsonNode> users = ((JsonArray)contentToken["Users"].AsArray()).Select(u => u).ToList();

            foreach (JsonNode u in users)
            {
                CreatePackageAccessUser((JsonNode)u.SelectToken("Packages"), (string)u.SelectToken("UserName"), (int)u.SelectToken("RepoId"));
            }
        }

        /// <summary>
        /// Links a user to packages. The package GUID must match exactly one saved PackageAccess.
        /// An unknown user name yields a null User, because SingleOrDefault is used.
        /// </summary>
        private static void CreatePackageAccessUser(JsonNode token, string userName, int repoId)
        {
            foreach (JsonNode p in token)
            {
                var package = (string)p.SelectToken("Guid");

                _context.PackageAccess_User.Add(new PackageAccess_User()
                {
                    PackageAccess = _context.PackageAccess.Single(pa => pa.Package == package),
                    Access = bool.Parse((string)p.SelectToken("Access")),
                    User = _context.Users.Where(u => u.UserName == userName).SingleOrDefault(),
                    RepositoryId = repoId

                });
            }
        }

        private static void ParseInitGroupPackagesAccess()
        {
            var contentToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}PackageAccess.json"));

            IList<JsonNode> packageGroups = ((JsonArray)contentToken["Groups"]
                .AsArray())
                .Select(u => u)
                .ToList();

            foreach (JsonNode group in packageGroups)
            {
                CreatePackageAccessGroup((JsonNode)group.SelectToken("Packages"), (string)group.SelectToken("Name"), (int)group.SelectToken("RepoId"));
            }
        }

        /// <summary>
        /// Links a group to packages. The group is found by name within repoId and must exist,
        /// since its Id is read directly from the lookup result.
        /// </summary>
        private static void CreatePackageAccessGroup(JsonNode token, string groupName, int repoId)
        {
            foreach (JsonNode p in token)
            {
                var package = (string)p.SelectToken("Guid");

                _context.PackageAccess_Group.Add(new PackageAccess_Group()
                {
                    PackageAccess = _context.PackageAccess.Single(pa => pa.Package == package),
                    Access = bool.Parse((string)p.SelectToken("Access")),
                    GroupId = _groupManager.FindByNameRepoAsync(groupName, repoId, false).Result.Id,
                    RepositoryId = repoId
                });
            }
        }

        /// <summary>
        /// Reads the Icons file and converts every entry of "Icons" to an EA_icon, keeping the file
        /// order. The file name uses jsonName, so Initialize must have set the prefix.
        /// </summary>
        public static List<EA_icon> ListIco()
        {
            var contentToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}Icons.json"));

            IList<JsonNode> icons = ((JsonArray)contentToken["Icons"].AsArray()).Select(u => u).ToList();

            List<EA_icon> list = new List<EA_icon>();

            foreach (JsonNode u in icons)
            {
                var obj = u.ToObject<EA_icon>();
                list.Add(obj);
            }

            return list;
        }

        /// <summary>
        /// Sections, artifacts and publications are saved between steps because publications find
        /// sections and artifacts with queries. Afterwards every artifact in the table gets a new
        /// file name: its GUID without braces, "_", a fresh GUID and ".png". For example, "{ABC}"
        /// becomes "ABC_" plus a new GUID plus ".png".
        /// </summary>
        public static void InitializeSection()
        {
            ParseInitSections();

            _context.SaveChanges();

            ParseInitArtifacts();

            _context.SaveChanges();

            ParseInitPublications();

            _context.SaveChanges();

            foreach (var item in _context.Artifacts)
            {
                item.Filename = item.Guid.TrimStart('{').TrimEnd('}')
                + "_" + System.Guid.NewGuid().ToString().TrimStart('{').TrimEnd('}') + ".png";
            }

            _context.SaveChanges();
        }

        /// <summary>
        /// Each section is saved as soon as it is added, so a later entry can find its parent by
        /// name. Parents must therefore come before their children in the file. An unknown or
        /// absent parent leaves the section at the top level, since SingleOrDefault yields null.
        /// </summary>
        private static void ParseInitSections()
        {
            var toDoToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}Sections.json"));

            IList<JsonNode> toAddList = ((JsonArray)toDoToken["Sections"].AsArray()).Select(p => p).ToList();

            foreach (JsonNode sectionToken in toAddList)
            {
                var parent = (string)sectionToken.SelectToken("Parent");

                _context.Sections.Add(new Section()
                {
                    Name = (string)sectionToken.SelectToken("Name"),
                    Notes = (string)sectionToken.SelectToken("Notes"),

                    Parent = _context.Sections.Where(s => s.Name == parent).SingleOrDefault(),

                    Color = (string)sectionToken.SelectToken("Color"),
                    DefaultReadAllowed = bool.Parse((string)sectionToken.SelectToken("DefaultReadAllowed")),
                    Repository = _context.Repositories.Where(r => r.Name == (string)sectionToken.SelectToken("Repository")).Single()
                });

                _context.SaveChanges();
            }
        }

        /// <summary>
        /// Adds artifacts with only their GUID. InitializeSection later derives their file names
        /// from it.
        /// </summary>
        private static void ParseInitArtifacts()
        {
            var toDoToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}Artifacts.json"));

            IList<JsonNode> toAddList = ((JsonArray)toDoToken["Artifacts"].AsArray()).Select(p => p).ToList();

            foreach (JsonNode artifactToken in toAddList)
            {
                _context.Artifacts.Add(new Artifact()
                {
                    Guid = (string)artifactToken.SelectToken("Guid")
                });
            }
        }

        /// <summary>
        /// The status ID must match exactly one PublicationStatusType row. Section, artifact and
        /// requesting user fall back to null when their names do not match.
        /// </summary>
        private static void ParseInitPublications()
        {
            var toDoToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}Publications.json"));

            IList<JsonNode> toAddList = ((JsonArray)toDoToken["Publications"].AsArray()).Select(p => p).ToList();

            foreach (JsonNode itemToken in toAddList)
            {
                var section = (string)itemToken.SelectToken("Section");
                var statusID = (int)itemToken.SelectToken("StatusId");
                var guid = (string)itemToken.SelectToken("Artifact");
                var requestorUser = (string)itemToken.SelectToken("RequestorUser");

                _context.Publications.Add(new Envelope()
                {
                    Name = (string)itemToken.SelectToken("Name"),
                    DecissionReason = (string)itemToken.SelectToken("DecissionReason"),
                    Section = _context.Sections.Where(s => s.Name == section).SingleOrDefault(),
                    Status = _context.PublicationStatusType.Where(pst => pst.ID == statusID).Single(),
                    Artifact = _context.Artifacts.Where(a => a.Guid == guid).SingleOrDefault(),
                    RequestorUser = _context.Users.Where(u => u.UserName == requestorUser).SingleOrDefault()
                });
            }
        }

        /// <summary>
        /// Demo-only. The group is matched by name within the user's default repository, and the
        /// relation enum's numeric value is used as the PublicationRelationType ID.
        /// </summary>
        private static void ParseInitRelation()
        {
            var toDoToken = JsonNode.Parse(File.ReadAllText($@"{JsonFolder}{jsonName}SectionRelation.json"));

            IList<JsonNode> relations = ((JsonArray)toDoToken["Relations"].AsArray()).Select(p => p).ToList();

            foreach (JsonNode itemToken in relations)
            {
                var userName = (string)itemToken.SelectToken("User");
                var groupName = (string)itemToken.SelectToken("Group");
                var section = (string)itemToken.SelectToken("Section");
                var relation = (PublicationRelationEnum)Enum.Parse(typeof(PublicationRelationEnum), (string)itemToken.SelectToken("Relation"));
                var userObject = _userManager.FindByNameAsync(userName).Result;

                _context.SectionUserRelation.Add(new SectionUserRelation()
                {
                    User = userObject,
                    Group = _context.ApplicationGroups.Where(g => g.Name == groupName && g.RepositoryId == userObject.RepositoryId).SingleOrDefault(),
                    Section = _context.Sections.Where(s => s.Name == section).Single(),
                    RelationType = _context.PublicationRelationType.Where(r => r.ID == (int)relation).Single()
                });
            }
        }

        /// <summary>
        /// Builds a fixed set of demo relations. Relation type IDs 1 to 4 are bound to the Author,
        /// Editor, Approver and ReadOnly variables, and four users and six sections are found by
        /// name, each of which must exist exactly once. It sets DefaultReadAllowed per section,
        /// adds 21 SectionUserRelation rows, and saves once at the end.
        /// </summary>
        public static void InitializeSectionRelation()
        {
            var Author = _context.PublicationRelationType.Single(r => r.ID == 1);
            var Editor = _context.PublicationRelationType.Single(r => r.ID == 2);
            var Approver = _context.PublicationRelationType.Single(r => r.ID == 3);
            var ReadOnly = _context.PublicationRelationType.Single(r => r.ID == 4);

            var userA = _context.Users.Single(u => u.UserName == "user.a@infoport.example");
            var userB = _context.Users.Single(u => u.UserName == "user.b@infoport.example");
            var userC = _context.Users.Single(u => u.UserName == "user.c@infoport.example");
            var userD = _context.Users.Single(u => u.UserName == "user.d@infoport.example");

            var strategie = _context.Sections.Single(s => s.Name == "Strategie");
            var rizeniProgramu = _context.Sections.Single(s => s.Name == "Řízení programů");
            var informatika = _context.Sections.Single(s => s.Name == "Informační Technologie");
            var B_analyza = _context.Sections.Single(s => s.Name == "Business analýza");
            var vyvoj = _context.Sections.Single(s => s.Name == "Vývoj");
            var provoz = _context.Sections.Single(s => s.Name == "Provoz a podpora");

            // Only the Informační Technologie section and the Provoz a podpora section stay
            // readable by default; the other four are restricted to their listed relations.
            strategie.DefaultReadAllowed = false;
            rizeniProgramu.DefaultReadAllowed = false;
            informatika.DefaultReadAllowed = true;
            B_analyza.DefaultReadAllowed = false;
            vyvoj.DefaultReadAllowed = false;
            provoz.DefaultReadAllowed = true;

            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userA,
                Group = null,
                Section = strategie,
                RelationType = Author
            });

            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userA,
                Group = null,
                Section = strategie,
                RelationType = Editor
            });

            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userB,
                Group = null,
                Section = strategie,
                RelationType = Approver
            });

            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userC,
                Group = null,
                Section = strategie,
                RelationType = ReadOnly
            });

            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userD,
                Group = null,
                Section = strategie,
                RelationType = ReadOnly
            });

            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userA,
                Group = null,
                Section = rizeniProgramu,
                RelationType = Author
            });
            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userB,
                Group = null,
                Section = rizeniProgramu,
                RelationType = ReadOnly
            });

            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userA,
                Group = null,
                Section = informatika,
                RelationType = Author
            });

            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userA,
                Group = null,
                Section = informatika,
                RelationType = Editor
            });
            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userC,
                Group = null,
                Section = informatika,
                RelationType = Approver
            });

            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userC,
                Group = null,
                Section = informatika,
                RelationType = Author
            });

            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userA,
                Group = null,
                Section = B_analyza,
                RelationType = Author
            });

            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userC,
                Group = null,
                Section = B_analyza,
                RelationType = Editor
            });
            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userD,
                Group = null,
                Section = B_analyza,
                RelationType = Approver
            });
            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userB,
                Group = null,
                Section = B_analyza,
                RelationType = ReadOnly
            });

            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userA,
                Group = null,
                Section = vyvoj,
                RelationType = Editor
            });
            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userB,
                Group = null,
                Section = vyvoj,
                RelationType = Author
            });
            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userD,
                Group = null,
                Section = vyvoj,
                RelationType = ReadOnly
            });

            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userA,
                Group = null,
                Section = provoz,
                RelationType = Editor
            });
            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userB,
                Group = null,
                Section = provoz,
                RelationType = ReadOnly
            });
            _context.SectionUserRelation.Add(new SectionUserRelation()
            {
                User = userD,
                Group = null,
                Section = provoz,
                RelationType = Author
            });

            _context.SaveChanges();

        }

        #endregion Seed
    }
}
