using System.Globalization;
using System.Reflection;
using System.Text;

namespace EaInfoportT3.Services.Hash;

/// <summary>
/// A repository row as input of a stable hash: its plain column values, in the order of their
/// names, so the same content always writes the same bytes.
/// </summary>
public static class StableHash
{
    public static void GetStableHash<T>(this T row, Stream stream) where T : class
    {
        using var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, leaveOpen: true);
        foreach (var property in typeof(T).GetProperties().Where(IsColumn).OrderBy(p => p.Name, StringComparer.Ordinal))
        {
            writer.Write(property.Name);
            writer.Write('=');
            writer.Write(Convert.ToString(property.GetValue(row), CultureInfo.InvariantCulture));
            writer.Write(';');
        }
        writer.Write('\n');
    }

    private static bool IsColumn(PropertyInfo property)
    {
        var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
        return property.CanRead && property.GetIndexParameters().Length == 0
            && (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid));
    }
}
