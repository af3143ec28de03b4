using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.Services
{
    /// <summary>
    /// The portal licence. It reads Licence:Key from the settings; no key format can be verified
    /// here, so no key is accepted: the licensed sections (Modules, Features, Limits, Validity,
    /// Support, Customer) stay empty and every value in them reads as unset.
    /// </summary>
    public class Licence
    {
        private readonly IConfiguration _licensed = new ConfigurationBuilder().Build();

        public Licence(IConfiguration configuration)
        {
            Key = configuration.GetSection("Licence").GetValue<string>("Key");
        }

        public string Key { get; }

        public IConfigurationSection GetSection(string key) => _licensed.GetSection(key);

        public T GetValue<T>(string key, T defaultValue) => _licensed.GetValue(key, defaultValue);

        public bool IsLicenceForView() => GetSection("Modules").GetValue("View", false);

        public bool IsLicenceForEdit() => GetSection("Features").GetValue("Edit", false);

        public bool IsLicenceForXMIExchange() => GetSection("Modules").GetValue("XMIExchange", false);

        public bool IsLicenceForPublication() => GetSection("Modules").GetValue("Publication", false);

        public bool GetMultiModeCompany() => GetSection("Features").GetValue("MultiCompanyMode", false);
    }

    public static class LicenceServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the licence, in setup mode as in full mode.
        /// </summary>
        public static IServiceCollection AddLicenseAndCheck(this IServiceCollection services, bool setup)
        {
            services.AddSingleton<Licence>();
            return services;
        }
    }
}
