/*
 * Builds the EF Core model for one EA repository database. First it attaches read-side value
 * converters so that string and byte-array columns are cleaned as rows are materialized. Then it
 * scans the entry assembly by reflection: model-builder types receive this context and the
 * ModelBuilder, and entity configuration classes are applied to shared-type entities whose names
 * carry the repository id. Two contexts for different repositories therefore map the same CLR
 * types under different entity names.
 */
using System.Reflection;
using EaInfoportT3.AuditLog;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace EaInfoportT3.Data;

public class RepositoryDbContext : DbContext
{
    /// <summary>
    /// Repository id used to build the shared-type entity names in OnModelCreating; the constructor
    /// sets it before any model building can run.
    /// </summary>
    private readonly int _repositoryId;
    private readonly IAuditServiceEADbChange _auditService;

    public RepositoryDbContext(DbContextOptions<RepositoryDbContext> infoportDbContextOptions, int repositoryId, IAuditServiceEADbChange auditService)
        : base(infoportDbContextOptions)
    {
        _repositoryId = repositoryId;
        _auditService = auditService;
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // EA can contain non-UTF-8 content (or legacy charset mismatches), and EF materialization
        // otherwise throws InvalidOperationException and kills the whole request.
        // Normalize strings to UTF-8 safe values at materialization time.
        var stringConverter = new Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<string?, string?>(
            v => v,
            v => string.IsNullOrEmpty(v) ? v : ToUtf8Safe(v));
        // Mb5dp byte arrays get this converter instead of the string one. Like the string
        // converter, it only changes values read from the database and passes writes through
        // unchanged.
        var binaryConverter = new Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<byte[]?, byte[]?>(
            v => v,
            v => v == null ? v : EaInfoportT3.Helpers.TextSanitizationHelper.NormalizeMalformedUtf16Binary(v));

        // Only entity types already in the model at this point get converters; entities registered
        // later by the reflection pass below are not visited.
        foreach (var entityType in modelBuilder.Model.GetEntityTypes())
        {
            foreach (var property in entityType.GetProperties())
            {
                if (!IsStringLikeProperty(property))
                {
                    continue;
                }

                // An entity counts as Mb5dp when its CLR type name is exactly Mb5dp or its table
                // name contains mb5dp in any case, e.g. a table named t_MB5DP.
                var isMb5dp = string.Equals(entityType.ClrType.Name, "Mb5dp", StringComparison.Ordinal) ||
                              (entityType.GetTableName() ?? string.Empty).Contains("mb5dp", StringComparison.OrdinalIgnoreCase);
                var clrType = property.ClrType;
                var isByteArray = clrType == typeof(byte[]);
                if (isMb5dp && isByteArray && property.GetValueConverter() == null)
                {
                    property.SetValueConverter(binaryConverter);
                    continue;
                }

                // A converter configured elsewhere is kept; only properties without one get the
                // sanitizing converter.
                if (property.GetValueConverter() == null)
                {
                    property.SetValueConverter(stringConverter);
                }
            }
        }

        // Types are discovered in the entry assembly rather than this one, so the set of builders
        // and configurations depends on which executable hosts the context.
        foreach (Type t in Assembly.GetEntryAssembly()!.GetTypes())
        {
            if (t.GetInterface("IEaDbModelBuilder") != null)
            {
                // Model-builder types need a constructor that takes this context; their
                // OnModelCreating is found by name and skipped if absent.
                var creatorInstance = Activator.CreateInstance(t, this);
                var onCreatingMethod = t.GetMethod("OnModelCreating");
                
                onCreatingMethod?.Invoke(creatorInstance, new object[]{modelBuilder});
            }

            if (t.Name.EndsWith("Configuration"))
            {
                // Configuration types are matched only by name suffix and need a parameterless
                // constructor. One class may implement several IEntityTypeConfiguration
                // interfaces, and each one is applied.
                var instance = Activator.CreateInstance(t);
                var interfaces = t.GetInterfaces();
                foreach (var @interface in interfaces)
                {
                    if (@interface.Name.StartsWith("IEntityTypeConfiguration"))
                    {
                        var genericType = @interface.GenericTypeArguments[0];
                        var genericEntityConfigBuilderType = typeof(EntityTypeBuilder<>).MakeGenericType(genericType);
                        var specificEntityConfigBuilderType = modelBuilder.GetType()
                            .GetMethods().Single(m => m.Name == nameof(ModelBuilder.SharedTypeEntity) && m.IsGenericMethodDefinition
                                && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(string))
                            .MakeGenericMethod(genericType);
                        // For repository id 3, IProduction types become the shared-type entity
                        // Model3 and all other types become Model30000.
                        var entityConfigBuilder = specificEntityConfigBuilderType.Invoke(modelBuilder, new[] { genericType.IsAssignableTo(typeof(IProduction)) ? "Model" + _repositoryId : $"Model{_repositoryId}0000"});
                        var configMethod = t.GetMethod(nameof(IEntityTypeConfiguration<object>.Configure), new[]{genericEntityConfigBuilderType});
                        configMethod!.Invoke(instance, new[]{entityConfigBuilder});
                    }
                }
            }
        }

        base.OnModelCreating(modelBuilder);
    }

    private static bool IsStringLikeProperty(Microsoft.EntityFrameworkCore.Metadata.IMutableProperty property)
    {
        var clrType = property.ClrType;
        return clrType == typeof(string) || clrType == typeof(byte[]);
    }

    /// <summary>
    /// UTF8.GetBytes replaces lone surrogates with U+FFFD, so the decoded string is valid before
    /// the display normalization runs.
    /// </summary>
    private static string ToUtf8Safe(string value)
    {
        // Round-trip through UTF-8 with replacement fallback to remove unpairable surrogates.
        var bytes = System.Text.Encoding.UTF8.GetBytes(value);
        return EaInfoportT3.Helpers.TextSanitizationHelper.NormalizeForLegacyDisplay(System.Text.Encoding.UTF8.GetString(bytes));
    }
}
