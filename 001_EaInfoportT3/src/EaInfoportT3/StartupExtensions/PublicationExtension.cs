using Calvovia.AspNetCore.Publication;
using EaInfoportT3.Discussions;
using EaInfoportT3.Services.Publication;

namespace EaInfoportT3.StartupExtensions
{
    public static class PublicationExtension
    {
        /// <summary>
        /// Publication stores, validator and manager, the discussions of envelopes and the copy of
        /// published diagrams into the portal database; one instance of each per request.
        /// </summary>
        public static IServiceCollection AddPublication(this IServiceCollection services)
        {
            services.AddScoped<PublicationErrorDescriber>();
            services.AddScoped<ISectionStore, SectionStore>();
            services.AddScoped<IEnvelopeStore, EnvelopeStore>();
            services.AddScoped<ISectionPermissionStore, SectionPermissionStore>();
            services.AddScoped<IPublicationChangeLogStore, PublicationChangeLogStore>();
            services.AddScoped<IEnvelopeStatusValidator, EnvelopeStatusValidator>();
            services.AddScoped<IDbmsPublication, DbmsPublication>();
            services.AddScoped<PublicationManager>();

            services.AddScoped<IDiscussionStore, DiscussionStore>();
            services.AddScoped<DiscussionManager>();

            return services;
        }
    }
}
