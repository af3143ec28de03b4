using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EaInfoportT3.Models.Infoport;
using Calvovia.Models.Publication;
using Microsoft.AspNetCore.Identity;

namespace EaInfoportT3.Discussions
{
    /// <summary>
    /// Store for discussion topics and their posts. Posts are Discussion objects too, so the same
    /// type holds both. The store is disposable.
    /// </summary>
    public interface IDiscussionStore:IDisposable
    {
        /// <summary>
        /// Metoda koja vraća diskusiju na temelju predanog id-a
        /// </summary>
        /// <param name="discussionId">Id koji služi za traženje diskusije</param>
        /// <param name="cancellationToken">Token koji obavijesti da je zahtjev za pretraživanjem obustavljen</param>
        /// <returns>Task vrijednost koja nakon završetka obrade metode daje novu vrijednost</returns>
        public Task<Discussion> GetDiscussionByIdAsync(int discussionId, CancellationToken cancellationToken = default);
        
        /// <summary>
        /// Metoda koja vraća listu teme na temelju omotnice
        /// </summary>
        /// <param name="envelope">Omotnica iz koje se dohvaćaju teme</param>
        /// <param name="cancellationToken">Token koji obavijesti da je zahtjev za pretraživanjem obustavljen</param>
        /// <returns>Task vrijednost koja nakon završetka obrade metode daje novu vrijednost</returns>
        public Task<List<Discussion>> GetDiscussionsListAsync(Envelope envelope, CancellationToken cancellationToken = default);
        
        /// <summary>
        /// Metoda koja vraća listu postova u temi
        /// </summary>
        /// <param name="discussion">Discussion iz kojeg se dohvaćaju listu postova</param>
        /// <param name="cancellationToken">Token koji obavijesti da je zahtjev za pretraživanjem obustavljen</param>
        /// <returns>Task vrijednost koja nakon završetka obrade metode daje novu vrijednost</returns>
        public Task<List<Discussion>> GetDiscussionsPostListAsync(Discussion discussion, CancellationToken cancellationToken = default);
        
        /// <summary>
        /// Metoda koja vraća broj postova u predanoj temi
        /// </summary>
        /// <param name="discussion">Discussion za koju se dohvaća broj postova</param>
        /// <param name="cancellationToken">Token koji obavijesti da je zahtjev za pretraživanjem obustavljen</param>
        /// <returns>Task vrijednost koja nakon završetka obrade metode daje novu vrijednost</returns>
        public Task<int> GetNumberOfPostsAsync(Discussion discussion, CancellationToken cancellationToken = default);

        /// <summary>
        /// Asinkrona metoda kojom se stvara nova diskusija
        /// </summary>
        /// <param name="discussion">Discussion koja se stvara  u bazi</param>
        /// <param name="cancellationToken">Token koji obavijesti da je zahtjev za spremanjem obustavljen</param>
        /// <returns>Task vrijednost sa informacijama o statusu nakon završetka obrade metode </returns>
        Task<IdentityResult> DiscussionCreateAsync(Discussion discussion, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Asinkrona metoda kojom se editira predana diskusija
        /// </summary>
        /// <param name="discussion">Discussion koja se koristi za izmjene podataka u bazi</param>
        /// <param name="cancellationToken">Token koji obavijesti da je zahtjev za spremanjem obustavljen</param>
        /// <returns>Task vrijednost sa informacijama o statusu nakon završetka obrade metode </returns>
        Task<IdentityResult> DiscussionEditAsync(Discussion discussion,
            CancellationToken cancellationToken = default(CancellationToken));
        
        /// <summary>
        /// Asinkrona metoda kojom se briše predana diskusija
        /// </summary>
        /// <param name="discussion">Discussion iz kojeg se brišu vrijednosti</param>
        /// <param name="cancellationToken">Token koji obavijesti da je zahtjev za spremanjem obustavljen</param>
        /// <returns>Task vrijednost sa informacijama o statusu nakon završetka obrade metode </returns>
        Task<IdentityResult> DiscussionDeleteAsync(Discussion discussion,
            CancellationToken cancellationToken = default(CancellationToken));
    }
}
