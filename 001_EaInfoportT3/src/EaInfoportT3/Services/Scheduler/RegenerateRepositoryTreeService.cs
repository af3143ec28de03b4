/*
 * Rebuilds the cached repository tree of every non-archived repository, then clears the claim-flag
 * memory cache. RegenerateAsync runs on a thread-pool thread behind a static lock, so a call made
 * while a pass is running only logs a warning. The static start and finish fields record the times
 * of the latest pass.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.AspNetCore.Cache;
using EaInfoportT3.Data;
using EaInfoportT3.Services.Repository;
using Microsoft.Extensions.Options;
using System;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Model;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;


namespace EaInfoportT3.Services.Scheduler
{
	public class RegenerateRepositoryTreeService
	{
		/// <summary>
		/// The OnChange callback below swaps this when the options named after
		/// RegenerateRepositoryTreeJob change.
		/// </summary>
		private RegenerateRepositoryTreeJobOptions _options;
		// Cross thread threat. It monitors the start and finish of the service
		private static readonly object Lock = new object();
		public static DateTime start;
		public static DateTime finish;

		private readonly IServiceScopeFactory _serviceScopeFactory;
		private readonly ILogger<RegenerateRepositoryTreeService> _logger;
		private readonly MemoryCacheWrapper<ModelClaimFlag> _cachedDatoClaims;



		public RegenerateRepositoryTreeService(IOptionsMonitor<RegenerateRepositoryTreeJobOptions> options,
			ILogger<RegenerateRepositoryTreeService> logger, IServiceScopeFactory serviceScopeFactory, MemoryCacheWrapper<ModelClaimFlag> cachedDatoClaims)
		{
			_options = options.Get(RegenerateRepositoryTreeJob.JobName);
			options.OnChange((opt, name) =>
			{
				if (name == RegenerateRepositoryTreeJob.JobName)
				{
					_options = opt;
				}
			});
			_logger = logger;
			this._serviceScopeFactory = serviceScopeFactory;
			this._cachedDatoClaims   = cachedDatoClaims;
		}

		public async Task RegenerateAsync()
		{
			await Task.Run(() =>
			 {
				 // TryEnter with no timeout fails at once if a pass is running, so concurrent
				 // calls never wait behind it.
				 if (Monitor.TryEnter(Lock))
				 {
					 try
					 {
						 _logger.LogInformation("Starting {name}", nameof(RegenerateRepositoryTreeService));
						 start = DateTime.Now;
						 // finish is reset to default(DateTime) for the length of the pass. The
						 // finally block sets it again, even when the pass throws.
						 finish = new DateTime();
						 using (IServiceScope repositoryScope = _serviceScopeFactory.CreateScope())
						 {
							 RepositoryDbContextList  repositoryDbContextList = repositoryScope.ServiceProvider.GetService<RepositoryDbContextList>();
							 TreeManager              treeManager             = repositoryScope.ServiceProvider.GetService<TreeManager>();

							 var repoManager = repositoryScope.ServiceProvider.GetService<RepositoryManager<Calvovia.AspNetCore.Identity.Repository, ApplicationUser, ApplicationGroup>>();
							 foreach (var repository in repositoryDbContextList.DbContextList)
								{
									// A failure for one repository is logged and does not stop the
									// others.
									try
									{
										var repo = repoManager.FindByIdAsync(repository.Key).Result;
										if (repo.Archive)
										{
											_logger.LogDebug("Repo {repo} is archive and regeneration will be skipped",repository.Key);
											continue;
										}
										// force: true makes the tree be rebuilt rather than
										// served from cache; the result is discarded because only
										// the cache refresh matters.
										var _ = treeManager.GetRepository(repository.Key, force: true);
									}
									catch (Exception e)
									{
										_logger.LogError(e.ToString());
									}

								}
							 // This runs once, after the loop and outside the per-repository
							 // catch, so it runs even when some repositories failed. An exception
							 // thrown here still passes through the finally block, which releases
							 // the lock.
							 _cachedDatoClaims.FlushAll();

						 }
						 _logger.LogInformation("Finishing {name}", nameof(RegenerateRepositoryTreeService));

					 }
					 finally
					 {
						
						 finish = DateTime.Now;
						 // Ensure that the lock is released.
						 Monitor.Exit(Lock);
					 }

				 }
				 else
				 {
					 _logger.LogWarning("Parallel running {name}", nameof(RegenerateRepositoryTreeService));
				 }

			 }
			 );


		}
	}
}
