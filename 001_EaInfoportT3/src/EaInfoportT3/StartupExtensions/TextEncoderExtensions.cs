using System.Text.Encodings.Web;
using System.Text.Unicode;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.StartupExtensions;

public static class TextEncoderExtensions
{
    /// <summary>
    /// Calling the AddCustomTextEncoder will bypass the encodings for Czech characters such as "č", "ř" and "ů", thus allowing them to show as normal.
    /// </summary>
    /// <remarks>
    /// This needs to be called in ConfigureServices()
    ///  <example>
    /// Usage 
    /// <code>
    /// public void ConfigureServices(IServiceCollection services)
    /// {
    ///     services.AddCustomTextEncoder();
    /// }
    /// </code>
    /// </example>
    /// </remarks>
    public static IServiceCollection AddCustomTextEncoder(this IServiceCollection services)
    {
        // The encoder escapes everything outside the allowed characters and ranges, so the list
        // and the ranges together decide which letters reach HTML unescaped.
        TextEncoderSettings textEncoderSettings = new ();
        textEncoderSettings.AllowCharacters(characters: 
            [
            '\u010D', // Czech č
            '\u0161', // Czech š
            '\u017E', // Czech ž
            '\u011B', // Czech ě
            '\u0159', // Czech ř
            '\u010F', // Czech ď
            '\u0165', // Czech ť
            '\u0148', // Czech ň
            '\u016F', // Czech ů
            '\xED', // í
            '\xFD', // ý
            '\xE9', // é
            '\xF3', // ó
            '\xFA', // ú
            ]);
        // Latin Extended-A already covers the Czech letters listed above and Latin-1 Supplement
        // covers í, ý, é, ó and ú, so removing a range keeps only the individually listed
        // characters.
        textEncoderSettings.AllowRange(UnicodeRanges.BasicLatin);
        textEncoderSettings.AllowRange(UnicodeRanges.Latin1Supplement);
        textEncoderSettings.AllowRange(UnicodeRanges.LatinExtendedA);

        HtmlEncoder htmlEncoder = HtmlEncoder.Create(textEncoderSettings);
        // Registered as a singleton so every consumer shares this one configured encoder.
        services.AddSingleton(htmlEncoder);
        return services;
    }
}
