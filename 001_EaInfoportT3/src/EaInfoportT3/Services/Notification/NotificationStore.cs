using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.NotificationModels;
using EaInfoportT3.Data;
using EaInfoportT3.Models.NotificationModels;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.Notification
{
	/// <summary>
	/// Persistence for subscriptions and content hashes; every write saves straight away through
	/// the shared context, so each call is its own unit of work.
	/// </summary>
	public class NotificationStore : INotificationStore
	{
		public NotificationStore(InfoportDbContext infoportDbContext)
		{
			InfoportDbContext = infoportDbContext;
		}

		public InfoportDbContext InfoportDbContext { get; set; }

		private DbSet<NotificationSubscribe> NotificationSubscribes => InfoportDbContext.Set<NotificationSubscribe>();
		private DbSet<NotificationHash> NotificationHashes => InfoportDbContext.Set<NotificationHash>();

		/// <summary>
		/// Get a saved calculated notification hash for a specific area
		/// </summary>
		/// <param name="GUID">The EAID of model or EA id of a element or EA id of a diagram</param>
		public async Task<NotificationHash> GetNotificationHashByGUID(int repoId, string GUID, NotificationInterval interval)
		{
			// SingleOrDefaultAsync throws if more than one row matches repository, GUID and
			// interval, so this triple has to stay unique; it returns null when no row matches.
			var notificationHash = await NotificationHashes
				.SingleOrDefaultAsync(h => h.RepositoryId == repoId
				&& h.GUID == GUID
				&& h.NotificationInterval == interval);
			return notificationHash;
		}

		public async Task<IList<NotificationSubscribe>> GetNotificationSubscribesByInterval(NotificationInterval interval)
		{
			// Loads User eagerly because the e-mail step reads the subscriber from each row.
			var notificationSubscribes = await NotificationSubscribes
				.Where(s => s.NotificationInterval == interval)
				.Include(s => s.User)
				.ToListAsync();
			return notificationSubscribes;
		}

		/// <summary>
		/// Lagrer notificationHash til database med henblikk på til neste gang.
		/// </summary>
		public async Task SaveNotificationHash(NotificationHash notificationHash, string calculatedHash)
		{
			// A null calculated hash means the stored hash is dropped, so the next run has no
			// baseline to compare against for this key.
			if (calculatedHash == null) //is true, if the last modified timestamp from eaRepo is older or equal then the last modified timestamp from ea guid. Remove notificationHahs
			{
				await DeleteNotificationHashAsync(notificationHash);
			}
			else if (notificationHash.Hash == null)
			{
				notificationHash.Hash = calculatedHash;
				await CreateNotificationHashAsync(notificationHash);
			}
			else
			{
				notificationHash.Hash = calculatedHash;
				await UpdateNotificationHashAsync(notificationHash);
			}
			// Adds nothing; the method is complete once the chosen branch has been awaited.
			await Task.CompletedTask;
		}

		/// <summary>
		/// Creates a new notificationHash in a data store as an asynchronous operation.
		/// </summary>
		/// <param name="notificationHash">The notificationHash to create.</param>
		/// <param name="cancellationToken">
		/// The <see cref="System.Threading.CancellationToken"/> used to propagate notifications that the operation should be canceled.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
		/// of the creation operation.
		/// </returns>
		public virtual async Task<IdentityResult> CreateNotificationHashAsync(NotificationHash notificationHash, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			cancellationToken.ThrowIfCancellationRequested();
			if (notificationHash == null)
			{
				throw new ArgumentNullException(nameof(notificationHash));
			}
			// Only concurrency conflicts become a failed result; any other database error, such as
			// a duplicate key, propagates to the caller.
			InfoportDbContext.Add(notificationHash);
			try
			{
				await InfoportDbContext.SaveChangesAsync(cancellationToken);
			}
			catch (DbUpdateConcurrencyException)
			{
				return IdentityResult.Failed();
			}
			return IdentityResult.Success;
		}

		/// <summary>
		/// Updates a notification hash in a data store as an asynchronous operation.
		/// </summary>
		/// <param name="notificationHash">The notification hash to update.</param>
		/// <param name="cancellationToken">
		/// The <see cref="System.Threading.CancellationToken"/> used to propagate notifications that the operation should be canceled.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
		/// of the update operation.
		/// </returns>
		public virtual async Task<IdentityResult> UpdateNotificationHashAsync(NotificationHash notificationHash, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			cancellationToken.ThrowIfCancellationRequested();
			if (notificationHash == null)
			{
				throw new ArgumentNullException(nameof(notificationHash));
			}
			// Attach followed by Update marks every column as modified, so the whole row is
			// written and not just the Hash.
			InfoportDbContext.Attach(notificationHash);
			InfoportDbContext.Update(notificationHash);
			try
			{
				await InfoportDbContext.SaveChangesAsync(cancellationToken);
			}
			catch (DbUpdateConcurrencyException)
			{
				return IdentityResult.Failed();
			}
			return IdentityResult.Success;
		}

		/// <summary>
		/// Deletes a notification hash from a data store as an asynchronous operation.
		/// </summary>
		/// <param name="notificationHash">The notification hash to delete.</param>
		/// <param name="cancellationToken">
		/// The <see cref="System.Threading.CancellationToken"/> used to propagate notifications that the operation should be canceled.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
		/// of the delete operation.
		/// </returns>
		public async Task<IdentityResult> DeleteNotificationHashAsync(NotificationHash notificationHash, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			cancellationToken.ThrowIfCancellationRequested();
			if (notificationHash == null)
			{
				throw new ArgumentNullException(nameof(notificationHash));
			}
			// Remove on a detached entity attaches it first; a row that is already gone surfaces
			// as a concurrency exception and is reported as a failed result.
			InfoportDbContext.Remove(notificationHash);
			try
			{
				await InfoportDbContext.SaveChangesAsync(cancellationToken);
			}
			catch (DbUpdateConcurrencyException)
			{
				return IdentityResult.Failed();
			}
			return IdentityResult.Success;
		}

		/// <summary>
		/// Deletes a notificationSubscribe from the data store.
		/// </summary>
		/// <param name="notificationSubscribe">The subscription to delete.</param>
		/// <param name="cancellationToken">The <see cref="System.Threading.CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
		/// <returns>A <see cref="Task{TResult}"/> that represents the <see cref="IdentityResult"/> of the asynchronous query.</returns>
		public async Task<IdentityResult> DeleteNotificationSubscribeAsync(NotificationSubscribe notificationSubscribe, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			cancellationToken.ThrowIfCancellationRequested();
			if (notificationSubscribe == null)
			{
				throw new ArgumentNullException(nameof(notificationSubscribe));
			}

			InfoportDbContext.Remove(notificationSubscribe);
			try
			{
				await InfoportDbContext.SaveChangesAsync(cancellationToken);
			}
			catch (DbUpdateConcurrencyException)
			{
				return IdentityResult.Failed();
			}
			return IdentityResult.Success;
		}

		/// <summary>
		/// Henter notificationHash med henblikk på sammenligning af den nuværende notificationHash
		/// </summary>
		public async Task<NotificationHash> FindNotificationHash(int repoID, string GUID, NotificationInterval interval)
		{
			// Key values are passed in the order repository, GUID, interval and must match the
			// composite key order in the model configuration. Already tracked entities are
			// returned without a database query.
			var session = await NotificationHashes.FindAsync(repoID, GUID, interval);
			return session;
		}

		/// <summary>
		/// Gets the user subscription for a element or diagram from the system.
		/// </summary>
		/// <param name="userId">The id of the subscribing user.</param>
		/// <param name="GUID">GUID for the subscription, eaID, or guiID</param>
		public async Task<NotificationSubscribe> GetNotificationSubscribeByUserAsync(int repoId, string userId, string GUID)
		{
			var notificationSubscribe = await NotificationSubscribes
					.SingleOrDefaultAsync(s => s.RepositoryId == repoId && s.UserId == userId && s.GUID == GUID);
			return notificationSubscribe;
		}

		/// <summary>
		/// Creates the subscription on first use, otherwise only changes its interval. Returns
		/// false instead of throwing on a concurrency conflict.
		/// </summary>
		public async Task<bool> ChangeNotificationIntervalAsync(int repoId, string userId, string GUID, NotificationInterval notificationInterval, ArtefactType artefactType, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			var ns = await GetNotificationSubscribeByUserAsync(repoId, userId, GUID);
			if (ns == null)
			{
				ns = new NotificationSubscribe
				{
					RepositoryId = repoId,
					UserId = userId,
					GUID = GUID,
					NotificationInterval = notificationInterval,
					ArtefactType = artefactType,
				};
				// The new row is saved here, and the Update below then saves it a second time
				// without changes.
				var resultCreatingNotificationSubscribe = await CreateNotificationSubscribeAsync(ns, cancellationToken);
				if (!resultCreatingNotificationSubscribe.Succeeded)
					return false;
			}
			else
			{
				ns.NotificationInterval = notificationInterval;
			}

			// Needed for the existing branch only when the entity is not already tracked. Update
			// forces a full-row write in either case.
			InfoportDbContext.Attach(ns);
			InfoportDbContext.Update(ns);
			try
			{
				await InfoportDbContext.SaveChangesAsync(cancellationToken);
			}
			catch (DbUpdateConcurrencyException)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Get all the user subscriptions for a repository from the system
		/// </summary>
		/// <returns>A <see cref="Task{TResult}"/> that represents the result of the asynchronous query.</returns>
		public async Task<IList<NotificationSubscribe>> GetSubscribesByRepoAsync(int repoId)
		{
			// Rows marked Deleted are soft-deleted and are left out of every listing query; the
			// interval lookup above is the only one that does not filter them.
			var result = await NotificationSubscribes
				.Where(s => s.RepositoryId == repoId && s.NotificationInterval != NotificationInterval.Deleted)
				.Include(s => s.User)
				.Include(s => s.Repository)
				.ToListAsync();
			return result;
		}

		/// <summary>
		/// Get all users subscribtions
		/// </summary>
		public async Task<IList<NotificationSubscribe>> GetSubscribesByUserAsync(string userId)
		{
			var result = await NotificationSubscribes
				.Where(s => s.UserId == userId && s.NotificationInterval != NotificationInterval.Deleted)
				.Include(s => s.User)
				.Include(s => s.Repository)
				.ToListAsync();
			return result;
		}

		/// <summary>
		/// Get all subscribtions
		/// </summary>
		public async Task<IList<NotificationSubscribe>> GetAllSubscribesAsync()
		{
			var result = await NotificationSubscribes
				.Where(s => s.NotificationInterval != NotificationInterval.Deleted)
				.Include(s => s.User)
				.Include(s => s.Repository)
				.ToListAsync();
			return result;
		}

		/// <summary>
		/// Creates a new NotificationSubscribe in a data store as an asynchronous operation.
		/// </summary>
		/// <param name="notificationSubscribe">The NotificationSubscribe to create.</param>
		/// <param name="cancellationToken">
		/// The <see cref="System.Threading.CancellationToken"/> used to propagate notifications that the operation should be canceled.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/> that represents the asynchronous operation, containing the <see cref="IdentityResult"/>
		/// of the creation operation.
		/// </returns>
		public virtual async Task<IdentityResult> CreateNotificationSubscribeAsync(NotificationSubscribe notificationSubscribe, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			cancellationToken.ThrowIfCancellationRequested();
			if (notificationSubscribe == null)
			{
				throw new ArgumentNullException(nameof(notificationSubscribe));
			}
			InfoportDbContext.Add(notificationSubscribe);
			try
			{
				await InfoportDbContext.SaveChangesAsync(cancellationToken);
			}
			catch (DbUpdateConcurrencyException)
			{
				return IdentityResult.Failed();
			}
			return IdentityResult.Success;
		}

		public async Task<NotificationSubscribe> FindNotificationSubscribeAsync(int id)
		{
			var session = await NotificationSubscribes.FindAsync(id);
			return session;
		}
	}
}
